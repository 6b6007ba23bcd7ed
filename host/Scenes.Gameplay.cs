// The gameplay scene "TestSpawning": the scene file Resources/Scenes/TestSpawning (the hero with his vehicles, the installers and their parts, the background, the camera), the menus' manager and the event system.
using System.Linq;
using Ixreria.MenuSystem;
using UnityEngine;
using UnityEngine.EventSystems;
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

        var menus = new GameObject("MenuManager");
        menus.AddComponent<MenuManager>();
        var parents = new GameObject("PARENTS").transform;
        parents.SetParent(menus.transform);
        foreach (var placement in System.Enum.GetNames(typeof(PlacementType))) new GameObject(placement).transform.SetParent(parents);
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }
}
