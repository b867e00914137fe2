/*
 * Survival level: the countdown ending wins, and the loss of the object named human fails. Only
 * Enemy-tagged contacts kill a Player-tagged object, so drawn Line objects are harmless here.
 * Destruction goes through Dead.
 */
using UnityEngine;

public class Level_20 : LevelBase
{
    public override bool CheckFailed()
    {
        if (GetObject("human") == null)
        {
            return true;
        }
        return false;
    }

    public override bool CheckWin()
    {
        return isTimeOver;
    }

    public override void ObjectCollideEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectCollideEvent(selfObject, targetObject);
        switch (selfObject.tag)
        {
            case "Player":
                if (targetObject.tag == "Enemy")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
        }
    }
}
