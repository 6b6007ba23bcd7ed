/*
 * Checks the settings menu's sound toggles: each tap changes the volume of its audio category, the
 * flag in Blackboard's settings, the SettingsState save and the toggle sprite. The second test
 * boots from a save with sound off to show that saved settings are applied at start. Both tests
 * reach the menu through the same title tap and settings button.
 */
using Ixreria.BOD;
using Ixreria.BOD.UI;
using Xunit;
using static HostRun;

public class SettingsTests
{
    /// <summary>A data folder whose save has the main menu unlocked, and the given settings if any.</summary>
    static string Save(string settings = null) => SaveFolder(("SettingsState", settings));

    static Settings Current => Blackboard.Instance.settings;

    static string Saved => ES3.Load("SettingsState", "");

    [Fact]
    public void TogglesSetTheVolumeAndAreSavedAndTheMenuClosesAndReopens()
    {
        using var run = new HostRun(null, Save());
        // The waits let the title and then the menu scene appear before the next click.
        run.Script("wait 5", "click clickableArea", "wait 1", "click settingsButton");
        Assert.Equal("com.ixreria.bod v. 1.1.0", SettingsMenu.Instance.view.gameVersion.text);

        run.Script("click bgm/clickableArea");
        // Off is logged as volume 0.0001 rather than zero, while on is logged as 1.
        Assert.True(run.Logged("category bgm volume 0.0001"));
        Assert.False(Current.bgm.Value);
        Assert.Contains("\"bgm\":{\"value\":false}", Saved);
        Assert.Equal("ToggleOff", SettingsMenu.Instance.view.bgm.toggleItem.sprite.name);
        Assert.Equal("ToggleOn", SettingsMenu.Instance.view.sfx.toggleItem.sprite.name);

        // Closed and opened again, a tap flips the flag once: back to 1.
        run.Script("click closeButton", "wait 1");
        // Instance is null once the menu has closed, so reopening builds a new menu from the
        // current flag.
        Assert.Null(SettingsMenu.Instance);
        run.Script("click settingsButton", "click bgm/clickableArea");
        Assert.True(Current.bgm.Value);
        Assert.EndsWith("category bgm volume 1", run.Log.FindLast(l => l.Contains("category bgm")));
        Assert.Contains("\"bgm\":{\"value\":true}", Saved);

        // The sound toggle mutes the effects before its own tap sound plays.
        run.Script("click sfx/clickableArea");
        Assert.True(run.Logged("play buttonTap (category sfx_game, volume 0.0001)"));
        Assert.Contains("\"sfx\":{\"value\":false}", Saved);
    }

    [Fact]
    public void SavedSoundOffIsAppliedAtTheNextBoot()
    {
        using var run = new HostRun(null, Save("{\"sfx\":{\"value\":false},\"bgm\":{\"value\":true}}"));
        run.Script("wait 5", "click clickableArea", "wait 1", "click settingsButton");
        // The tap on the settings button already plays at the muted volume, before the sfx toggle
        // is shown.
        Assert.True(run.Logged("play buttonTap (category sfx_game, volume 0.0001)"));
        Assert.Equal("ToggleOff", SettingsMenu.Instance.view.sfx.toggleItem.sprite.name);
        Assert.Equal("ToggleOn", SettingsMenu.Instance.view.bgm.toggleItem.sprite.name);
    }
}
