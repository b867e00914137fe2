/*
 * Level lost when GetObject finds no human_LieDown and won once time is over.
 */
using UnityEngine;

public class Level_9 : LevelBase
{
    public override bool CheckFailed()
    {
        if (GetObject("human_LieDown")==null)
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
                // A Player touching an object tagged Line or Enemy has Dead called on its
                // EventObjectBase.
                if (targetObject.tag=="Line"|| targetObject.tag == "Enemy")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
            default:
                break;
        }
    }
}
