/*
 * Drives the host with script commands, from the title screen to the main menu and into a run, and
 * checks the menu stack, the time scale and the log around back, pause, resume and quit. Every run
 * starts from SaveFolder, so the main menu is unlocked. Rolling is shared by the two pause tests
 * and leaves disposal to the caller.
 */
using Ixreria.BOD;
using Ixreria.BOD.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static HostRun;

public class PauseTests
{
    [Fact]
    public void BackOnTheMainMenuAsksToExitContinueOrBackClosesExitQuits()
    {
        using var run = new HostRun(null, SaveFolder());
        // "wait 5" then a click on clickableArea leaves the title; back on the main menu opens the
        // exit prompt.
        run.Script("wait 5", "click clickableArea", "wait 1", "key Escape");
        Assert.Equal(new[] { "MainMenu", "ExitGameMenu" }, Menus());

        // Continue closes the prompt; back then opens and closes it again.
        run.Script("click continueButton", "key Escape", "key Escape");
        Assert.Equal(new[] { "MainMenu" }, Menus());
        // A quit shows only as the "Application.Quit" log line, so its absence proves that nothing
        // quit.
        Assert.False(run.Logged("Application.Quit"));

        run.Script("key Escape", "click exitButton");
        Assert.True(run.Logged("Application.Quit"));
    }

    static float Distance => Object.FindObjectOfType<GameplayTracker>().distance.Value;

    /// <summary>From the main menu's Play to a launched hero rolling, the HUD's pause button shown again.</summary>
    static HostRun Rolling()
    {
        var run = new HostRun(null, SaveFolder());
        // "tap" launches the hero; the wait lets him roll before any pause.
        run.Script("wait 5", "click clickableArea", "wait 1", "click playButton", "wait 3", "tap", "wait 2");
        return run;
    }

    [Fact]
    public void PauseStopsTheRunResumeGoesOnQuitGoesHome()
    {
        using var run = Rolling();
        run.Script("click pause");
        Assert.Equal(new[] { "GameplayHUDMenu", "PauseMenu" }, Menus());
        var at = Distance;
        run.Script("wait 2");
        // A frozen distance over two seconds is how the pause is seen to stop the run.
        Assert.Equal(at, Distance);

        // The pause menu's toggles are the settings'.
        run.Script("click bgm/clickableArea");
        Assert.False(Blackboard.Instance.settings.bgm.Value);

        run.Script("click resumeButton", "wait 2");
        Assert.Equal(new[] { "GameplayHUDMenu" }, Menus());
        Assert.True(Distance > at);

        // Back pauses and, on the pause menu, resumes.
        run.Script("key Escape");
        Assert.Equal(0, Time.timeScale);
        run.Script("key Escape");
        Assert.Equal(1, Time.timeScale);

        run.Script("click pause", "click homeButton", "wait 2");
        Assert.Equal("TestUI", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        // Going home from a pause logged no error, and the time scale was restored to 1.
        Assert.False(run.Logged("Error"));
    }

    [Fact]
    public void PauseIsRefusedOnceTheRunHasEnded()
    {
        using var run = Rolling();
        // Resumed, the run goes on to its end.
        run.Script("click pause", "click resumeButton", "wait 40");
        Assert.Equal(new[] { "GameplayHUDMenu", "ResultMenu" }, Menus());
        Assert.False(GameplayHUDMenu.Instance.hudView.pause.gameObject.activeSelf);
        // The pause event is raised directly, because the hidden button can no longer be clicked.
        GameEvents.OnPaused();
        Assert.Equal(new[] { "GameplayHUDMenu", "ResultMenu" }, Menus());
    }
}
