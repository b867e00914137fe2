/*
 * Fails once Thief moves past x = 3.75; otherwise the countdown ending wins.
 */
using UnityEngine;

public class Level_24 : LevelBase
{
    public override bool CheckFailed()
    {
        if(GetObject("Thief").transform.position.x > 3.75)
        {
            return true;
        }
        return false;
    }

    public override bool CheckWin()
    {
        return isTimeOver;
    }
}
