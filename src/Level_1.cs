/*
 * Fails while the human is tilted: a z angle strictly between 66 and 305 degrees (for example 90)
 * fails, while 30 or 320 passes. Surviving the countdown wins.
 */
using UnityEngine;

public class Level_1 : LevelBase
{
    /// <summary>
    /// 角色旋转角度66-305算失败
    /// </summary>
    public override bool CheckFailed()
    {
        float angle = GetObject("human").transform.eulerAngles.z;
        print(angle);
        if (angle < 305 && angle > 66)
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
