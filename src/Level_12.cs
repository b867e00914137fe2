/*
 * Chase level with reversed timing: running out of time fails, and a collision between a
 * Player-tagged object and an Enemy-tagged one wins. After drawing ends, the base call starts the
 * countdown and physics, and then rotation is frozen on the bodies of xiaotou and jingcha. Both
 * objects must exist, or GetObject returns null. isCatch is never cleared once set.
 */
using UnityEngine;

public class Level_12 : LevelBase
{
    private bool isCatch;

    public override void OnPlayerDrawOver()
    {
        base.OnPlayerDrawOver();
        GetObject("xiaotou").GetComponent<Rigidbody2D>().freezeRotation = true;
        GetObject("jingcha").GetComponent<Rigidbody2D>().freezeRotation = true;
    }

    public override bool CheckFailed()
    {
        return isTimeOver;
    }

    public override bool CheckWin()
    {
        return isCatch;
    }

    public override void ObjectCollideEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectCollideEvent(selfObject, targetObject);
        switch (selfObject.tag)
        {
            case "Player":
                if (targetObject.tag == "Enemy")
                {
                    isCatch = true;
                }
                break;
        }
    }
}
