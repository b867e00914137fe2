/*
 * Survival level where the human must last until the countdown ends. CheckFailed reports true once
 * the object named human is destroyed. Collisions are matched by name, so only the object called
 * human dies on touching a Line- or Enemy-tagged object.
 */
using UnityEngine;

public class Level_18 : LevelBase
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
        switch (selfObject.name)
        {
            case "human":
                if (targetObject.tag == "Line" || targetObject.tag == "Enemy")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
        }
    }
}
