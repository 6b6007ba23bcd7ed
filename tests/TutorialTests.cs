/*
 * Plays through the tutorials: the first-time run in the Tutorial scene, then the airdrop,
 * wardrobe and dummy tutorials that open over the main menu once their unlock is in the save.
 * SaveWith builds a save with the given unlock ids, and Top() returns the topmost menu name. The
 * checks cover the menu stack, the time scale, logged sounds, the order of unlockedItems and
 * completedTutorials.
 */
using System.IO;
using System.Linq;
using Ixreria.BOD;
using Ixreria.BOD.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static HostRun;

public class TutorialTests
{
    static string Top() => Menus().Last();

    /// <summary>A data folder whose save has the main menu and these unlocked.</summary>
    static string SaveWith(params string[] unlocks) => SaveFolder(("GameUnlockablesState", Unlocks(unlocks)));

    [Fact]
    public void FirstTimePathRunsTheTutorialRunAndLandsInTheMainMenu()
    {
        using var run = new HostRun();
        // Continue dismisses the disclaimer of a fresh save, and the title tap then loads the
        // Tutorial scene.
        run.Script("wait 5", "click continueButton", "wait 1", "click clickableArea", "wait 3");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        // The pause button stays hidden during the tutorial run.
        Assert.False(GameplayHUDMenu.Instance.hudView.pause.gameObject.activeSelf);
        // The launch tutorial holds the game at the critical segment; its button launches there.
        Assert.Equal(new[] { "GameplayHUDMenu", "TutorialGameplayMenu" }, Menus());
        // A time scale of 0 holds the game while the launch tutorial waits for its button.
        Assert.Equal(0f, Time.timeScale);
        run.Script("click actionButton", "wait 0.1");
        Assert.True(run.Logged("PLAY SFX launch_03"));
        Assert.Equal(1f, Time.timeScale);

        // The first critter's tutorial jumps on its button, the spring boots one only closes.
        run.Script("wait 6");
        Assert.Equal("TutorialJumpChargeMenu", Top());
        run.Script("click actionButton", "wait 0.1");
        Assert.True(run.Logged("PLAY SFX jump"));
        run.Script("wait 6");
        Assert.Equal("TutorialSpringBootsMenu", Top());
        // The 30 s wait gives the run time to reach the result screen.
        run.Script("click close", "wait 30");
        Assert.Equal("ResultMenu", Top());

        // Title loading, the wall and the result screen unlocked what the data ties to them.
        Assert.Equal(new[] { "GameFeature_Gameplay", "Enemy_AerialEnemy_LootboxCarrier", "Enemy_GroundEnemy_SpringBoots", "Tutorial_AirdropTutorial", "GameFeature_MainMenu" },
            Blackboard.Unlockables.unlockedItems);
        // The unlock is written to SaveFile.es3 in the data folder, which a later boot reads.
        Assert.Contains("GameFeature_MainMenu", File.ReadAllText(Path.Combine(run.Data, "SaveFile.es3")));

        run.Script("click home", "wait 5");
        Assert.Equal("TestUI", SceneManager.GetActiveScene().name);
        // Back home with the airdrop tutorial unlocked, its menu opens over the main menu.
        Assert.Equal(new[] { "MainMenu", "TutorialAirdropMenu" }, Menus());
    }

    [Fact]
    public void AirdropTutorialEndsOnTheAirdropTapAndIsNotStartedAgain()
    {
        string data;
        using (var run = new HostRun(null, SaveWith("Tutorial_AirdropTutorial")))
        {
            data = run.Data;
            run.Script("wait 5", "click clickableArea", "wait 3");
            Assert.Equal(new[] { "MainMenu", "TutorialAirdropMenu" }, Menus());
            Assert.True(TutorialAirdropMenu.Instance.view.handItem.gameObject.activeSelf);

            // The tap opens the tutorial airdrop and completes the tutorial, which unlocks the offer.
            run.Script("click openAirdropButton", "wait 1");
            Assert.Equal(new[] { "MainMenu", "LootboxMenu" }, Menus());
            Assert.True(run.Logged("tutorial_complete AirdropTutorial"));
            Assert.True(Blackboard.Unlockables.HasFeature(GameFeature.AirdropAdsOffer));
            // The first run quits before the same data folder is booted again.
            run.Script("quit");
        }
        using (var again = new HostRun(null, data))
        {
            // The wardrobe tutorial, which the airdrop tutorial's end unlocked, shows in its place.
            again.Script("wait 5", "click clickableArea", "wait 3");
            Assert.Equal(new[] { "MainMenu", "TutorialWardrobeMenu" }, Menus());
            // Once the airdrop tutorial is completed, no AirdropTutorial object is created on this
            // boot.
            Assert.Null(Object.FindObjectOfType<AirdropTutorial>());
            // The title's trigger fired again without adding its unlock twice.
            Assert.Equal(Blackboard.Unlockables.unlockedItems.Distinct(), Blackboard.Unlockables.unlockedItems);
        }
    }

    [Fact]
    public void WardrobeTutorialLeadsThroughTheWardrobeToTheFirstUpgrade()
    {
        using var run = new HostRun(null, SaveWith("Tutorial_WardrobeTutorial"));
        run.Script("wait 5");
        // The 500 coins are added after boot and before the title tap, so the first upgrade can be
        // paid for.
        Blackboard.Inventory.Add(Currency.Coins, 500);
        run.Script("click clickableArea", "wait 3");
        Assert.Equal(new[] { "MainMenu", "TutorialWardrobeMenu" }, Menus());

        run.Script("click wardrobeButton", "wait 3");
        Assert.Equal(new[] { "WardrobeMenu", "TutorialWardrobeInfoMenu" }, Menus());
        run.Script("click continueBtn", "wait 3");
        Assert.Equal(new[] { "WardrobeMenu", "TutorialWardrobeUpgradeMenu" }, Menus());
        var row = WardrobeMenu.Instance.upgradeView.items[0];
        // The tutorial hand sits exactly on the first row's upgrade button.
        Assert.Equal(row.upgradeButton.transform.position, TutorialWardrobeUpgradeMenu.Instance.view.handItem.position);

        run.Script("click item0/upgradeButton", "wait 1");
        Assert.Equal(new[] { "WardrobeMenu" }, Menus());
        // Level 1 on the first modifier of the first underpants entry is the result of that one
        // upgrade.
        Assert.Equal(1, Blackboard.Instance.underpants[0].modifiers[0].level.Value);
        Assert.Equal(new[] { "WardrobeTutorial" }, Blackboard.Tutorial.state.completedTutorials);
    }

    [Fact]
    public void DummyTutorialCompletesWithoutUnlockingAnotherTutorialsReward()
    {
        using var run = new HostRun(null, SaveWith("Tutorial_DummyTutorial"));
        run.Script("wait 5", "click clickableArea", "wait 3");
        Assert.Equal(new[] { "MainMenu", "TutorialDummyMenu" }, Menus());

        run.Script("click dummyButton", "wait 1");
        // The dummy button closes its tutorial menu and leaves only the main menu.
        Assert.Equal(new[] { "MainMenu" }, Menus());
        Assert.Equal(new[] { "DummyTutorial" }, Blackboard.Tutorial.state.completedTutorials);
        // The offer's trigger waits for the airdrop tutorial only.
        Assert.False(Blackboard.Unlockables.HasFeature(GameFeature.AirdropAdsOffer));
    }
}
