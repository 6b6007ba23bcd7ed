/*
 * Starts the game host on a temporary data folder, changes state through the Blackboard, quits,
 * and then reads or edits the JSON save before starting the host again on the same folder. Each
 * save key holds its state as a JSON string, so reading a state means parsing twice, as Saved and
 * the session edit do. Later runs reuse the first run's Data folder, so the order of the runs
 * matters: each start reads what the previous "quit" wrote.
 */
using System;
using System.IO;
using System.Linq;
using Ixreria.BOD;
using Newtonsoft.Json.Linq;
using Xunit;
using static HostRun;

public class BootTests
{
    static string SaveFile(HostRun run) { return Path.Combine(run.Data, "SaveFile.es3"); }

    static JObject Save(HostRun run) { return JObject.Parse(File.ReadAllText(SaveFile(run))); }

    /// <summary>
    /// Read, change, write back: call it only after a run's "quit", so the edit lands on the file
    /// the game last wrote and is what the next HostRun loads.
    /// </summary>
    static void EditSave(HostRun run, Action<JObject> edit)
    {
        var save = Save(run);
        edit(save);
        File.WriteAllText(SaveFile(run), save.ToString());
    }

    [Fact]
    public void FirstStartSavesDefaultsAndTheNextReadsThemBack()
    {
        using var first = new HostRun().Script("wait 2");
        // With no save yet the SFX category starts at full volume, which the log line shows.
        Assert.True(first.Logged("AudioController: category sfx_game volume 1"));
        Blackboard.Inventory.Add(Currency.Coins, 120);
        Blackboard.Instance.underpants[1].modifiers[0].IncrementLevel();
        Blackboard.Instance.settings.ToggleSFX();
        Blackboard.Tutorial.Complete("DummyTutorial");
        // "quit" is what writes the save; the key checks below read the file only after it.
        first.Script("quit");
        var keys = Save(first).Properties().Select(p => p.Name).ToList();
        foreach (var key in new[] { "InventoryState", "UnderpantsState/Underpants_Classic", "UnderpantsState/Underpants_Hearts", "LootboxGiverState", "SettingsState", "PlayerProgressState", "TutorialProgressState" })
            Assert.Contains(key, keys);
        // The first start counts as session 1.
        Assert.Equal(1, (int)Saved(first.Data, "PlayerProgressState")["sessionCount"]["value"]);

        // Within 30 minutes of the last focus loss: the same session, the values read back.
        using var second = new HostRun(data: first.Data).Script("wait 2");
        // The SFX toggle made in the first run comes back muted, which the audio log shows as
        // 0.0001 rather than 0.
        Assert.True(second.Logged("AudioController: category sfx_game volume 0.0001"));
        Assert.Equal(120f, Blackboard.Inventory.coins.Value);
        Assert.Equal(1, Blackboard.Instance.underpants[1].state.modifierLevels[0].Value);
        Assert.Equal(new[] { "DummyTutorial" }, Blackboard.Tutorial.state.completedTutorials);
        Assert.Equal(1, Blackboard.Player.sessionCount.Value);
        second.Script("quit");

        // An hour after the last focus loss a new session counts, and is saved on leaving.
        EditSave(second, save =>
        {
            // The state is a string inside the save object, so it is parsed, edited and stored
            // back as a string, not as a nested object.
            var player = JObject.Parse((string)save["PlayerProgressState"]);
            // Ticks of a moment one hour back, past the 30-minute window, so the next start counts
            // a new session.
            player["lastLoginDate"]["value"] = DateTime.UtcNow.AddHours(-1).Ticks;
            save["PlayerProgressState"] = player.ToString();
        });
        using var third = new HostRun(data: first.Data).Script("wait 2", "quit");
        // Read from the file the third run wrote on quitting, so this checks that the new count
        // was saved, not just held in memory.
        Assert.Equal(2, (int)Saved(third.Data, "PlayerProgressState")["sessionCount"]["value"]);
    }

    [Fact]
    public void AStateWhoseKeyIsGoneComesBackAtItsDefaults()
    {
        using var first = new HostRun().Script("wait 2");
        Blackboard.Inventory.Add(Currency.Coins, 50);
        Blackboard.Instance.settings.ToggleBGM();
        Blackboard.Instance.underpants[0].modifiers[2].IncrementLevel();
        first.Script("quit");
        // Only these two keys go, so the inventory stays and proves the other states still load.
        EditSave(first, save => { save.Remove("SettingsState"); save.Remove("UnderpantsState/Underpants_Classic"); });

        using var second = new HostRun(data: first.Data).Script("wait 2");
        // BGM was toggled in the first run; with SettingsState gone it is back at its default, on.
        Assert.True(Blackboard.Instance.settings.bgm.Value);
        Assert.Equal(0, Blackboard.Instance.underpants[0].state.modifierLevels[2].Value);
        // The first pair is unlocked even at its defaults.
        Assert.True(Blackboard.Instance.underpants[0].isUnlocked.Value);
        Assert.False(Blackboard.Instance.underpants[1].isUnlocked.Value);
        Assert.Equal(50f, Blackboard.Inventory.coins.Value);
    }

    [Fact]
    public void TablesBuildTheUnderpantsAndCastles()
    {
        using var run = new HostRun().Script("wait 1");
        var pairs = Configurations.GetArray<UnderpantsConfig>();
        Assert.Equal(new[] { "Underpants_Classic", "Underpants_Hearts" }, pairs.Select(p => p.ID));
        foreach (var pair in pairs)
        {
            Assert.All(pair.modifiers, m => Assert.Equal(pair.ID, m.underpantsID));
            Assert.Equal(new[] { UnderpantsAttribute.throwPwr, UnderpantsAttribute.maxSpd, UnderpantsAttribute.slowResist, UnderpantsAttribute.wallRes }, pair.modifiers.Select(m => m.underpantsAttr));
        }

        // A stat is the base value plus the modifier's value at its level.
        var hearts = Blackboard.Instance.underpants[1];
        // Level 0 of the first modifier gives 18; two increments raise it to 21 and put the next
        // upgrade at 320.
        Assert.Equal(18f, hearts.throwPower);
        hearts.modifiers[0].IncrementLevel();
        hearts.modifiers[0].IncrementLevel();
        Assert.Equal(21f, hearts.throwPower);
        Assert.Equal(320f, hearts.modifiers[0].UpgradePrice);

        var castle = Configurations.Get<CastleConfig>("Castle01");
        Assert.Equal(new[] { "Castle01_Milestone1", "Castle01_Milestone2", "Castle01_Milestone3" }, castle.milestones.Select(m => m.ID));
        Assert.Equal(3f, castle.BossHp);
        Assert.Same(castle, Blackboard.GameplayProgress.ActiveCastle);
        // -1 is the boss health before the boss has been met.
        Assert.Equal(-1f, Blackboard.GameplayProgress.bossHealth.Value);
        Assert.NotNull(Configurations.Get<LootboxRollItemConfig>("Coins_Big"));
        // The tutorial table too, by type and by ID.
        Assert.Equal(new[] { "AirdropTutorial", "DummyTutorial", "WardrobeTutorial" }, Configurations.Get<TutorialConfig>().Keys);
        Assert.Equal("DummyTutorial", Configurations.Get<TutorialConfig>("DummyTutorial").ID);
        // The tables were built without any lookup logging an undefined ID.
        Assert.False(run.Logged("is not defined"));
    }
}
