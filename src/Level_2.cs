/*
 * Survival level: when the countdown finishes, the player wins. The level fails as soon as the
 * event object named human is gone. A Player-tagged object is killed on contact with anything
 * tagged Line or Enemy. The playerObj field is not read by any of these checks.
 */
using UnityEngine;

public class Level_2 : LevelBase
{
    public GameObject playerObj;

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

    public override void ObjectCollideEvent(GameObject selfObject,GameObject targetObject)
    {
        base.ObjectCollideEvent(selfObject,targetObject);
        switch(selfObject.tag)
        {
            case "Player":
                if(targetObject.tag == "Line" || targetObject.tag == "Enemy")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
        }
    }
}
