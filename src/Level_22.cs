/*
 * Survival level with two ways to lose: the human is destroyed, or its y position drops below -7.
 * The null check comes first, so the position is never read from a missing object. Trigger
 * contacts are matched by name, and entering the trigger named Fire kills the human.
 */
using UnityEngine;

public class Level_22 : LevelBase
{
    public override bool CheckFailed()
    {
        //若角色不存在，或角色位于屏幕下，则判断为失败
        if (GetObject("human") == null || GetObject("human").transform.position.y < -7)
        {
            return true;
        }
        return false;
    }

    public override bool CheckWin()
    {
        return isTimeOver;
    }

    public override void ObjectTriggerEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectTriggerEvent(selfObject, targetObject);
        switch (selfObject.name)
        {
            case "Fire":
                if (targetObject.name == "human")
                {
                    targetObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
        }
    }
}
