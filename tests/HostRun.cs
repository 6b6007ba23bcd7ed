using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
}
