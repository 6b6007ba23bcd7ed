/*
 * Places terrain, walls, castle ground, the boss and entities in a row along x, each new piece at
 * the previous piece's position plus its recorded length. Initialize loads the milestone's
 * SpawnTable from Resources, resets the enemy budget, builds a fresh randomizer and lays the basic
 * terrains. SpawnChunk then asks the randomizer for a terrain and its elements, and spawns the
 * entities over several frames. The spawnedTerrains list, oldest first, drives both the next spawn
 * position and recycling. An enemy budget, kept in step with enemy activation events, limits how
 * many enemies are placed.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using System.Linq;

namespace Ixreria.BOD
{
    [System.Serializable]
    public class SpawnedGroundConfig
    {
        public GameObject gameObject;
        /// <summary>
        /// Distance along x from this piece's position to where the next piece starts.
        /// </summary>
        public float length;

        public SpawnedGroundConfig(GameObject gameObject, float length)
        {
            this.gameObject = gameObject;
            this.length = length;
        }
    }

    public class Spawner : MonoBehaviour
    {
        #region Variables

        [Title("Components")]
        public EntitySpawner entitySpawner;
        
        public Background background;

        [Title("Variables")]
        public bool canSpawn = true;
        [Title("Parameters")]
        public int maxEnemies;
        public float spawnEntitiesDelay;

        [Title("Injectables")]
        [ReadOnly] public MilestoneConfig milestone;
        [ReadOnly] public SpawnTable spawnTable;

        /// <summary>
        /// Remaining enemy budget: starts at maxEnemies and moves with enemy activation events.
        /// </summary>
        [Sirenix.OdinInspector.ReadOnly][ShowInInspector] private int enemyStock;

        [Sirenix.OdinInspector.ReadOnly][ShowInInspector] private SpawnTableRandomizer randomizer;
        
        [Sirenix.OdinInspector.ReadOnly] public List<SpawnedGroundConfig> spawnedTerrains = new List<SpawnedGroundConfig>();
        
        [Sirenix.OdinInspector.ReadOnly][ShowInInspector] private List<GameObject> spawnedEnemies;

        private RandomizedSpawnConfig randomizedSpawnConfig;

        public int NumOfTerrains => milestone.terrainLength;

        #endregion

        Vector3 _spawnPos = Vector3.zero;
        
        #region main

        void OnEnable()
        {
            Enemy.onGameObjectActiveChangedE += OnEnemyActiveChanged;
        }

        void OnDisable()
        {
            Enemy.onGameObjectActiveChangedE -= OnEnemyActiveChanged;
        }

        public void Initialize(int basicTerrainAmt, MilestoneConfig milestone, bool mustSpawnLootbox)
        {
            this.milestone = milestone;
            this.enemyStock = maxEnemies;
            
            // The asset must exist under ScriptableObjects/SpawnTables with the milestone's
            // spawnTable name; the randomizer is built from whatever Load returns.
            InitSpawnTable(Resources.Load<SpawnTable>($"ScriptableObjects/SpawnTables/{milestone.spawnTable}"), mustSpawnLootbox);
            
            // Basic terrains continue from the last existing terrain, since the list is not
            // cleared here, so after a wall they follow it directly.
            SpawnBasicTerrains(basicTerrainAmt);
            entitySpawner.Initialize(this.milestone);
        }


        private void InitSpawnTable(SpawnTable newTable, bool mustSpawnLootbox)
        {
            spawnTable = newTable;
            randomizer = new SpawnTableRandomizer(newTable, mustSpawnLootbox);
        }
        
        #endregion
        
        #region Terrain

        private void SpawnBasicTerrains(int initialTerrainAmt)
        {
            for(int i = 0; i < initialTerrainAmt; ++i)
                SpawnBasicTerrain();
        }
        
        public void SpawnBasicTerrain()
        {
            var gameObject = entitySpawner.SpawnBasicTerrain(NextTerrainSpawnPos);
            spawnedTerrains.Add(new SpawnedGroundConfig(gameObject, GlobalConstants.Gameplay.TerrainLength));
        }

        public void SpawnCastleTerrain()
        {
            var gameObject = entitySpawner.SpawnCastleTerrain(NextTerrainSpawnPos);
            spawnedTerrains.Add(new SpawnedGroundConfig(gameObject, GlobalConstants.Gameplay.TerrainLength));
        }

        public void ChangeToCastleBackground()
        {
            background.ChangeToCastleBackground();
        }

        public void SpawnBoss()
        {
            var gameObject = entitySpawner.SpawnBoss(NextTerrainSpawnPos);
            spawnedTerrains.Add(new SpawnedGroundConfig(gameObject, GlobalConstants.Gameplay.TerrainLength));
        }

        void SpawnTerrain(GameObject prefab)
        {
            GameObject terrain = entitySpawner.SpawnTerrain(prefab, NextTerrainSpawnPos);
            spawnedTerrains.Add(new SpawnedGroundConfig(terrain, GlobalConstants.Gameplay.TerrainLength));
        }

        /// <summary>
        /// Recycle gameObject by limit the index to max amount & recycle it
        /// </summary>
        /// <param name="maxSpawn"></param>
        public void RecycleTerrains(int maxSpawn)
        {
            // Removes from the front, oldest first; with 8 terrains and maxSpawn 6, the two oldest
            // are recycled.
            while(spawnedTerrains.Count > maxSpawn)
            {
                SpawnedGroundConfig config = spawnedTerrains[0];
                spawnedTerrains.Remove(config);
                entitySpawner.Recycle(config.gameObject);
            }
        }

        #endregion

        #region Spawn Entity

        public void SpawnChunk()
        {
            randomizedSpawnConfig = randomizer.Roll();

            var terrain = randomizedSpawnConfig.terrain;
            SpawnTerrain(terrain.gameObject);
            // Entities are spawned over several frames by a coroutine; they are placed relative to
            // this chunk's terrain, whatever is spawned after it meanwhile.
            StartCoroutine(SpawnEntities(randomizedSpawnConfig.elements, LastSpawnedTerrain.gameObject.transform));
        }

        public void SpawnWall()
        {
            GameObject wall = entitySpawner.SpawnWall(NextTerrainSpawnPos);
            // A wall uses WallLength, so the next piece starts that far past the wall's position.
            spawnedTerrains.Add(new SpawnedGroundConfig(wall, GlobalConstants.Gameplay.WallLength));
        }

        void OnEnemyActiveChanged(bool isActive)
        {
            int amt = 1;
            // An enemy becoming active uses one unit of budget and one becoming inactive returns
            // one. With maxEnemies 5, five active enemies bring it to 0, and further enemies are
            // skipped.
            if(isActive) amt = -1;
            
            // Clamping keeps the budget within 0 to maxEnemies even if the events arrive
            // unbalanced.
            enemyStock = Mathf.Clamp(enemyStock + amt, 0, maxEnemies);
        }

        IEnumerator SpawnEntities(List<SpawnElement> elements, Transform chunk)
        {
            // With canSpawn false, the chunk's terrain is still placed but none of its entities.
            if(canSpawn)
            {
                for(int i = 0; i < elements.Count; i++)
                {
                    SpawnElement spawnElement = elements[i];
                    bool spawnable = true;
                    bool isEmpty = spawnElement.ID == "Empty";

                    if(spawnElement.type == EntityType.AerialEnemy || spawnElement.type == EntityType.GroundEnemy)
                    {
                        // Buildings ignore the enemy budget; enemies are skipped while it is zero.
                        spawnable = enemyStock > 0;
                    }

                    if(spawnable && !isEmpty)
                    {
                        // TransformPoint applies the chunk's position, rotation and scale to the
                        // element's local position.
                        _spawnPos = chunk.TransformPoint(spawnElement.localPos);
                        entitySpawner.SpawnEntity(elements[i], _spawnPos);
                        
                        // Only entities that were actually spawned wait the configured delay.
                        yield return new WaitForSeconds(spawnEntitiesDelay);
                    }
                    
                    // Every element, spawned or skipped, also waits this short extra delay before
                    // the next one.
                    yield return new WaitForSeconds(0.005f);
                }
            }
        }

        #endregion

        #region Util

        SpawnedGroundConfig LastSpawnedTerrain {
            get
            { 
                if(spawnedTerrains.Count == 0) return null;
                return spawnedTerrains.Last();
            }
        }

        Vector3 NextTerrainSpawnPos {
            get
            { 
                // The first piece, with nothing before it, goes to the world origin.
                if(LastSpawnedTerrain == null) return Vector3.zero;

                var result = LastSpawnedTerrain.gameObject.transform.position;
                result.x += LastSpawnedTerrain.length;
                return result;
            }
        }
        
        #endregion
    }
}
