/*
 * Walks the boot path from the splash: consent, the one-time disclaimer, the title tap and the
 * scene it loads, then the rules the menu stack follows. The data folder from one run is reused by
 * a second HostRun to check what persists, and SaveFolder, Prefs and Inventory build saves that
 * start further along. Menus() lists the open menu names with the topmost last.
 */
using System.Linq;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static HostRun;

public class StartTests
{
    /// <summary>A data folder whose save has the main menu unlocked, some coins, gems and boosters.</summary>
    static string UnlockedSave() => SaveFolder(("InventoryState", Inventory(1250, 30, 2, 1, 3)));

    [Fact]
    public void FirstStartAsksConsentShowsDisclaimerOnceAndTapLoadsTheTutorial()
    {
        string data;
        using (var run = new HostRun())
        {
            // The data folder path is kept so the second HostRun boots from what the first run
            // saved.
            data = run.Data;
            run.Script("wait 5");
            Assert.True(run.Logged("showConsent"));
            Assert.Equal(new[] { "TitleScreenMenu", "DisclaimerMenu" }, Menus());
            // While the disclaimer is up, the title's tap area is inactive, so the title cannot be
            // tapped through it.
            Assert.False(TitleScreenMenu.Instance.view.clickableArea.gameObject.activeSelf);

            run.Script("click continueButton", "wait 1");
            Assert.Equal(new[] { "TitleScreenMenu" }, Menus());
            Assert.True(TitleScreenMenu.Instance.view.tapToNext.gameObject.activeSelf);
            // Closing the disclaimer does not change the scene; only the title tap does.
            Assert.Equal("Splash", SceneManager.GetActiveScene().name);

            run.Script("click clickableArea", "wait 1");
            // With no save that unlocks the main menu, the tap loads the Tutorial scene.
            Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        }
        using (var again = new HostRun(null, data))
        {
            again.Script("wait 5");
            Assert.False(again.Logged("showConsent"));
            Assert.Equal(new[] { "TitleScreenMenu" }, Menus());
            Assert.True(TitleScreenMenu.Instance.view.clickableArea.gameObject.activeSelf);
        }
    }

    [Fact]
    public void DeniedConsentQuits()
    {
        // Prefs writes a consent answer of deny into a fresh folder, so the boot quits and never
        // visits the disclaimer.
        using var run = new HostRun(null, Prefs(Folder(), "{\"BOD_CONSENT\": \"deny\"}"));
        run.Script("wait 5");
        Assert.True(run.Logged("Application.Quit"));
        Assert.False(run.Logged("screen_visit Ixreria.BOD.UI.DisclaimerMenu"));
    }

    [Fact]
    public void UnlockedMainMenuLandsInTheMenuSceneWithTheSave()
    {
        using var run = new HostRun(null, UnlockedSave());
        run.Script("wait 5", "click clickableArea", "wait 1");
        Assert.Equal("TestUI", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "MainMenu" }, Menus());
        var top = Object.FindObjectOfType<TopUIMenu>();
        // 1250 coins are shown with a thousands separator, and the booster texts 2, 1, 3 follow
        // the Inventory arguments in order.
        Assert.Equal("1,250", top.view.currency.coins.text);
        Assert.Equal(new[] { "2", "1", "3" }, top.view.boosterAmounts.Select(t => t.text).ToArray());
        Assert.True(MainMenu.Instance.airdropView.openAirdropButton.interactable);
    }

    [Fact]
    public void MenuStackRules()
    {
        using var run = new HostRun(null, UnlockedSave());
        // The splash, a popup over the title, closed: the title below is shown again.
        run.Script("wait 5");
        // The count is two: one visit when the title is first shown and one more when the popup
        // over it closes.
        Assert.Equal(2, run.Log.Count(l => l.Contains("screen_visit Ixreria.BOD.UI.TitleScreenMenu")));

        // A DestroyGameObject menu is made anew on each open.
        DisclaimerMenu.Open(null);
        var first = DisclaimerMenu.Instance;
        Menu<DisclaimerMenu>.Close();
        run.Script("wait 0.1");
        // The == operator applies Unity's destroyed-object check, and the 0.1 s wait lets the
        // destroy go through.
        Assert.True(first == null);
        DisclaimerMenu.Open(null);
        Assert.NotSame(first, DisclaimerMenu.Instance);

        // Escape goes to the top menu only: the disclaimer closes, the title stays.
        run.Script("key Escape");
        Assert.Equal(new[] { "TitleScreenMenu" }, Menus());

        // A FullScreen menu clears the stack; a DisableGameObject menu is kept and reused.
        run.Script("click clickableArea", "wait 1");
        var mainMenu = MainMenu.Instance;
        LoadingMenu.Open("TestUI");
        Assert.Equal(new[] { "LoadingMenu" }, Menus());
        // The loading menu stands alone in the stack, while the main menu's object is only
        // deactivated.
        Assert.False(mainMenu.gameObject.activeSelf);
    }
}
