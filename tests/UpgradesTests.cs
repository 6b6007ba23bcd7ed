using Ixreria.BOD;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostRun;

public class UpgradesTests
{
    static Color Tab(string name) => Program.Find("Tabs/" + name).GetComponent<Image>().color;

    [Fact]
    public void ATabAndAnItemShowTheUpgradeAndItsButtonRaisesTheLevel()
    {
        using var run = new HostRun("Upgrades", SaveFolder(("InventoryState", Inventory(1e7f, 0))));
        run.Script("wait 0.1");
        Assert.NotNull(Program.Find("Table/ThrowPower"));
        Assert.Null(Program.Find("Description/contents"));
        Assert.Equal(Color.white, Tab("Launch"));

        run.Script("click Roll");
        Assert.Null(Program.Find("Table/ThrowPower"));
        Assert.Equal("MaxSpeed", Text("title"));
        Assert.Equal(Color.white, Tab("Roll"));
        Assert.Equal(Color.grey, Tab("Launch"));

        run.Script("click SlowResist", "click upgradeButton", "click upgradeButton", "key S");
        Assert.Equal("SlowResist", Text("title"));
        Assert.Equal("Lv: 2 / 5", Text("level"));
        // 2000 * 1.6^2 * 0.95 = 4864, kept to hundreds.
        Assert.Equal("4900", Text("upgradeCost"));
        Assert.Equal(0.4f, Program.Find("Table/SlowResist/slider").GetComponent<Slider>().value, 3);
        // 0.5 * (1 + 1.5)
        Assert.EndsWith("] 1.25", run.Log[^1]);
    }

    [Fact]
    public void PriceAndAttributeFollowFormulaUpToTheTopLevel()
    {
        using var run = new HostRun("Upgrades", SaveFolder(("InventoryState", Inventory(1e6f, 0))));
        run.Script("wait 0.1", "click Coins");
        // 500000 * 2.5^L * 0.9^(L(L-1)/2): hundreds below a million, ten thousands from there.
        Assert.Equal("500000", Text("upgradeCost"));
        Assert.Equal(0f, new Attribute("coinMul").value);
        run.Script("click upgradeButton");
        Assert.Equal("1250000", Text("upgradeCost"));
        // A level is bought with its cost: 500000 of the million are left, too few for the next.
        Assert.Equal(500000f, Blackboard.Inventory.coins.Value);
        run.Script("click upgradeButton");
        Assert.Equal("Lv: 1 / 3", Text("level"));
        Assert.Equal(500000f, Blackboard.Inventory.coins.Value);
        Blackboard.Inventory.Add(Currency.Coins, 1e7f);
        run.Script("click upgradeButton");
        Assert.Equal("2810000", Text("upgradeCost"));
        run.Script("click upgradeButton", "click upgradeButton");
        Assert.Equal("Maximum Lv", Text("level"));
        Assert.Equal("MAX", Text("upgradeCost"));
        // The click at the top level spends nothing.
        Assert.Equal(6440000f, Blackboard.Inventory.coins.Value);
        // 0.1 * (2^3 - 1) at level 3, where the button stops.
        Assert.Equal(0.7f, new Attribute("coinMul").value, 4);

        // A growth of 1 adds the base value once per level.
        run.Script("click Roll", "click upgradeButton", "click upgradeButton", "click upgradeButton", "key A");
        Assert.EndsWith("] 3", run.Log[^1]);
    }
}
