using System;
using System.Collections.Generic;
using System.Linq;
using Ixreria;
using Ixreria.BOD;
using Ixreria.BOD.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static HostRun;

/// <summary>A run: from the main menu's Play button through the launch, the roll and its hits to the result, and the rules it rests on.</summary>
public class RunTests
{
    /// <summary>A save in which the main menu and these are unlocked, with coins and boosters (ExtraJump, PerfectLaunch, Revive).</summary>
    static string Save(float coins = 10, int extraJump = 0, int revive = 0, params string[] unlocks) =>
        Prefs(SaveFolder(("InventoryState", Inventory(coins, 0, extraJump, 0, revive)), ("GameUnlockablesState", Unlocks(unlocks))), "{\"BRIDATEC_CONSENT\": 1}");

    /// <summary>The unlocks of the special critters and the lootbox carrier.</summary>
    static readonly string[] Specials = { "Enemy_GroundEnemy_Runner", "Enemy_AerialEnemy_Bomb", "Enemy_GroundEnemy_SpringBoots", "Enemy_AerialEnemy_LootboxCarrier" };

    /// <summary>
    /// The gameplay scene loaded after the boot (with the given save, else the specials unlocked), no critters spawning; launched, the hero rolls on the default vehicle on the
    /// first (flat) terrain, else he waits in the launcher.
    /// </summary>
    static HostRun Rolling(bool launch = true, string save = null)
    {
        var run = new HostRun(null, save ?? Save(unlocks: Specials));
        run.Script("wait 1");
        SceneManager.LoadNow("TestSpawning");
        UnityEngine.Object.FindObjectOfType<Spawner>().canSpawn = false;
        run.Script("wait 0.1");
        if (!launch) return run;
        run.Script("tap", "wait 2");
        Hero.transform.position = new Vector3(10, 0.5f);
        Fixed(2);
        return run;
    }

    static Player Hero => UnityEngine.Object.FindObjectOfType<Player>();
    static DefaultVehicleControl Control => Hero.vehicleController.defaultVehicleControl;
    static GameObject Trigger => Hero.playerCollider.gameObject;
    static void Fixed(int steps) => Program.Frames((int)Math.Ceiling(steps * 0.02f / Engine.FrameSeconds));

    static Enemy SpawnEnemy(EntityType type, string id)
    {
        var spawner = UnityEngine.Object.FindObjectOfType<EntitySpawner>();
        spawner.SpawnEntity(new SpawnElement(type, id, Vector3.zero), Hero.transform.position + new Vector3(0, 30));
        return UnityEngine.Object.FindObjectsOfType<Enemy>().Last();
    }

    /// <summary>
    /// A critter of this ID as the spawner rolls it, from the spawn table of the castle's milestone under the save's unlocks (the carrier as in a
    /// lootbox milestone), spawned above the hero.
    /// </summary>
    static Enemy Rolled(string id, int milestone = 0)
    {
        var table = Resources.Load<SpawnTable>("ScriptableObjects/SpawnTables/" + Blackboard.GameplayProgress.ActiveCastle.milestones[milestone].spawnTable);
        var randomizer = new SpawnTableRandomizer(table, true);
        var rolled = Enumerable.Range(0, 9).SelectMany(_ => randomizer.Roll().elements).First(e => e.ID == id);
        return SpawnEnemy(rolled.type, rolled.ID);
    }

    static void Hit(Enemy enemy) => CollisionResolver.Resolve(Trigger, enemy.enemyCollider.gameObject);

