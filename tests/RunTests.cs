using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class RunTests
{
    readonly ITestOutputHelper output;
    public RunTests(ITestOutputHelper output) { this.output = output; }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    [Fact]
    public void Probe()
    {
        using var run = new HostRun();
        try
        {
            run.Script("wait 1");
            SceneManager.LoadScene("TestSpawning");
            run.Script("wait 0.02");
            foreach (var c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) output.WriteLine("MB " + c.GetType().Name + " " + Path(c.transform));
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Ixreria.BOD.DefaultVehicleControl>()) output.WriteLine("DVC " + Path(c.transform) + " terrain=" + (c.terrainCollider != null) + " active=" + (c.isControlActive != null));
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Ixreria.BOD.MeteorSlam>()) output.WriteLine("MS " + Path(c.transform) + " control=" + (c.control != null));
            run.Script("wait 3", "tap", "wait 3", "tap", "wait 2", "tap", "wait 20", "screen", "scene");
        }
        finally { foreach (var l in run.Log) output.WriteLine(l); }
    }
}
