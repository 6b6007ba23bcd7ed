// The tutorial run's scene "Tutorial": the gameplay scene with the tutorial's objects added: GameplayTutorial, the
// launch tutorial on the launcher, two waiting critters with their tutorials, and GameplayTutorialManager listing them.
using Ixreria.BOD;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void RegisterTutorial()
    {
        SceneManager.Register("Tutorial", Tutorial);
    }

    static void Tutorial()
    {
        TestSpawning();
        new GameObject("GameplayTutorial").AddComponent<GameplayTutorial>();

        var launch = GameObject.Find("Player").transform.Find("Vehicles/Launcher").gameObject.AddComponent<LaunchTutorial>();
        launch.tutorialType = GameplayTutorialType.Launch;
        var manager = new GameObject("GameplayTutorialManager").AddComponent<GameplayTutorialManager>();
        manager.crittersTutorial = new BaseGameplayTutorial[]
        {
            launch,
            Critter("GroundEnemy/GroundEnemy_Normal", 30, GameplayTutorialType.JumpCharge),
            Critter("GroundEnemy/GroundEnemy_SpringBoots", 70, GameplayTutorialType.SpringBoots),
        };
    }

    /// <summary>A critter waiting at x, which runs when the hero comes near and then raises its tutorial.</summary>
    static SpecialCritterTutorial Critter(string prefab, float x, GameplayTutorialType type)
    {
        var critter = Object.Instantiate(Resources.Load<GameObject>(prefab), new Vector3(x, 0, 0), Quaternion.identity).AddComponent<SpecialCritterTutorial>();
        critter.tutorialType = type;
        critter.haveTutorial = true;
        critter.distanceToRun = 20;
        critter.distanceToTriggerTutorial = 8;
        return critter;
    }
}
