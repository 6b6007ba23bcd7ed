/*
 * Serializable pair of a terrain type and its spawn rate.
 */
using Sirenix.OdinInspector;
using System;

[Serializable]
public class TerrainSpawn
{
    public TerrainType type;
    public float spawnRate;
}
