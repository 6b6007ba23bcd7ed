/*
 * Per-chunk spawn settings: a count and a weighted type list for each spawn category, plus the
 * stats ObstacleManager applies to a spawned big wall.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class SpawnTables
{
    [Title("SpawnTable Properties")]
    public int setOfTerrains;
    public int crittersPerChunk, aerialObjectPerChunk;

    public int buildingPerChunk;

    public List<ObstacleSpawn> obstacleSpawnsType;

    public List<ObstacleSpawn> critterSpawnsType;

    public List<ObstacleSpawn> aerialObjectSpawnsType;

    public List<TerrainSpawn> terrainSpawnsType;

    [Title("Milestone Properties")]
    public float hp = 0;
    public float knockbackPower = 1;
    public float point = 1f;
    public float coinDrop;
}
