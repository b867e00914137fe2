/*
 * Reach-the-flag level: a Player-tagged object entering the trigger named qizhi wins. Falling
 * below y = -7 or running out of time fails. CheckFailed reads the human's position directly, so
 * the human must never be destroyed in this level.
 */
using UnityEngine;

public class Level_27 : LevelBase
{
    private bool isArrive;

    public override bool CheckFailed()
    {
        if(GetObject("human").transform.position.y < -7 || isTimeOver)
        {
            return true;
        }
        return false;
    }

    public override bool CheckWin()
    {
        return isArrive;
    }

    public override void ObjectTriggerEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectTriggerEvent(selfObject, targetObject);
        switch (selfObject.name)
        {
            case "qizhi":
                if(targetObject.tag == "Player")
                {
                    isArrive = true;
                }
                break;
        }
    }
}
