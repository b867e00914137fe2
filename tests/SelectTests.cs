/*
 * Exercises the level and colour selection panels in the built host, checking locks, checkmarks
 * and the rewarded-video unlocks against the scene dumps, the activity output and the saved
 * UserData.
 */
using Xunit;

public class SelectTests
{
    [Fact]
    public void LevelSelectPlaysOpenLevelsAndUnlocksByRewardedVideo()
    {
        // With level 2 passed, levels 1 and 2 carry checkmarks, 3 is open and 4 is locked; the
        // sixth button asks for a video tagged 6, and the run ends on level 4 with both panels
        // closed.
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":2,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_LevelSelect", "wait 1", "show", "click btn_Close", "wait 0.5", "show",
                "click btn_LevelSelect", "wait 1", "click btn_Level(Clone) 6", "wait 0.5", "click btn_Level(Clone) 4", "click btn_Level(Clone) 4", "wait 1", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains("txt_LevelID text=\"2\"\n              img_Checkmark\n            btn_Level(Clone)\n              txt_LevelID text=\"3\"\n"
            + "            btn_Level(Clone)\n              txt_LevelID text=\"4\"\n              img_Lock\n", run.Shows[1]);
        Assert.DoesNotContain("LevelSelPanel(Clone)", run.Shows[2]);
        Assert.Contains("activity: ShowReward(", run.Output);
        Assert.Contains(",LevelBtnCallBack,LevelSelPanel,6)\n----视频奖励回调LevelBtnCallBack----\n加载关卡ID：4\n", run.Output);
        Assert.Contains("txt_NowLevel text=\"关卡：4\"", run.Shows[3]);
        Assert.DoesNotContain("BeginPanel(Clone)", run.Shows[3]);
        Assert.DoesNotContain("LevelSelPanel(Clone)", run.Shows[3]);
    }

    [Fact]
    public void ColorSelectAppliesUnlockedColoursAndUnlocksByRewardedVideo()
    {
        // Colours 0 and 2 are unlocked: the third button selects green, and the fifth, locked,
        // asks for a video tagged 4, whose reward unlocks and selects red2yellow and saves
        // [0,2,4].
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":0,\"nowSelColorID\":0,\"unlockColorID\":[0,2]}")
            .Run("wait 1", "click btn_CooseColor", "click btn_CooseColor", "wait 1", "show", "click btn_SelColor(Clone) 3", "wait 0.1", "show",
                "click btn_SelColor(Clone) 5", "wait 0.5", "show", "click btn_Close", "wait 0.5", "click btn_Start", "wait 1", "drag 300,300 800,300", "show");
        Assert.Equal("", run.Errors);
        // Tapped twice while it loads, the panel is there once
        Assert.Equal(2, run.Shows[1].Split("ColorSelPanel(Clone)").Length);
        Assert.Contains("sprite=black\n              img_Checkmart\n            btn_SelColor(Clone)\n              img_ColorImg sprite=red\n"
            + "              img_AdIcon\n              txt_GetText text=\"看视频解锁\"\n            btn_SelColor(Clone)\n              img_ColorImg sprite=green\n", run.Shows[1]);
        Assert.Contains("sprite=green\n              img_Checkmart\n", run.Shows[2]);
        Assert.Contains(",WatchVideoCallBack,ColorSelPanel,4)", run.Output);
        Assert.Contains("sprite=green\n            btn_SelColor", run.Shows[3]);
        Assert.Contains("sprite=red2yellow\n              img_Checkmart\n", run.Shows[3]);
        Assert.Contains("Line tag=Line points=2 color=red>yellow", run.Shows[4]);
        Assert.Contains("\"unlockColorID\":[0,2,4]", run.UserData);
    }
}
