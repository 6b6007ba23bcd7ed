/*
 * Owns the running copy of the main game scene. It builds one at start, and on every OnEnd it
 * destroys the current copy and instantiates a fresh one from the prefab. Upgrade data is reset
 * only once, at start, so it carries over between restarts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// This manages the state of our game
/// </summary>
public class GameStatusManager : Singleton<GameStatusManager>
{
    public GameObject mainGameScenePrefab = default;
    private GameObject currentScene;
    public UpgradeData upgrade = default;
    
    private void Start()
    {
        GlobalEvent.OnEndE += Restart;
        this.Restart();

        upgrade.Reset();
    }

    private void OnDestroy()
    {
        GlobalEvent.OnEndE -= Restart;
    }

    /// <summary>
    /// replaces the current main game scene with a new one
    /// </summary>
    private void Restart()
    {
        if (currentScene != null)
        {
            Destroy(currentScene);
        }
        else
        {
            // On the first call no copy is tracked yet, so a copy already in the scene and tagged
            // MainScene is removed instead.
            GameObject scene = GameObject.FindGameObjectWithTag("MainScene");
            if (scene != null)
            {
                Destroy(scene);
            }
        }
        currentScene = Instantiate(mainGameScenePrefab);
        StartCoroutine(SpawnObstacles(currentScene));
    }

    /// <summary>
    /// One frame later, once the old run's ball is gone, each terrain chunk of the new run spawns its
    /// obstacles from the spawn table of its index, and the last one is the milestone with the big wall.
    /// </summary>
    private IEnumerator SpawnObstacles(GameObject scene)
    {
        yield return null;
        ObstacleManager[] chunks = scene.GetComponentsInChildren<ObstacleManager>();
        for (int i = 0; i < chunks.Length; i++)
        {
            chunks[i].SpawnObstacles(i, i == chunks.Length - 1);
        }
    }
}
