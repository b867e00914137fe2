/*
 * Level decided by the human's vertical speed once the timer is over, with a black hole that moves
 * the player to another point.
 */
using UnityEngine;

public class Level_7 : LevelBase
{
    public Rigidbody2D human_rigidbody;
    public override bool CheckFailed()
    {
        // Example: after time is over, a speed of 0.3 fails and 0.05 wins; exactly 0.1 meets both
        // tests and counts as a win because LevelMgr checks win first. Dropping below y -7 fails
        // at any time.
        if ((Mathf.Abs(human_rigidbody.velocity.y) >= 0.1f && isTimeOver)
            || human_rigidbody.transform.position.y < -7)
        {
            return true;
        }
        return false;
    }

    public override bool CheckWin()
    {
        if (Mathf.Abs(human_rigidbody.velocity.y) <= 0.1f && isTimeOver)
        {
            return true;
        }   
        return false;
    }

    public override void ObjectTriggerEvent(GameObject selfObject, GameObject targetObject)
    {
        base.ObjectTriggerEvent(selfObject, targetObject);
        switch (selfObject.name)
        {
            case "BlackHole_Down":
                if (targetObject.tag== "Player")
                {
                    targetObject.transform.position = transform.Find("BlackHole_Up").position;
                }
                break;
            default:
                break;
        }
    }
}
