/*
 * Checks that the debug "option" script commands change the live objects held by Blackboard:
 * coins, booster slots and feature unlocks in one test, and the airdrop and carrier timers in the
 * other. Each test starts a HostRun, waits half a second, then compares the state before and after
 * the option command.
 */
using System;
using Ixreria.BOD;
using Xunit;

public class SROptionsTests
{
    [Fact]
    public void DebugOptionsChangeTheLiveInventoryAndUnlocks()
    {
        using var run = new HostRun();
        run.Script("wait 0.5");
        // This false result is the baseline that makes the later true check meaningful.
        Assert.False(Blackboard.Unlockables.HasFeature(GameFeature.AirdropAdsOffer));
        run.Script("option Coins 500", "option ExtraJump 3", "option PerfectLaunch 2", "option Revive 1",
            "option UnlockFeature AirdropAdsOffer");
        var inventory = Blackboard.Inventory;
        Assert.Equal(500f, inventory.coins.Value);
        // The saved InventoryState string must show 500.0, so the option also reaches the
        // persisted save and not only the in-memory value.
        Assert.Contains("\"coins\":{\"value\":500.0}", ES3.Load("InventoryState", ""));
        // Each booster option is its own slot of the inventory.
        Assert.Equal(3, inventory.boosters[(int)BoosterType.ExtraJump].Value);
        Assert.Equal(2, inventory.boosters[(int)BoosterType.PerfectLaunch].Value);
        Assert.Equal(1, inventory.boosters[(int)BoosterType.Revive].Value);
        Assert.True(Blackboard.Unlockables.HasFeature(GameFeature.AirdropAdsOffer));
        // Unlocking one feature leaves the others, such as the main menu, still locked.
        Assert.False(Blackboard.Unlockables.HasFeature(GameFeature.MainMenu));
    }

    [Fact]
    public void ResetAirdropMakesTheAirdropAndTheCarrierReady()
    {
        using var run = new HostRun();
        run.Script("wait 0.5");
        var giver = Blackboard.LootboxGiver;
        giver.isUseTutorialAirdropTime = false;
        // With the tutorial airdrop time off and both timestamps set to now, neither is ready, so
        // the reset alone must make them ready.
        giver.lastAirdropOpenTime = giver.lastLootboxCarrierCatchTime = DateTime.UtcNow;
        Assert.False(giver.IsAirdropReady);
        Assert.False(giver.IsLootboxCarrierReady);
        run.Script("option ResetAirdrop");
        Assert.True(giver.IsAirdropReady);
        Assert.True(giver.IsLootboxCarrierReady);
    }
}
