/*
 * Serializable pair of an obstacle type and its spawn rate.
 */
using Sirenix.OdinInspector;
using System;

[Serializable]
public class ObstacleSpawn
{
    public ObstacleTypes type;
    public float spawnRate;
}
