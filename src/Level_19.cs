/*
 * Reach-the-goal level: a Player-tagged object colliding with the object named apple wins, and
 * running out of time fails. Touching a Line kills the player, but the loss is still reported only
 * when the countdown ends. Both checks run, so one contact can set the flag and kill.
 */
using UnityEngine;

public class Level_19 : LevelBase
{
    private bool isTouchApple;

    public override bool CheckFailed()
    {
        return isTimeOver;
    }

    public override bool CheckWin()
    {
        return isTouchApple;
    }

    public override void ObjectCollideEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectCollideEvent(selfObject, targetObject);
        switch (selfObject.tag)
        {
            case "Player":
                if (targetObject.name == "apple")
                {
                    isTouchApple = true;
                }
                if (targetObject.tag == "Line")
                {
                    selfObject.GetComponent<EventObjectBase>().Dead();
                }
                break;
        }
    }
}
