/*
 * Scene singleton holding the spawn tables that ObstacleManager selects by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnTablesManager : Singleton<SpawnTablesManager>
{
    public List<SpawnTables> spawnTables;
    public bool usingTestTerrain;
    public bool testTerrainSpawnObstacles;
}
