using Ixreria.BOD;
using Ixreria.BOD.UI;
using UnityEngine;
using Xunit;
using static HostRun;

public class WardrobeTests
{
    /// <summary>
    /// A data folder whose save has the main menu unlocked, the coins given and the first pair's
    /// modifier levels (Classic: prices 50,100,200,400,800 for throwPwr and maxSpd, 60,...,960 for the others).
    /// </summary>
    static string Save(float coins, string levels = "0,0,0,0")
    {
        var mods = string.Join(",", System.Array.ConvertAll(levels.Split(','), l => $"{{\"value\":{l}}}"));
        return SaveFolder(("InventoryState", Inventory(coins, 0, 0, 0, 0)),
            ("UnderpantsState/Underpants_Classic", $"{{\"isUnlocked\":{{\"value\":true}},\"modifierLevels\":[{mods}],\"dataID\":\"Underpants_Classic\"}}"));
    }

    /// <summary>Starts the game on the save and opens the wardrobe from the main menu.</summary>
    static HostRun OpenWardrobe(string data)
    {
        return new HostRun(null, data).Script("wait 5", "click clickableArea", "wait 1", "click wardrobeButton", "wait 0.5");
    }

    [Fact]
    public void BrowseReadAndBuyTwoLevelsThatAreSaved()
    {
        var data = Save(1250);
        using (var run = OpenWardrobe(data))
        {
            var selection = WardrobeMenu.Instance.selectionView;
            Assert.Equal("Classic Briefs", Text("underpantsName"));
            // The main menu's button plays its tap though its click hides the main menu.
            Assert.Single(run.Log, l => l.Contains("play buttonTap"));

            // The second pair is locked: a silhouette, its name, the unlock view; the centred slot is enlarged.
            run.Script("send carousel NextScreen", "wait 0.1");
            Assert.Equal("Heart Boxers", Text("underpantsName"));
            Assert.Equal(Color.black, selection.items[2].spine.color);
            Assert.True(WardrobeMenu.Instance.upgradeView.unlockView.activeSelf);
            Assert.False(WardrobeMenu.Instance.upgradeView.upgradeView.activeSelf);
            Assert.Equal(1f, selection.items[2].scaler.localScale.x, 3);
            Assert.Equal(0.725f, selection.items[3].scaler.localScale.x, 3);

            run.Script("send carousel PreviousScreen", "wait 0.1",
                "click item1/upgradeButton", "click item1/upgradeButton", "click item1/selectedToggle", "wait 0.5");
            Assert.Equal(1100f, Blackboard.Inventory.coins.Value);
            Assert.Equal("02/5", Text("item1/level"));
            Assert.Equal("200", Text("item1/upgradeButton/price"));
            Assert.Equal("You can roll faster before the air holds you back.", Text("description"));

            run.Script("click backButton", "wait 0.5");
            Assert.True(MainMenu.Instance.isActiveAndEnabled);
        }
        using (OpenWardrobe(data))
        {
            Assert.Equal(1100f, Blackboard.Inventory.coins.Value);
            Assert.Equal(2, Blackboard.Instance.underpants[0].modifiers[1].level.Value);
            Assert.Equal("02/5", Text("item1/level"));
        }
    }

    [Fact]
    public void PriceFollowsTheLevelAndTheTopLevelShowsMax()
    {
        // slowResist at 4 of 5 costs 960, exactly the coins held.
        using var run = OpenWardrobe(Save(960, "0,0,4,0"));
        var modifier = Blackboard.Instance.underpants[0].modifiers[2];
        var row = WardrobeMenu.Instance.upgradeView.items[2];
        Assert.Equal("960", Text("item2/upgradeButton/price"));
        Assert.True(row.upgradeButton.interactable);

        run.Script("click item2/upgradeButton", "wait 0.1");
        Assert.Equal(0f, Blackboard.Inventory.coins.Value);
        Assert.Equal("05/5", Text("item2/level"));
        Assert.True(row.maxBanner.activeSelf);
        Assert.False(row.upgradeButton.gameObject.activeSelf);
        Assert.Equal(float.MaxValue, modifier.UpgradePrice);
        // Base 0 plus the top value 1.
        Assert.Equal(1f, Blackboard.Instance.underpants[0].slowResistance);

        // At the top level nothing is for sale, whatever the coins.
        Blackboard.Inventory.Add(Currency.Coins, 1e6f);
        Assert.False(modifier.IsPurchasable);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // wallRes at 0 costs 60.
        using var run = OpenWardrobe(Save(59));
        Assert.False(WardrobeMenu.Instance.upgradeView.items[3].upgradeButton.interactable);

        run.Script("click item3/upgradeButton", "wait 0.1");
        Assert.Equal(59f, Blackboard.Inventory.coins.Value);
        Assert.Equal("00/5", Text("item3/level"));

        // A coin more and the same button buys.
        Blackboard.Inventory.Add(Currency.Coins, 1);
        run.Script("click item3/upgradeButton", "wait 0.1");
        Assert.Equal(0f, Blackboard.Inventory.coins.Value);
        Assert.Equal("01/5", Text("item3/level"));
    }
}
