/*
 * Reach-the-goal level: a Player-tagged object colliding with an object named cake wins, and the
 * countdown running out fails. Contact with other objects has no effect here.
 */
using UnityEngine;

public class Level_14 : LevelBase
{
    private bool isCatch;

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
                if (targetObject.name == "cake")
                {
                    isCatch = true;
                }
                break;
        }
    }
}