    [Fact]
    public void PlayFromTheMainMenuToTheResultAndBackBanksTheCoins()
    {
        using var run = new HostRun(null, Save(coins: 10));
        run.Script("wait 5", "click clickableArea", "wait 2", "click playButton", "wait 2.7");
        Assert.True(run.Logged("Scene loaded: TestSpawning"));
        run.Script("tap", "wait 1");
        Assert.True(run.Logged("launch_03"));
        Assert.Same(Hero.vehicleController.defaultVehicle, Hero.vehicleController.activeVehicle);
        Assert.True(Hero.movement.Velocity.x > 25);
        run.Script("wait 40");
        Assert.NotNull(ResultMenu.Instance);
        var tracker = UnityEngine.Object.FindObjectOfType<GameplayTracker>();
        float coins = tracker.coins.Value, distance = tracker.distance.Value;
        Assert.True(coins > 0 && distance > 40);
        Assert.Equal(10 + coins, Blackboard.Inventory.coins.Value);
        Assert.Equal(10 + coins, (float)Saved(run.Data, "InventoryState")["coins"]["value"]);
        Assert.Equal(distance, (float)Saved(run.Data, "GameplayProgressState")["maxDistance"]["value"]);
        run.Script("click home", "wait 2");
        Assert.Equal("TestUI", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GroundAndTerminalDecelerationAndSpeedBands()
    {
        using var run = Rolling();
        Assert.True(Control.isGrounded.Value);
        // Flat ground takes the milestone's flatSlow per second, less the slow resistance (0).
        var slow = Control.flatSlowFactor;
        Assert.True(slow > 0);
        Control.Velocity = new Vector2(20, 0);
        Fixed(25);
        Assert.InRange(Control.Velocity.x, 20 - slow / 2 - 0.05f, 20 - slow / 2 + 0.05f);
        // Above maxSpeed (30) the excess also goes, at maxSpeedSlowFactor (0.5) per second.
        Control.Velocity = new Vector2(40, 0);
        Fixed(1);
        Assert.InRange(Control.Velocity.x, 40 - (10 * 0.5f + slow) * 0.02f - 0.01f, 40 - (10 * 0.5f + slow) * 0.02f + 0.01f);
        var bands = new[] { (35f, DefaultVehicleSpeedState.ExceedMax), (28f, DefaultVehicleSpeedState.HighSpeed), (10f, DefaultVehicleSpeedState.Normal), (1f, DefaultVehicleSpeedState.Stopping) };
        foreach (var (speed, band) in bands)
        {
            Control.Velocity = new Vector2(speed, 0);
            Fixed(1);
            Assert.Equal(band, Control.speedState.Value);
        }
    }

    [Fact]
    public void JumpsSpendChargesAndCritterHitsRechargeThem()
    {
        using var run = Rolling();
        var jump = Hero.jump;
        Assert.Equal(3, jump.charge.Value);
        run.Script("tap");
        Assert.Equal(2, jump.charge.Value);
        // The jump power (12), less the gravity of the tap's second frame.
        Assert.InRange(Control.Velocity.y, 11, 12);
        // A second tap within the cooldown does not jump.
        run.Script("tap");
        Assert.Equal(2, jump.charge.Value);
        run.Script("wait 0.3", "tap", "wait 0.3", "tap", "wait 0.3", "tap");
        Assert.Equal(0, jump.charge.Value);
        Assert.True(run.Logged("jumpShake"));
        // Five recharge points (jumpChargePoints) give one charge, the rest is dropped.
        Hit(SpawnEnemy(EntityType.GroundEnemy, "Normal"));
        Hit(SpawnEnemy(EntityType.GroundEnemy, "Normal"));
        Assert.Equal(2, jump.rechargePoints.Value);
        Hit(Rolled("AerialEnemy_LootboxCarrier"));
        Assert.Equal(1, jump.charge.Value);
        Assert.Equal(0, jump.rechargePoints.Value);
    }

    [Fact]
    public void AnEffectDestroyedBeforeItExpiresRecyclesNoMore()
    {
        using var run = Rolling();
        MonoBehaviourSingleton<VFXManager>.Instance.SpawnVFX("jump", Hero.transform.position);
        var effect = UnityEngine.Object.FindObjectsOfType<AutoRecycleParticle>().Last();
        int recycled = 0;
        effect.OnRecycle().Subscribe(_ => recycled++);
        UnityEngine.Object.Destroy(effect.gameObject);
        run.Script("wait 2");
        Assert.Equal(0, recycled);
    }

    [Fact]
    public void TheBackgroundRowTilesSpritesOfAnyPivot()
    {
        using var run = new HostRun(null, Save());
        run.Script("wait 1");
        SceneManager.LoadNow("TestSpawning");
        // Hills 4 units wide with their pivot at the left edge.
        var hills = UnityEngine.Object.FindObjectOfType<ParallaxFollow>().sprites;
        foreach (var hill in hills) JsonUtility.FromJsonOverwrite("{\"m_Rect\": {\"width\": 400, \"height\": 100}, \"m_Pivot\": {\"x\": 0, \"y\": 50}}", hill.sprite);
        run.Script("wait 0.1");
        Assert.Equal(4, hills[1].transform.position.x - hills[0].transform.position.x, 3);
        Assert.Equal(4, hills[2].transform.position.x - hills[1].transform.position.x, 3);
    }

    [Fact]
    public void WallLetsThroughOnlyAboveItsStrength()
    {
        using var run = Rolling();
        var spawner = UnityEngine.Object.FindObjectOfType<EntitySpawner>();
        var wall = spawner.SpawnWall(Hero.transform.position).GetComponent<Wall>();
        var entries = new List<bool>();
        GameEvents.PlayerEnterWall record = entries.Add;
        GameEvents.onPlayerEnterWallE += record;
        try
        {
            // The milestone's strength plus the minimum 3: 4 above the strength gets through and leaves at 4.
            var strength = wall.wallStrength;
            Assert.True(strength > 0);
            Control.Velocity = new Vector2(strength + 4, 0);
            CollisionResolver.Resolve(Trigger, wall.transform.Find("Entry").gameObject);
            Assert.False(Control.isControlActive.Value);
            CollisionResolver.Resolve(Trigger, wall.transform.Find("Exit").gameObject);
            Assert.True(Control.isControlActive.Value);
            Assert.Equal(4, Control.Velocity.x, 3);
            // 3 above does not: the hero stops at the wall.
            Control.Velocity = new Vector2(strength + 3, 0);
            CollisionResolver.Resolve(Trigger, wall.transform.Find("Entry").gameObject);
            Assert.Equal(Vector2.zero, Control.Velocity);
        }
        finally { GameEvents.onPlayerEnterWallE -= record; }
        Assert.Equal(new[] { true, false }, entries);
        Assert.True(run.Logged("stuckWallShake"));
    }

    [Fact]
    public void CrittersSlowBoostOrBlastTheHero()
    {
        using var run = Rolling();
        // A hit takes the milestone's slow (1 here) but never below deadSpeedX.
        Control.Velocity = new Vector2(0.5f, 0);
        Hit(SpawnEnemy(EntityType.GroundEnemy, "Normal"));
        Assert.Equal(0.1f, Control.Velocity.x, 3);
        // An armed meteor slam ignores the slow.
        Control.meteorSlam.isReady.Value = true;
        Control.Velocity = new Vector2(20, 0);
        Hit(SpawnEnemy(EntityType.GroundEnemy, "Normal"));
        Assert.Equal(20, Control.Velocity.x);
        Control.meteorSlam.isReady.Value = false;
        // Specials do not slow: VelocityX 6 adds speed; VelocityY 14 sets the vertical speed.
        Control.Velocity = new Vector2(20, 0);
        Hit(Rolled("GroundEnemy_Runner"));
        Assert.Equal(26, Control.Velocity.x, 3);
        Hit(Rolled("AerialEnemy_Bomb"));
        Assert.Equal(new Vector2(26, 14), Control.Velocity);
        Assert.True(run.Logged("mcOuch"));
        // A hit critter goes back to the pool.
        run.Script("wait 0.1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Enemy>());
        // A collision that no view has subscribed to yet blasts the hero all the same.
        var fresh = new GameObject("collision").AddComponent<DefaultVehicleCollision>();
        fresh.control = Control;
        Control.Velocity = new Vector2(20, 0);
        fresh.OnCollideEnemy(Rolled("AerialEnemy_Bomb"));
        Assert.Equal(new Vector2(20, 14), Control.Velocity);
    }

    [Fact]
    public void ACrittersSlowIsItsMilestones()
    {
        using var run = Rolling();
        var spawner = UnityEngine.Object.FindObjectOfType<EntitySpawner>();
        // A critter spawned in a milestone takes that milestone's normalSlow off the hero's speed and knocks him up at 10.
        foreach (var milestone in Blackboard.GameplayProgress.ActiveCastle.milestones)
        {
            spawner.Initialize(milestone);
            Control.Velocity = new Vector2(20, 0);
            var critter = SpawnEnemy(EntityType.GroundEnemy, "Normal");
            // A copy of it (as a pool makes) slows the same.
            var copy = UnityEngine.Object.Instantiate(critter);
            Hit(critter);
            Assert.Equal(new Vector2(20 - milestone.normalSlow, 10), Control.Velocity);
            Control.Velocity = new Vector2(20, 0);
            Hit(copy);
            Assert.Equal(new Vector2(20 - milestone.normalSlow, 10), Control.Velocity);
        }
    }

    [Fact]
    public void BoostersAddJumpsAfterTheLaunchAndReviveTheHeroOnce()
    {
        using var run = Rolling(launch: false, save: Save(extraJump: 1, revive: 1));
        run.Script("tap", "wait 3");
        // The extra jump (booster charge 2) is spent after the launch, with time stopped while its clip plays.
        Assert.Equal(5, Hero.jump.MaxCharge);
        Assert.Equal(5, Hero.jump.charge.Value);
        Assert.False(Blackboard.Inventory.HasBooster(BoosterType.ExtraJump));
        Assert.Equal(1, Time.timeScale);
        Assert.True(run.Logged("extraJump"));
        // Stopped on the ground, the hero waits 1.5 s and the revive throws him again.
        Hero.transform.position = new Vector3(10, 0.5f);
        Control.Velocity = Vector2.zero;
        run.Script("wait 2.5");
        Assert.False(Blackboard.Inventory.HasBooster(BoosterType.Revive));
        Assert.True(run.Logged("bomb"));
        Assert.Null(ResultMenu.Instance);
        Assert.True(Control.Velocity.x > 5);
        // The second stop ends the run.
        Control.Velocity = Vector2.zero;
        run.Script("wait 3");
        Assert.NotNull(ResultMenu.Instance);
    }

    [Fact]
    public void VehiclesSwitchOnlyToAHigherPriority()
    {
        using var run = Rolling();
        var controller = Hero.vehicleController;
        var hits = new List<VehicleType>();
        GameEvents.HitVehicleHandler record = hits.Add;
        GameEvents.onHitVehicleE += record;
        try
        {
            // A critter carrying spring boots (priority 1) takes the hero off the default vehicle (0).
            Hit(Rolled("GroundEnemy_SpringBoots", 1));
            Assert.Equal(VehicleType.SpringBoots, controller.activeVehicle.config.type);
            // The revive (priority 1) cannot displace it.
            Assert.False(controller.TrySwitchVehicle(new VehicleConfig(VehicleType.Revive)));
            Assert.Equal(VehicleType.SpringBoots, controller.activeVehicle.config.type);
            // Its jumps run out and it hands back to the default vehicle.
            run.Script("wait 6");
            Assert.Same(controller.defaultVehicle, controller.activeVehicle);
            // From the default vehicle the revive switches, and its "launch" event throws the hero.
            Assert.True(controller.TrySwitchVehicle(new VehicleConfig(VehicleType.Revive)));
            Assert.Equal(VehicleType.Revive, controller.activeVehicle.config.type);
            run.Script("wait 1");
            Assert.Same(controller.defaultVehicle, controller.activeVehicle);
            Assert.True(run.Logged("bomb"));
        }
        finally { GameEvents.onHitVehicleE -= record; }
        Assert.Equal(new[] { VehicleType.SpringBoots }, hits);
    }

    [Fact]
    public void AMilestoneRollsNormalsByWeightAndLockedSpecialsAsEmpty()
    {
        using var run = new HostRun(null, Save());
        run.Script("wait 1");
        var table = Resources.Load<SpawnTable>("ScriptableObjects/SpawnTables/Castle01_Milestone1");
        var randomizer = new SpawnTableRandomizer(table, false);
        var chunks = Enumerable.Range(0, 3).Select(_ => randomizer.Roll()).ToList();
        foreach (var chunk in chunks)
        {
            var ground = chunk.elements.Where(e => e.type == EntityType.GroundEnemy).ToList();
            var aerial = chunk.elements.Where(e => e.type == EntityType.AerialEnemy).ToList();
            // The special (locked: GroundEnemy_Runner, AerialEnemy_Bomb) comes out Empty, then the full count of normals.
            Assert.Equal(6, ground.Count);
            Assert.Equal("Empty", ground[0].ID);
            Assert.Equal(4, aerial.Count);
            Assert.Equal("Empty", aerial[0].ID);
            Assert.Equal(aerial.Count, aerial.Select(e => e.localPos).Distinct().Count());
            Assert.All(aerial, e => Assert.Contains(e.localPos, chunk.terrain.aerialPositions));
            Assert.All(chunk.elements.Where(e => e.type == EntityType.Building), e => Assert.Equal(chunk.terrain.buildingPos, e.localPos));
        }
        // Normals are drawn without replacement from Empty 2 : Normal 1, so 15 draws hold exactly 5 Normal.
        Assert.Equal(5, chunks.SelectMany(c => c.elements.Where(e => e.type == EntityType.GroundEnemy).Skip(1)).Count(e => e.ID == "Normal"));
        // Once a wall is hit in a run the carrier is unlocked, and a lootbox milestone puts it as the 18th entity.
        SceneManager.LoadNow("TestSpawning");
        run.Script("wait 0.1");
        GameEvents.OnPlayerEnterWall(true);
        var lootbox = new SpawnTableRandomizer(table, true);
        var elements = lootbox.Roll().elements.Concat(lootbox.Roll().elements).ToList();
        Assert.Equal("AerialEnemy_LootboxCarrier", elements[17].ID);
        Assert.Equal(1, elements.Count(e => e.ID == "AerialEnemy_LootboxCarrier"));
        // A fractional weight's rest is one more ticket: 0.5 and 1.5 give one A and two B a round, then all refill.
        var list = new SpawnConfigList(new List<IRollable> { new EntitySpawnConfig("A", 0.5f), new EntitySpawnConfig("B", 1.5f) });
        for (int round = 0; round < 10; round++)
            Assert.Equal(new[] { "A", "B", "B" }, Enumerable.Range(0, 3).Select(_ => list.Next).OrderBy(id => id));
        // Weights all zero: nothing to draw, so an empty id, as from an empty list.
        var zero = new SpawnConfigList(new List<IRollable> { new EntitySpawnConfig("A", 0), new EntitySpawnConfig("B", 0) });
        var draw = System.Threading.Tasks.Task.Run(() => zero.Next);
        Assert.True(draw.Wait(5000));
        Assert.Equal("", draw.Result);
    }

    [Fact]
    public void AChunksEntitiesStandOnItsTerrainThoughAWallFollowsAtOnce()
    {
        using var run = Rolling(launch: false);
        var spawner = UnityEngine.Object.FindObjectOfType<Spawner>();
        spawner.canSpawn = true;
        spawner.SpawnChunk();
        spawner.SpawnWall();
        var wallX = spawner.spawnedTerrains.Last().gameObject.transform.position.x;
        run.Script("wait 1");
        var placed = UnityEngine.Object.FindObjectsOfType<Building>().Select(b => b.transform.position.x)
            .Concat(UnityEngine.Object.FindObjectsOfType<Enemy>().Select(e => e.transform.position.x)).ToList();
        Assert.True(placed.Count > 1);
        Assert.All(placed, x => Assert.True(x < wallX, $"{x} beyond the wall at {wallX}"));
    }

    [Fact]
    public void TheEndBanksTheRunAndADefeatedBossMovesOnToTheNextCastle()
    {
        using (var run = Rolling(launch: false))
        {
        var tracker = UnityEngine.Object.FindObjectOfType<GameplayTracker>();
        var progress = Blackboard.GameplayProgress;
        progress.maxDistance.Value = 60;
        // A shorter run than the best: the best stays and there is no new record.
        tracker.distance.Value = 50;
        tracker.coins.Value = 7;
        // Catching the lootbox carrier puts its offer before the result.
        Hit(Rolled("AerialEnemy_LootboxCarrier"));
        Assert.True(tracker.isLootboxCarrierCaught);
        GameEvents.OnPlayerDead();
        run.Script("wait 0.5");
        Assert.NotNull(LootboxOfferMenu.Instance);
        Assert.Null(ResultMenu.Instance);
        run.Script("click closeButton");
        Assert.NotNull(ResultMenu.Instance);
        Assert.Null(ThankYouMenu.Instance);
        // The catch is a hit too: 7 + 1 coins banked.
        Assert.Equal(18, Blackboard.Inventory.coins.Value);
        Assert.Equal(60, progress.maxDistance.Value);
        Assert.False(tracker.isNewRecord);
        }

        using var boss = Rolling();
        // The boss takes one point a hit; the last point defeats it, the hero stops and the thank-you screen comes first.
        Assert.Equal(3, Blackboard.GameplayProgress.bossHealth.Value);
        Blackboard.GameplayProgress.bossHealth.Value = 1;
        UnityEngine.Object.FindObjectOfType<EntitySpawner>().SpawnBoss(Hero.transform.position - new Vector3(5, 0));
        boss.Script("wait 3");
        Assert.NotNull(ThankYouMenu.Instance);
        Assert.Null(ResultMenu.Instance);
        // The next castle, its progress afresh: the boss at -1 (not met); after the last castle the first comes again.
        Assert.Equal("Castle02", Blackboard.GameplayProgress.ActiveCastle.ID);
        Assert.Equal(-1, Blackboard.GameplayProgress.bossHealth.Value);
        Assert.Equal(0, Blackboard.GameplayProgress.maxDistance.Value);
        boss.Script("click continueButton");
        Assert.NotNull(ResultMenu.Instance);
        Blackboard.GameplayProgress.SetToNextCastle();
        Assert.Equal("Castle01", Blackboard.GameplayProgress.ActiveCastle.ID);
    }
}
