/*
 * Covers rewarded-video flows in the built host: the energy refill, the level tip, and messages
 * sent straight to the AdMander object, each checked against the activity lines and scene dumps in
 * the output.
 */
using Xunit;

public class RewardTests
{
    [Fact]
    public void LowEnergyOpensTheRefillAndAWatchedVideoAddsTwenty()
    {
        // At 3 energy, drawing opens the refill panel on the System layer and draws no line;
        // btn_No closes it, and a watched video adds 20, giving 23, above the cap, which is saved.
        HostRun run = new HostRun("{\"energyValue\":3,\"newPassLevelID\":0,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_Start", "wait 1", "drag 300,300 800,300", "wait 0.5", "show", "click btn_No", "wait 0.5", "show",
                "click btn_AddEnergy", "wait 0.5", "click btn_OK", "wait 0.5", "show", "drag 300,300 800,300", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains("txt_Energy text=\"3/20\"", run.Shows[1]);
        Assert.Contains("  System\n    AddEnergyPanel(Clone) alpha=1\n", run.Shows[1]);
        Assert.DoesNotContain("Line", run.Shows[1]);
        Assert.DoesNotContain("AddEnergyPanel(Clone)", run.Shows[2]);
        Assert.Contains(",WatchVideoCallBack,AddEnergyPanel)\n----视频奖励回调WatchVideoCallBack----", run.Output);
        Assert.Contains("txt_Energy text=\"23/20\"", run.Shows[3]);
        Assert.DoesNotContain("AddEnergyPanel(Clone)", run.Shows[3]);
        Assert.Contains("Line tag=Line points=2", run.Shows[4]);
        Assert.Contains("\"energyValue\":23", run.UserData);
    }

    [Fact]
    public void AWatchedVideoShowsTheLevelsTip()
    {
        // Passed level 2 means level 3 is played, so the tip shows tip_3.
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":2,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_Start", "wait 1", "click btn_GetTip", "wait 0.5", "show", "click btn_OK", "wait 0.5", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains(",GetTipVideoCallBack,GamePanel)\n----视频奖励回调GetTipVideoCallBack----", run.Output);
        Assert.Contains("  System\n    GetTipPanel(Clone) alpha=1\n      img_TipImg sprite=tip_3\n      btn_OK\n", run.Shows[1]);
        Assert.DoesNotContain("GetTipPanel", run.Shows[2]);
    }

    [Fact]
    public void TheActivitysOtherCallbacks()
    {
        // An unknown instance id is reported rather than thrown; PA opens the default address
        // until PAChangeCallBack replaces it, and the platform change is printed.
        HostRun run = new HostRun().Run("wait 1", "send AdMander RewardCallBack 0,WatchVideoCallBack,AddEnergyPanel",
            "send AdMander PA", "send AdMander PAChangeCallBack http://example.org/pa", "send AdMander PA", "send AdMander PlatformChangeCallBack huawei");
        Assert.Equal("", run.Errors);
        Assert.Contains("Cant find GameObject with instanceID: 0\nOpenURL: http://baidu.com\nOpenURL: http://example.org/pa\n----切换平台至：huawei----\n", run.Output);
    }
}
