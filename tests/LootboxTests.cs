using System.Collections.Generic;
using System.Linq;
using Ixreria.BOD;
using Ixreria.BOD.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static HostRun;

public class LootboxTests
{
    /// <summary>A data folder whose save has the main menu (and the airdrop offer, if asked) unlocked, coins and boosters, and the lootbox queue if given.</summary>
    static string Save(bool offerUnlocked, string queue = null, string prefs = null) => Prefs(SaveFolder(("InventoryState", Inventory(1250, 30, 2, 1, 3)),
        ("GameUnlockablesState", offerUnlocked ? Unlocks("GameFeature_AirdropAdsOffer") : null), ("LootboxState", queue)), prefs);

    static float[] Held() => new[] { Blackboard.Inventory.coins.Value }.Concat(Blackboard.Inventory.boosters.Select(b => (float)b.Value)).ToArray();

    /// <summary>The main menu, reached from the title with a tap.</summary>
    static HostRun ToMainMenu(string data) => new HostRun(null, data).Script("wait 5", "click clickableArea", "wait 1");

    /// <summary>Opens each box of the lootbox menu over the given menus and adds up the cards as shown: coins (a coin card's amount), then one count per booster (its sprite).</summary>
    static float[] OpenBoxes(HostRun run, int boxes, params string[] below)
    {
        var items = Blackboard.Instance.lootbox.config.items;
        var shown = new float[4];
        for (int box = 0; box < boxes; box++)
        {
            Assert.Equal(below.Append("LootboxMenu"), Menus());
            run.Script("click openLootboxButton", "wait 3");
            foreach (var card in LootboxMenu.Instance.view.bigCards)
            {
                if (card.details.gameObject.activeSelf) shown[0] += float.Parse(card.details.text);
                else shown[1 + items.Single(i => i.G2U_ID == card.image.sprite.name).amount]++;
            }
            run.Script("click tapToContinueButton");
        }
        run.Script("wait 0.1");
        return shown;
    }

    [Theory]
    [InlineData("openWithAdsButton", 3)]
    [InlineData("openNormalButton", 1)]
    [InlineData(null, 1)]
    public void AirdropOpensItsBoxesGrantsWhatTheCardsShowAndStartsTheSavedCooldown(string offer, int boxes)
    {
        var data = Save(offer != null);
        using var run = ToMainMenu(data);
        var before = Held();
        run.Script("click openAirdropButton");
        if (offer != null)
        {
            // Back is ignored: only one of the two offers leaves it.
            run.Script("key Escape");
            Assert.Equal(new[] { "MainMenu", "AirdropOfferMenu" }, Menus());
            run.Script("click " + offer);
            if (boxes == 3) Assert.Equal(new[] { "MainMenu", "BlockerMenu" }, Menus());
            run.Script("wait 1");
        }

        var shown = OpenBoxes(run, boxes, "MainMenu");

        Assert.Equal(new[] { "MainMenu" }, Menus());
        Assert.Equal(before.Zip(shown, (a, b) => a + b).ToArray(), Held());
        Assert.Equal(Held()[0], (float)Saved(data, "InventoryState")["coins"]["value"]);
        Assert.False(MainMenu.Instance.airdropView.openAirdropButton.interactable);
        Assert.StartsWith(offer == null ? "00:02:" : "01:59:", MainMenu.Instance.airdropView.timeLeft.text);
        var giver = Saved(data, "LootboxGiverState");
        Assert.NotEqual(0L, (long)giver["lastAirdropOpenTime"]["value"]);
        Assert.Equal(offer == null, (bool)giver["useTutorialAirdropTime"]);
    }

    [Fact]
    public void FailedVideoShowsTheNotificationAndGrantsNothing()
    {
        var data = Save(true, prefs: "{\"BOD_ADS\": \"unavailable\"}");
        using var run = ToMainMenu(data);
        var before = Held();
        run.Script("click openAirdropButton", "click openWithAdsButton", "wait 1");
        Assert.Equal(new[] { "MainMenu", "NotificationMenu" }, Menus());
        run.Script("click okButton", "wait 0.1");
        Assert.Equal(new[] { "MainMenu" }, Menus());
        Assert.Equal(before, Held());
        Assert.True(Blackboard.LootboxGiver.IsAirdropReady);
        Assert.True(MainMenu.Instance.airdropView.openAirdropButton.interactable);
    }

