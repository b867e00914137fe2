/*
 * Plays whole sessions in the built host and reads the scene dumps that each show command prints.
 * Each test scripts start, drawing, contacts and waits, then checks the dumps that HostRun splits
 * at each Canvas, along with the saved UserData.
 */
using Xunit;

public class PlayTests
{
    // Screen pixels: 192 a world unit, world (0,0) at (540,960). Level_1's human stands at (0,1).
    private const string LineBelowHuman = "drag 300,500 540,450 780,500";

    [Fact]
    public void WinningCostsEnergySavesProgressAndLeadsToTheNextLevel()
    {
        // Before the line the human is Static and the energy reads 20/20; the line has three
        // points in black and makes the human Dynamic.
        HostRun run = new HostRun().Run("wait 1", "click btn_Start", "wait 1", "show", LineBelowHuman, "show",
            "wait 6", "show", "wait 1.3", "show", "click btn_NextLevel", "wait 1", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains("activity: BtnClick(GameStart)", run.Output);
        Assert.Contains("txt_NowLevel text=\"关卡：1\"\n      txt_LevelText text=\"画一条线，让小人站稳\"\n      txt_Energy text=\"20/20\"", run.Output);
        Assert.Contains("human tag=Player pos=0,1 body=Static", run.Output);
        Assert.Contains("human tag=Player pos=0,1 body=Dynamic", run.Output);
        Assert.Contains("Line tag=Line points=3 color=black>black body=Dynamic", run.Output);
        // Text from the last pass marker on, which covers the winning frames and the next level's
        // load.
        string won = run.After("过关");
        Assert.Contains("Tick pos=0,3 scale=", won);
        // In the first dump after the win the Tick is still scaling, and the pass panel only
        // appears below it in later dumps.
        Assert.DoesNotContain("LevelPassPanel", won.Substring(0, won.IndexOf("Tick")));
        Assert.Contains("txt_Energy text=\"15/20\"", won);
        Assert.Contains("LevelPassPanel(Clone) alpha=1\n      txt_LevelPassText text=\"小人站稳了！\"", won);
        Assert.Contains("Tick pos=0,3\n", won);
        // A win costs 5 energy (20 to 15) and saves level 1 as passed.
        Assert.Contains("\"energyValue\":15,\"newPassLevelID\":1", run.UserData);
        string next = run.After("加载关卡ID：2");
        Assert.Contains("txt_NowLevel text=\"关卡：2\"", next);
        Assert.DoesNotContain("LevelPassPanel", next);
        Assert.DoesNotContain("Line tag=Line", next);
    }

    [Fact]
    public void DyingShowsTheDeathAndReloadsTheLevelAndHomeClearsIt()
    {
        // The save has level 1 passed, so the session plays level 2.
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":1,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_Start", "wait 1", LineBelowHuman, "collide human Line", "wait 0.5", "show",
                "wait 1.6", "show", "send deadAnimObj(Clone) DestoryObj", "show", "click btn_Restart", "wait 0.1", "click btn_Home", "wait 1", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains("activity: BtnClick(GameFaild)", run.Output);
        string[] shows = run.Shows;
        // Straight after the death the human is gone and a Cross marks it; 2.1 seconds later the
        // level has reloaded with the human Static at (-1, -1).
        Assert.DoesNotContain("human", shows[1]);
        Assert.Contains("Cross pos=0,3\n", shows[1]);
        Assert.Contains("deadAnimObj(Clone) pos=-1,-1\n  Cross\n", shows[1]);
        Assert.Contains("human tag=Player pos=-1,-1 body=Static", shows[2]);
        Assert.Contains("deadAnimObj", shows[2]);
        // The death animation stays until it receives DestoryObj.
        Assert.DoesNotContain("deadAnimObj", shows[3]);
        // Level 2 loads three times, at start, after the death and on Restart, so the split gives
        // four pieces.
        Assert.Equal(4, run.Output.Split("加载关卡ID：2").Length);
        string home = shows[4];
        Assert.Contains("BeginPanel(Clone) alpha=1", home);
        Assert.DoesNotContain("GamePanel", home);
        Assert.DoesNotContain("Level_2", home);
        Assert.DoesNotContain("Line", home);
        Assert.Contains("\n  Mid\n    BeginPanel", home);
    }

    [Fact]
    public void ALineCannotStartOnAnObstacleEndsAtOneAndIsOneATurn()
    {
        // World (0, 1) is the human, so a drag starting there draws nothing; the second drag stops
        // short at the human, leaving two points; the third is refused because one line is allowed
        // per turn.
        HostRun run = new HostRun().Run("wait 1", "click btn_Start", "wait 1", "drag 540,1152 700,1152", "show",
            "drag 300,500 400,500 540,1152 700,1152 800,1100", "show", LineBelowHuman, "show");
        Assert.Equal("", run.Errors);
        string[] shows = run.Shows;
        Assert.DoesNotContain("Line", shows[1]);
        Assert.Contains("Line tag=Line points=2 color=black>black body=Dynamic", shows[2]);
        Assert.Contains("Line tag=Line points=2", shows[3]);
    }

    [Fact]
    public void EnergyBelowTwentyComesBackOneAMinuteAndIsSaved()
    {
        // With energy at 18, a countdown shows until the next point; at 19 it starts again from
        // 01:00, and at 20 the countdown text is gone and 20 is saved.
        HostRun run = new HostRun("{\"energyValue\":18,\"newPassLevelID\":0,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_Start", "wait 1", "show", "wait 57", "show", "wait 3", "show", "wait 60", "show");
        Assert.Equal("", run.Errors);
        string[] shows = run.Shows;
        Assert.Contains("txt_Energy text=\"18/20\"\n      txt_CountTime text=\"00:59\"", shows[1]);
        Assert.Contains("txt_Energy text=\"18/20\"\n      txt_CountTime text=\"00:03\"", shows[2]);
        Assert.Contains("txt_Energy text=\"19/20\"\n      txt_CountTime text=\"01:00\"", shows[3]);
        Assert.Contains("txt_Energy text=\"20/20\"\n      btn_Home", shows[4]);
        Assert.Contains("\"energyValue\":20", run.UserData);
    }

    [Fact]
    public void AllPassedReplaysTheLastLevelWhichLeadsToTheFirstAndProgressStays()
    {
        // With level 27 already passed, Start replays level 27, whose next level is 1; the win
        // costs energy but leaves the saved progress at 27.
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":27,\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run("wait 1", "click btn_Start", "wait 1", LineBelowHuman, "trigger qizhi human", "wait 1.3", "click btn_NextLevel", "wait 0.5");
        Assert.Equal("", run.Errors);
        Assert.Contains("加载关卡ID：27\n加载关卡成功：Level_27\n过关\n", run.Output);
        Assert.Contains("加载关卡ID：1\n", run.Output);
        Assert.Contains("\"energyValue\":15,\"newPassLevelID\":27", run.UserData);
    }
}
