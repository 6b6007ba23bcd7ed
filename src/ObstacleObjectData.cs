/*
 * Singleton holding the DestroyableEnvironment prefab arrays for obstacles, critters and aerial
 * objects.
 */
using UnityEngine;

public class ObstacleObjectData : Singleton<ObstacleObjectData>
{
    public DestroyableEnvironment[] obstaclePrefabs;
    public DestroyableEnvironment[] crittersPrefabs;
    public DestroyableEnvironment[] aerialPrefabs;
}
