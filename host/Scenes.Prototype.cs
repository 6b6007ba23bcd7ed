// The ball-launch prototype's scene: its databases, the game status that builds each run, the upgrade shop.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterPrototype()
    {
        SceneManager.Register("Prototype", () =>
        {
            Object.Instantiate(Resources.Load<GameObject>("Prototype/Databases")).name = "Databases";
            var game = new GameObject("Game");
            game.AddComponent<CurrencyManager>();
            game.AddComponent<GameStatusManager>().mainGameScenePrefab = Resources.Load<GameObject>("Prototype/MainGameScene");
            game.AddComponent<TestBGM>().bgmName = "bgm_game";
            Object.Instantiate(Resources.Load<GameObject>("Prototype/Shop")).name = "Shop";
            var inspector = new GameObject("BallStates");
            inspector.AddComponent<Text>();
            inspector.AddComponent<BallStatesInspector>();
        });
    }
}

/// <summary>Shows the BallStates asset's values in a text, as Unity's inspector shows them to the person.</summary>
public class BallStatesInspector : MonoBehaviour
{
    public BallStates ballStates;
    public Text text;

    void Update() { text.text = $"power {ballStates.power}, maximumSpeed {ballStates.maximumSpeed}"; }
}
