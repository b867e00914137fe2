/*
 * Level won once time is over and lost before that if the phone or human drops below y -7.
 */
using UnityEngine;

public class Level_8 : LevelBase
{
    public override bool CheckFailed()
    {
        if (GetObject("phone").transform.position.y<-7||
            GetObject("human").transform.position.y <-7)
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
