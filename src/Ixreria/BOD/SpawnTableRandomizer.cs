/*
 * Builds the contents of each chunk from a SpawnTable. Roll picks a terrain and reshuffles that
 * terrain's aerial positions. It then rolls ground enemies, aerial enemies and one building,
 * giving each rolled ID a position local to the terrain. A counter of rolled entities runs across
 * every Roll of one randomizer. The element at LootboxSpawnIndex is swapped for the lootbox
 * carrier when the randomizer was created with mustSpawnLootbox and the carrier is unlocked.
 * TerrainSpawnRandomizer chooses the terrain and caches the lookup from ID to config.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    /// <summary>
    /// Rule: Entity must be spawned between terrain' Spawn position
    /// </summary>
    public class SpawnTableRandomizer
    {
        [Title("Injectable Components")]
        public SpawnTable table;
        
        [ShowInInspector]
        RandomizedSpawnConfig chunkConfig;

        TerrainSpawnRandomizer terrainSpawner;
        Dictionary<EntityType, EntityRoller> entityRollers;

        TerrainConfig terrainConfig;

        List<Vector3> shuffledAerialPos;

        int aerialUsedIdx;

        bool mustSpawnLootbox;
        
        SpawnElement AerialLootbox => 
            new SpawnElement(EntityType.AerialEnemy, 
                "AerialEnemy_LootboxCarrier", 
                terrainConfig.LootboxPosition);

        /// <summary>
        /// Because the counter only grows, this can match at most once per randomizer; Spawner
        /// builds a new randomizer for each milestone.
        /// </summary>
        bool ShouldSpawnLootbox => 
            mustSpawnLootbox && 
            entitySpawnedAmt == GlobalConstants.Gameplay.LootboxSpawnIndex &&
            Blackboard.Unlockables.HasEnemy("AerialEnemy_LootboxCarrier");

        public SpawnTableRandomizer(SpawnTable table, bool mustSpawnLootbox)
        {
            this.table = table;
            this.mustSpawnLootbox = mustSpawnLootbox;
            
            InitRollers();
        }

        void InitRollers()
        {
            terrainSpawner = new TerrainSpawnRandomizer(table.terrains);
            entityRollers = new Dictionary<EntityType, EntityRoller>() {
                {EntityType.GroundEnemy, new EntityRoller(table.groundEnemies)},
                {EntityType.AerialEnemy, new EntityRoller(table.aerialEnemies)},
                {EntityType.Building,    new EntityRoller(table.buildings)}
            };
            
            entitySpawnedAmt = 0;
        }
        
        public RandomizedSpawnConfig Roll()
        {
            List<SpawnElement> elements = new List<SpawnElement>();

            terrainConfig = terrainSpawner.Spawn();
            
            Initialize();

            elements.AddRange(RollEntity(EntityType.GroundEnemy, GlobalConstants.Gameplay.GroundEnemySpawnRollAmt));
            elements.AddRange(RollEntity(EntityType.AerialEnemy, GlobalConstants.Gameplay.AerialEnemySpawnRollAmt));
            elements.AddRange(RollEntity(EntityType.Building, 1));
        
            chunkConfig = new RandomizedSpawnConfig(terrainConfig, elements);
            return chunkConfig;
        }

        void Initialize()
        {
            // Each chunk draws aerial positions from a fresh shuffled copy, so within a chunk no
            // aerial position is reused.
            shuffledAerialPos = CollectionsUtility.CopyAndShuffle(terrainConfig.aerialPositions);
            aerialUsedIdx = 0;
        }

        /// <summary>
        /// Counted across all chunks rolled since construction, not per chunk.
        /// </summary>
        int entitySpawnedAmt;

        List<SpawnElement> RollEntity(EntityType type, int amount)
        {
            List<SpawnElement> result = new List<SpawnElement>();
            
            EntityRoller entityRoller = entityRollers[type];
            var ids = entityRoller.Spawn(amount);

            for(int i = 0; i < ids.Count; ++i)
            {
                // Whatever type sits at the lootbox index is replaced, and the replaced element
                // takes no position, so an aerial slot stays unused.
                if(ShouldSpawnLootbox)
                    result.Add(AerialLootbox);
                else
                    result.Add(new SpawnElement(type, ids[i], GetPosition(type)));
                
                entitySpawnedAmt++;
            }
            
            return result;
        }

        Vector3 GetPosition(EntityType type)
        {
            switch(type)
            {
                // Ground enemies get a random x along the terrain length at a fixed height, with z
                // at zero.
                case EntityType.GroundEnemy: return new Vector3(Random.Range(0f, GlobalConstants.Gameplay.TerrainLength), GlobalConstants.Gameplay.GroundEnemySpawnHeight);
                // Positions are handed out in shuffled order, one per aerial element including
                // Empty ones, so the terrain needs at least as many aerial positions as aerial
                // elements rolled.
                case EntityType.AerialEnemy: return shuffledAerialPos[aerialUsedIdx++];
                case EntityType.Building: return terrainConfig.buildingPos;
                default: return Vector3.zero;
            }
        }
        
    }

    public class TerrainSpawnRandomizer
    {
        public List<TerrainSpawnConfig> terrains;

        Dictionary<string, TerrainConfig> terrainConfigs;
        SpawnConfigList configList;
        
        public TerrainSpawnRandomizer(List<TerrainSpawnConfig> terrains)
        {
            this.terrains = terrains;
        }
        
        public TerrainConfig Spawn()
        {
            Initialize();
            // The ID drawn from the list must be one of the terrain IDs, or the lookup throws.
            return terrainConfigs[configList.Next];
        }

        void Initialize()
        {
            if(terrainConfigs == null)
            {
                terrainConfigs = new Dictionary<string, TerrainConfig>();
                // Dictionary.Add throws if two terrain configs share an ID.
                for (int i = 0; i < terrains.Count; ++i)
                    terrainConfigs.Add(terrains[i].ID, terrains[i].config);
            }
            
            if(configList == null) 
                configList = new SpawnConfigList(Converter.Convert(terrains));
        }

    }
}
