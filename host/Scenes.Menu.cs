// The main menu scene ("TestUI"), and the menu layers and event system that every scene with menus holds.
using Ixreria.BOD;
using Ixreria.MenuSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void RegisterMenu()
    {
        SceneManager.Register("TestUI", MainMenu);
    }

    /// <summary>MenuManager with a PARENTS/&lt;PlacementType&gt; child per layer, and the EventSystem.</summary>
    public static void Menus()
    {
        var manager = new GameObject("MenuManager").AddComponent<MenuManager>();
        var parents = new GameObject("PARENTS").transform;
        parents.SetParent(manager.transform);
        foreach (var placement in System.Enum.GetNames(typeof(PlacementType)))
            new GameObject(placement).transform.SetParent(parents);
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    static void MainMenu()
    {
        var installer = new GameObject("MainMenuInstaller");
        installer.AddComponent<MainMenuManager>();
        installer.AddComponent<MainMenuInstaller>();
        Object.Instantiate(Resources.Load<GameObject>("TopUIMenu")).name = "TopUIMenu";
        Menus();
    }
}
