// The old upgrade screen's scene: the app core (the tables it reads, the coins it spends), the installer with the tabs, the table and the description, and the debug object that logs two attributes.
using Ixreria.BOD;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void RegisterUpgrades()
    {
        SceneManager.Register("Upgrades", () =>
        {
            // The app core: the tables and the wallet are loaded before the installer starts.
            AppCore();
            Object.Instantiate(Resources.Load<GameObject>("Upgrades/Upgrades")).name = "Upgrades";
            var tester = new GameObject("TestClassWithAttributes").AddComponent<TestClassWithAttributes>();
            tester.attribute1 = new Attribute("maxSpd");
            tester.attribute2 = new Attribute("slowRes");
        });
    }
}
