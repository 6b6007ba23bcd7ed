using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixreria.BOD;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Newtonsoft.Json.Linq;
using Xunit;

public class LootboxTests
{
    static string[] Menus() => MenuManager.Instance.stack.Select(m => m.ID).ToArray();

    /// <summary>A data folder whose save has the main menu (and the airdrop offer, if asked) unlocked, coins and boosters, and the given keys.</summary>
    static string Save(bool offerUnlocked, string extraKeys = "", string prefs = null)
    {
        var dir = Path.Combine(Path.GetTempPath(), "bod-test-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var offer = offerUnlocked ? @",\""GameFeature_AirdropAdsOffer\""" : "";
        File.WriteAllText(Path.Combine(dir, "SaveFile.es3"), @"{
  ""InventoryState"": ""{\""coins\"":{\""value\"":1250.0},\""gems\"":{\""value\"":30.0},\""boosters\"":[{\""value\"":2},{\""value\"":1},{\""value\"":3}]}"",
  ""GameUnlockablesState"": ""{\""unlockedItems\"":[\""GameFeature_Gameplay\"",\""GameFeature_MainMenu\""" + offer + @"]}""" + extraKeys + @"
}");
        if (prefs != null) File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
        return dir;
    }

    static JObject Saved(string data, string key) => JObject.Parse((string)JObject.Parse(File.ReadAllText(Path.Combine(data, "SaveFile.es3")))[key]);

    static float[] Held() => new[] { Blackboard.Inventory.coins.Value }.Concat(Blackboard.Inventory.boosters.Select(b => (float)b.Value)).ToArray();

    /// <summary>The main menu, reached from the title with a tap.</summary>
    static HostRun ToMainMenu(string data) => new HostRun(null, data).Script("wait 5", "click clickableArea", "wait 1");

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
            Assert.Equal(new[] { "MainMenu", "AirdropOfferMenu" }, Menus());
            run.Script("click " + offer);
            if (boxes == 3) Assert.Equal(new[] { "MainMenu", "BlockerMenu" }, Menus());
            run.Script("wait 1");
        }

        // The cards as shown: a coin card its amount, a booster card the booster's sprite.
        var items = Blackboard.Instance.lootbox.config.items;
        var shown = new float[4];
        for (int box = 0; box < boxes; box++)
        {
            Assert.Equal(new[] { "MainMenu", "LootboxMenu" }, Menus());
            run.Script("click openLootboxButton", "wait 3");
            foreach (var card in LootboxMenu.Instance.view.bigCards)
            {
                if (card.details.gameObject.activeSelf) shown[0] += float.Parse(card.details.text);
                else shown[1 + items.Single(i => i.G2U_ID == card.image.sprite.name).amount]++;
            }
            run.Script("click tapToContinueButton");
        }
        run.Script("wait 0.1");

        Assert.Equal(new[] { "MainMenu" }, Menus());
        Assert.Equal(before.Zip(shown, (a, b) => a + b).ToArray(), Held());
        Assert.Equal(Held()[0], (float)Saved(data, "InventoryState")["coins"]["value"]);
        Assert.False(MainMenu.Instance.airdropView.openAirdropButton.interactable);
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
        var data = Save(true, @",
  ""LootboxState"": ""{\""queue\"":[{\""ID\"":\""Coins_Big\"",\""rewardType\"":\""Coins\"",\""amount\"":500},{\""ID\"":\""Booster_Revive\"",\""rewardType\"":\""Booster\"",\""amount\"":2}]}""");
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
}
