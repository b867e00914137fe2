/*
 * Plays single levels in the built host and counts how often the fail marker and the pass marker
 * appear in the output. Play seeds the save data so the game starts at the wanted level, checks
 * that it loaded cleanly, and hands the run back for the level's own checks.
 */
using System.Linq;
using Xunit;

public class LevelTests
{
    // Below every level's objects: world y -3.4.
    private const string Line = "drag 300,300 800,300";

    /// <summary>
    /// Saves newPassLevelID as level minus one, because Start loads the level after the last one
    /// passed; for level 2 the save holds 1 and the output must contain "Level_2", with any error
    /// text as the failure message.
    /// </summary>
    private static HostRun Play(int level, params string[] commands)
    {
        HostRun run = new HostRun("{\"energyValue\":20,\"newPassLevelID\":" + (level - 1) + ",\"nowSelColorID\":0,\"unlockColorID\":[0]}")
            .Run(new[] { "wait 1", "click btn_Start", "wait 1" }.Concat(commands).ToArray());
        Assert.True(run.Errors == "" && run.Output.Contains("加载关卡成功：Level_" + level + "\n"), run.Errors);
        return run;
    }

    private static void AssertResults(HostRun run, int fails, int wins)
    {
        // Splitting on a marker gives one more piece than its count: output holding two fail
        // markers splits into three pieces, so 3 - 1 = 2.
        Assert.True(run.Output.Split("失败").Length - 1 == fails && run.Output.Split("过关").Length - 1 == wins, run.Output);
    }

    [Fact]
    public void SurvivalLevelsDieByLineOrEnemyAndWinAtTimeOut()
    {
        var levels = new[] { (2, "human", "dog"), (3, "human", "rock"), (4, "human", "stone2"), (5, "human", "car"),
            (6, "human", "windmill"), (9, "human_LieDown", "log"), (10, "human", "dog"), (11, "human", "bee1"), (13, "human", "bullet"),
            (16, "human", "box"), (17, "human", "ball"), (18, "human", "bull"), (25, "human", "snake"), (26, "human", "arrow3") };
        foreach (var (level, player, enemy) in levels)
        {
            // One enemy hit and one line hit each fail; wait 2.1 gives time for the level to
            // reload after a death, and the third line that survives 6.5 seconds wins, giving 2
            // fails and 1 win.
            HostRun run = Play(level, Line, "collide " + player + " " + enemy, "wait 2.1", Line, "collide " + player + " Line", "wait 2.1", Line, "wait 6.5");
            AssertResults(run, 2, 1);
        }
    }

    [Fact]
    public void OnlyEnemiesKillInLevels20And21()
    {
        foreach (var (level, enemy) in new[] { (20, "wolf"), (21, "rock1") })
        {
            // The human touches the line and still wins after 6.5 seconds; after Restart, touching
            // the enemy is the single fail.
            HostRun run = Play(level, Line, "collide human Line", "wait 6.5", "click btn_Restart", "wait 0.1", Line, "collide human " + enemy, "wait 0.1");
            AssertResults(run, 1, 1);
        }
    }

    [Fact]
    public void GoalLevelsWinOnReachingTheGoalAndFailAtTimeOut()
    {
        var levels = new[] { (12, "collide jingcha xiaotou"), (14, "collide xiaohai cake"), (19, "collide xiaohai apple"), (27, "trigger qizhi human") };
        foreach (var (level, reach) in levels)
        {
            // Shows[0] covers the first 7.5 seconds, which hold no fail; the fail comes within the
            // next 3.7 seconds, and reaching the goal on the following try is the win.
            HostRun run = Play(level, Line, "wait 7.5", "show", "wait 3.7", Line, reach, "wait 0.1");
            AssertResults(run, 1, 1);
            Assert.DoesNotContain("失败", run.Shows[0]);
        }
        // In level 12, once a line is drawn, jingcha and xiaotou are listed as dynamic and frozen
        // at their starting places.
        Assert.Contains("jingcha tag=Player pos=-2,0 body=Dynamic frozen\n  xiaotou tag=Enemy pos=2,-2 body=Dynamic frozen",
            Play(12, Line, "show").Shows[1]);
        // After xiaohai touches the line it is gone from the scene eight seconds on, and the run
        // ends with one fail and no win.
        HostRun killed = Play(19, Line, "collide xiaohai Line", "wait 8", "show", "wait 1.1");
        Assert.DoesNotContain("xiaohai", killed.Shows[1]);
        AssertResults(killed, 1, 0);
    }

