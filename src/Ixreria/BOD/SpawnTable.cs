/*
 * Asset that groups the terrain choices with the building, ground enemy and aerial enemy spawn
 * tables; Spawner loads it by name from Resources for each milestone.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "BoD/Spawn Table")]
    public class SpawnTable : ScriptableObject
    {
        [TabGroup("Terrain")]
        public List<TerrainSpawnConfig> terrains;

        [TabGroup("Buildings")]
        public BuildingSpawnTable        buildings;
        
        [TabGroup("Grounds")]
        public GroundEnemySpawnTable     groundEnemies;
        
        [TabGroup("Aerials")]
        public AerialEnemySpawnTable     aerialEnemies;
    }
}
