using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostRun;

public class PrototypeTests
{
    static BallManager Ball => Singleton<BallManager>.Instance;
    static float Coins => Singleton<CurrencyManager>.Instance.coin;

    [Fact]
    public void ALaunchRunsUntilTheBallStopsAndTheRunIsRebuilt()
    {
        using var run = new HostRun("Prototype");
        run.Script("wait 0.5", "click PowerMeterMode", "wait 1", "click Launch", "wait 2");
        var ball = Ball;
        Assert.True(ball.launch);
        Assert.True(float.Parse(Text("Speed")) > 10);
        Assert.Null(Program.Find("PowerMeterMode"));
        // A jump takes a charge; another is refused until the ball is down again.
        run.Script("click Jump", "click Jump");
        Assert.Equal(2, ball.limitMgr.limit);

        run.Script("wait 20");
        Assert.True(ball == null);
        Assert.False(Ball.launch);
        Assert.NotNull(Program.Find("PowerMeterMode"));
        Assert.True(Coins > 0);
        Assert.Equal(Coins.ToString(), Text("Coins"));
        Assert.Equal("0", Text("RunCoins"));
    }

    [Fact]
    public void ARebuiltRunsEagleCarriesThatRunsBall()
    {
        using var run = new HostRun("Prototype");
        run.Script("wait 0.5");
        // Every chunk's aerial is an eagle.
        foreach (var table in Singleton<SpawnTablesManager>.Instance.spawnTables) table.aerialObjectSpawnsType[1].spawnRate = 0;
        run.Script("click PowerMeterMode", "wait 1", "click Launch", "wait 20");
        // The rebuilt run's chunks spawned their obstacles; its ball flies into an eagle.
        var eagle = Object.FindObjectOfType<EagleSkill>();
        Ball.transform.position = eagle.transform.position;
        Ball.rigid.velocity = new Vector2(12, 0);
        run.Script("wait 0.5");
        Assert.True(Ball.isCarried);
        Assert.Equal(eagle.transform.position.y - 5, Ball.transform.position.y, 3);
        Assert.True(Ball.rigid.velocity.x > 15);
    }

    // The ball rolls at a speed into a fresh obstacle three units ahead of it.
    static DestroyableEnvironment Hit(HostRun run, string prefab, float x, float speed, bool invincible = false)
    {
        var obstacle = Object.Instantiate(Resources.Load<DestroyableEnvironment>("Prototype/" + prefab));
        obstacle.transform.position = new Vector3(x + 3, obstacle.transform.position.y, 0);
        Ball.transform.position = new Vector3(x, 0.5f, 0);
        Ball.rigid.velocity = new Vector2(speed, 0);
        Ball.isInvincible = invincible;
        run.Script("wait 0.5");
        return obstacle;
    }

    [Fact]
    public void AHitBreaksOrStopsBySpeedAndHpWithKnockbackAndCoins()
    {
        using var run = new HostRun("Prototype");
        run.Script("wait 0.5");
        var upgrade = Resources.Load<UpgradeData>("UpgradeData");
        var charges = Ball.limitMgr;
        charges.UseLimit();

        // Wall level 1: hp 10, knockback 5, 10 coins.
        var wall = Hit(run, "Wall1", -100, 12);
        Assert.Equal(7, Ball.rigid.velocity.x, 3);
        Assert.Equal(10, Coins);
        Assert.True(wall.crumbledObjects.activeSelf);
        Assert.Equal(2, charges.limit);
        run.Script("wait 1");
        Assert.True(wall == null);

        wall = Hit(run, "Wall1", -150, 8);
        Assert.Equal(0, Ball.rigid.velocity.x);
        Assert.False(wall.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(10, Coins);
        run.Script("wait 1");
        Assert.True(wall != null);

        wall = Hit(run, "Wall1", -200, 8, invincible: true);
        Assert.Equal(8, Ball.rigid.velocity.x, 3);
        Assert.Equal(20, Coins);

        // Resistance takes from the knockback; extortion adds to the coins, but a gold miner's take gets the gold miner upgrade.
        upgrade.critterBuildingKnockbackResistence = 3;
        upgrade.extortion = 2;
        upgrade.goldMiner = 5;
        Hit(run, "Wall1", -250, 12);
        Assert.Equal(10, Ball.rigid.velocity.x, 3);
        Assert.Equal(32, Coins);
        // The third broken wall's points (4 each, 10 to recharge) give the jump charge back.
        Assert.Equal(3, charges.limit);
        var miner = Hit(run, "GoldMiner", -300, 12);
        Assert.True(miner == null);
        Assert.Equal(13, Ball.rigid.velocity.x, 3);
        Assert.Equal(52, Coins);
        Assert.Equal("52", Text("RunCoins"));

        // Armour piercing takes its threshold from the big wall's hp (45) on the contact itself.
        upgrade.armorPiercingThreshold = 10;
        Assert.True(Hit(run, "BigWall", -350, 38).crumbledObjects.activeSelf);
    }

    [Fact]
    public void AnUpgradeIsBoughtOnlyWithTheCoinsForItAndAppliedToTheBall()
    {
        using var run = new HostRun("Prototype");
        run.Script("wait 0.5");
        var states = Resources.Load<BallStates>("BallStates");
        Singleton<CurrencyManager>.Instance.coin = 30;

        run.Script("click Power");
        Assert.Equal("1", Text("Shop/Power/Level"));
        Assert.Equal("25", Text("Shop/Power/Cost"));
        Assert.Equal(20, Coins);
        run.Script("click Power");
        Assert.Equal("1", Text("Shop/Power/Level"));
        Assert.Equal(20, Coins);
        Assert.Equal(15, states.power);
        run.Script("click Apply");
        Assert.Equal(18, states.power);
        Assert.Equal(40, states.maximumSpeed);

        Singleton<CurrencyManager>.Instance.coin = 100;
        run.Script("click MaxSpeed", "click MaxSpeed", "click MaxSpeed", "click MaxSpeed", "click Apply");
        Assert.Equal("MAX", Text("Shop/MaxSpeed/Level"));
        Assert.Equal("MAX", Text("Shop/MaxSpeed/Cost"));
        Assert.Equal(15, Coins);
        Assert.Equal(55, states.maximumSpeed);

        // The ball's size follows the level (0.1 a level), however often it is applied.
        var sprite = Ball.sprite;
        var size = sprite.size.x;
        Singleton<CurrencyManager>.Instance.coin = 20;
        run.Script("click BallSize", "click Apply", "click Apply");
        Assert.Equal(size + 0.1f, sprite.size.x, 3);
    }
}
