using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixreria.MenuSystem;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host's scenes and script commands as a person would, and keeps what the game logged.</summary>
public sealed class HostRun : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string Data = Path.Combine(Path.GetTempPath(), "bod-test-" + Guid.NewGuid().ToString("N"));

    public HostRun(string scene = null, string data = null)
    {
        if (data != null) Data = data;
        // One test process plays many games: the game's static events start empty for each, as in a new process.
        foreach (var f in typeof(Ixreria.BOD.GameEvents).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                     .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                     .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly))
            f.SetValue(null, null);
        Debug.Logged += Log.Add;
        Program.Start(scene, Data, 0);
    }

    public HostRun Script(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
        return this;
    }

    public bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }

    public void Dispose() { Debug.Logged -= Log.Add; }

    /// <summary>The ids of the open menus, bottom first.</summary>
    public static string[] Menus() => MenuManager.Instance.stack.Select(m => m.ID).ToArray();

    /// <summary>The text of the label at the path: TextMesh Pro or Unity UI.</summary>
    public static string Text(string path) { var o = Program.Find(path); return o.GetComponent<TMPro.TMP_Text>()?.text ?? o.GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>A state of the save in the data folder, parsed.</summary>
    public static JObject Saved(string data, string key) => JObject.Parse((string)JObject.Parse(File.ReadAllText(Path.Combine(data, "SaveFile.es3")))[key]);

    /// <summary>A new, empty data folder.</summary>
    public static string Folder() { var dir = Path.Combine(Path.GetTempPath(), "bod-test-" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(dir); return dir; }

    /// <summary>A new data folder whose save holds the main menu unlocked and these states (key, JSON; a null one is left out, a given GameUnlockablesState replaces the unlock).</summary>
    public static string SaveFolder(params (string key, string json)[] states)
    {
        var dir = Folder();
        var save = new JObject { ["GameUnlockablesState"] = Unlocks() };
        foreach (var (key, json) in states) if (json != null) save[key] = json;
        File.WriteAllText(Path.Combine(dir, "SaveFile.es3"), save.ToString());
        return dir;
    }

    /// <summary>The data folder, with these player prefs (JSON) if any.</summary>
    public static string Prefs(string dir, string json)
    {
        if (json != null) File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), json);
        return dir;
    }

    /// <summary>A GameUnlockablesState: gameplay, the main menu and these.</summary>
    public static string Unlocks(params string[] more) => new JObject { ["unlockedItems"] = new JArray(new[] { "GameFeature_Gameplay", "GameFeature_MainMenu" }.Concat(more)) }.ToString();

    /// <summary>An InventoryState: coins, gems and the boosters (ExtraJump, PerfectLaunch, Revive).</summary>
    public static string Inventory(float coins, float gems, params int[] boosters) =>
        new JObject { ["coins"] = new JObject { ["value"] = coins }, ["gems"] = new JObject { ["value"] = gems }, ["boosters"] = new JArray(boosters.Select(b => new JObject { ["value"] = b })) }.ToString();
}
