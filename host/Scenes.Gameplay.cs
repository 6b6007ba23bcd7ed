// The gameplay scene "TestSpawning": the scene file Resources/Scenes/TestSpawning (the hero with his vehicles, the installers and their parts, the background, the camera), and the menu layers.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void RegisterGameplay()
    {
        SceneManager.Register("TestSpawning", TestSpawning);
    }

    static void TestSpawning()
    {
        // The scene file holds the root objects as children of one object, so references between them resolve.
        var scene = Object.Instantiate(Resources.Load<GameObject>("Scenes/TestSpawning"));
        foreach (var root in scene.transform.Cast<Transform>().ToList()) root.SetParent(null, true);
        Object.DestroyImmediate(scene);
        Menus();
    }
}
