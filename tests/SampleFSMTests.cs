/*
 * Checks through the log that the SampleFSM scene starts in its ready state and switches to play
 * only after key A.
 */
using Xunit;

public class SampleFSMTests
{
    [Fact]
    public void ReadyOnStartThenPlayOnKeyA()
    {
        using var run = new HostRun("SampleFSM");
        run.Script("wait 1");
        Assert.True(run.Logged("My Health = 10"));
        Assert.False(run.Logged("Change to Play!"));
        run.Script("key A", "wait 1");
        Assert.True(run.Logged("Change to Play!"));
    }
}
