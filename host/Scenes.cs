// The scenes of the host: each builder creates only the root objects with their components and the few values a job needs.
using Ixreria.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    /// <summary>The game's first scene.</summary>
    public const string First = "Splash";

    public static void Register()
    {
        // The first scene registered is build index 0.
        RegisterSplash();
        RegisterMenu();
        RegisterGameplay();
        RegisterTutorial();
        // The FSM example, which no scene of the game loads.
        SceneManager.Register("SampleFSM", () => new GameObject("SampleFSM").AddComponent<SampleFSM>());
        RegisterDemos();
        RegisterPrototype();
        RegisterUpgrades();
    }
}
