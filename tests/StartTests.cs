/*
 * Starts the built host and checks the begin screen: the AdMander name request, a scaling start
 * button, and panels on their layers.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheBeginScreen()
    {
        HostRun run = new HostRun().Run("wait 1", "show");
        Assert.Equal("", run.Errors);
        Assert.Contains("activity: GetName(AdMander)", run.Output);
        Assert.Matches(@"btn_Start scale=0\.\d+\n", run.Output);
        Assert.Matches(@"Canvas\(Clone\)\n  Bot\n    DrawPanel\(Clone\) alpha=1\n  Mid\n    BeginPanel\(Clone\) alpha=1\n      btn_Start[^\n]*\n      btn_LevelSelect\n      btn_CooseColor\n", run.Output);
    }
}