    [Fact]
    public void FallingOffTheScreenOrIntoATrapFails()
    {
        var falls = new[] { (7, "move human 0 -8"), (8, "move human 0 -8"), (8, "move phone 0 -8"), (22, "move human 0 -8"),
            (23, "move human 0 -8"), (27, "move human 0 -8"), (22, "trigger Fire human"), (23, "trigger dici human") };
        foreach (var (level, fall) in falls)
        {
            HostRun run = Play(level, Line, fall, "wait 0.1");
            AssertResults(run, 1, 0);
        }
        // The Fire trap triggered by something other than the human is not a fail, and the level
        // is still won at timeout.
        AssertResults(Play(22, Line, "trigger Fire ledge", "wait 6.5"), 0, 1);
    }

    [Fact]
    public void LevelsWithRulesOfTheirOwn()
    {
        // A rotation of -50 is printed as 310 and does not fail the run; after Restart, a rotation
        // of 90 is the one fail.
        HostRun tilt = Play(1, Line, "move human 1 1 -50", "show", "wait 6.5", "click btn_Restart", "wait 0.1", Line, "move human 0 1 90", "wait 0.1");
        Assert.Contains("human tag=Player pos=1,1 rot=310 body=Dynamic\n  shadow pos=1,0.15", tilt.Shows[1]);
        AssertResults(tilt, 1, 1);

        // Entering BlackHole_Down puts the human at (1.5, 3), and the run still wins.
        HostRun teleport = Play(7, Line, "trigger BlackHole_Down human", "show", "wait 6.5");
        Assert.Contains("human tag=Player pos=1.5,3 body=Dynamic", teleport.Shows[1]);
        AssertResults(teleport, 0, 1);

        // Before the Enemy touches a line gunzi is Static; afterwards gunzi is Dynamic and the
        // Enemy is gone, and the run as a whole counts one fail and one win.
        HostRun enemy = Play(15, Line, "wait 6.5", "wait 2.1", Line, "show", "collide Enemy Line", "show", "wait 6.5");
        Assert.Contains("gunzi pos=1.5,-0.8 body=Static", enemy.Shows[1]);
        Assert.Contains("gunzi pos=1.5,-0.8 body=Dynamic", enemy.Shows[2]);
        Assert.DoesNotContain("Enemy tag=Enemy", enemy.Shows[2]);
        AssertResults(enemy, 1, 1);
        AssertResults(Play(15, Line, "collide human Enemy", "wait 0.1"), 1, 0);

        // The Thief starts at (-2, -2) with a force of (400, 0); the two moves put it at x 3.7 and
        // then x 3.8, and the run counts exactly one fail.
        HostRun thief = Play(24, Line, "show", "move Thief 3.7 -2", "wait 0.1", "move Thief 3.8 -2", "wait 0.1");
        Assert.Contains("Thief pos=-2,-2 body=Dynamic force=400,0", thief.Shows[1]);
        AssertResults(thief, 1, 0);
        AssertResults(Play(24, Line, "wait 6.5"), 0, 1);

        // Level 6's windmill is kinematic and spins at -40 even before any line is drawn.
        Assert.Contains("windmill tag=Enemy pos=0,2 body=Kinematic spin=-40", Play(6, "show").Shows[1]);
    }
}
