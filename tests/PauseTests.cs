using System.IO;
using System.Linq;
using Ixreria.MenuSystem;
using Xunit;

public class PauseTests
{
    static string[] Menus() => MenuManager.Instance.stack.Select(m => m.ID).ToArray();

    /// <summary>A data folder whose save has the main menu unlocked.</summary>
    static string UnlockedSave()
    {
        var dir = Path.Combine(Path.GetTempPath(), "bod-test-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "SaveFile.es3"),
            @"{ ""GameUnlockablesState"": ""{\""unlockedItems\"":[\""GameFeature_Gameplay\"",\""GameFeature_MainMenu\""]}"" }");
        return dir;
    }

    [Fact]
    public void BackOnTheMainMenuAsksToExitContinueOrBackClosesExitQuits()
    {
        using var run = new HostRun(null, UnlockedSave());
        run.Script("wait 5", "click clickableArea", "wait 1", "key Escape");
        Assert.Equal(new[] { "MainMenu", "ExitGameMenu" }, Menus());

        run.Script("click continueButton", "key Escape", "key Escape");
        Assert.Equal(new[] { "MainMenu" }, Menus());
        Assert.False(run.Logged("Application.Quit"));

        run.Script("key Escape", "click exitButton");
        Assert.True(run.Logged("Application.Quit"));
    }
}