    /// <summary>
    /// A roll draws four from the saved queue; an empty queue is refilled with each row's weight in copies, shuffled.
    /// </summary>
    [Fact]
    public void RollDrawsTheSavedQueueThenRefillsItByWeightShuffled()
    {
        var data = Save(true, @"{""queue"":[{""ID"":""Coins_Big"",""rewardType"":""Coins"",""amount"":500},{""ID"":""Booster_Revive"",""rewardType"":""Booster"",""amount"":2}]}");
        using var run = new HostRun(null, data).Script("wait 1");
        var items = Blackboard.Instance.lootbox.config.items;
        var pool = items.SelectMany(i => Enumerable.Repeat(i.G2U_ID, (int)i.weight)).ToArray();
        var before = Held();

        var rolled = Blackboard.LootboxGiver.OpenLootbox(5).SelectMany(r => r).Select(r => r.ID).ToArray();
        var left = Saved(data, "LootboxState")["queue"].Select(r => (string)r["ID"]).ToArray();

        Assert.Equal(new[] { "Coins_Big", "Booster_Revive" }, rolled.Take(2));
        Assert.Equal(pool.OrderBy(x => x), rolled.Skip(2).Take(pool.Length).OrderBy(x => x));
        Assert.NotEqual(pool, rolled.Skip(2).Take(pool.Length));
        Assert.Equal(pool.OrderBy(x => x), rolled.Skip(2 + pool.Length).Concat(left).OrderBy(x => x));
        var coins = items.Where(i => i.rewardType == LootboxRewardType.Coins).ToDictionary(i => i.G2U_ID, i => i.amount);
        Assert.Equal(before[0] + rolled.Sum(id => coins.GetValueOrDefault(id)), Held()[0]);
    }

    /// <summary>
    /// An unlocked, ready carrier comes with the run's lootbox milestone; caught, it starts its cooldown and puts its offer
    /// before the result: a failed video leaves the offer open, a watched one opens a box, then the result follows.
    /// </summary>
    [Fact]
    public void CaughtCarrierOffersABoxForAVideoBeforeTheResult()
    {
        var data = SaveFolder(("GameUnlockablesState", Unlocks("Enemy_AerialEnemy_LootboxCarrier")));
        using var run = new HostRun(null, data).Script("wait 1");
        SceneManager.LoadNow("TestSpawning");
        run.Script("wait 1");
        Assert.True(Blackboard.LootboxGiver.IsLootboxCarrierReady);
        var hero = Object.FindObjectOfType<Player>();
        var carrier = Object.FindObjectsOfType<Enemy>().Single(e => e.config.isLootboxCarrier);
        CollisionResolver.Resolve(hero.playerCollider.gameObject, carrier.enemyCollider.gameObject);
        Assert.False(Blackboard.LootboxGiver.IsLootboxCarrierReady);

        GameEvents.OnPlayerDead();
        run.Script("wait 0.5");
        Assert.Equal(new[] { "GameplayHUDMenu", "LootboxOfferMenu" }, Menus());
        var before = Held();
        PlayerPrefs.SetString("BOD_ADS", "unavailable");
        run.Script("click openButton", "wait 1");
        Assert.Equal(new[] { "GameplayHUDMenu", "LootboxOfferMenu", "NotificationMenu" }, Menus());
        run.Script("click okButton");
        Assert.Equal(before, Held());

        PlayerPrefs.SetString("BOD_ADS", "");
        run.Script("click openButton", "wait 1");
        var shown = OpenBoxes(run, 1, "GameplayHUDMenu", "LootboxOfferMenu");
        Assert.Equal(before.Zip(shown, (a, b) => a + b).ToArray(), Held());
        Assert.Equal(new[] { "GameplayHUDMenu", "ResultMenu" }, Menus());
    }
}
