/*
 * Creates game entities from prefabs through the object pool, hands each one the current player
 * and milestone, and files it under a per-type group object in the hierarchy. EntitySpawner
 * resolves a prefab, either from a spawn element's ID through Resources or from its own prefab
 * fields. It instantiates the prefab, injects dependencies, and then asks EntityParents to parent
 * the instance under a child named after the entity type. GroundLengthData turns a list of
 * milestones into per-milestone terrain lengths and the running positions where each milestone
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD
{
    public class EntityParents : MonoBehaviourSingleton<EntityParents>
    {
        /// <summary>
        /// Maps a group name to the child transform that holds entities of that group; _Parent
        /// fills it lazily, and the inspector shows it read-only.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspectorAttribute]
        [Sirenix.OdinInspector.ReadOnlyAttribute]
        Dictionary<string, Transform> parentsDict = new Dictionary<string, Transform>();

        public static void Parent(Transform entity, string parentName)
        {
            Instance._Parent(entity, parentName);
        }

        /// <summary>
        /// Looks the group up by name and creates it on first use, so every entity with the same
        /// parent name ends up under one shared child object.
        /// </summary>
        void _Parent(Transform entity, string parentName)
        {
            Transform parent = this.transform;
            
            if(parentsDict.ContainsKey(parentName))
            {
                parent = parentsDict[parentName];
            }
            else 
            {
                // A new group becomes a child of this singleton's object, so all groups sit one
                // level below it.
                Transform newParent = new GameObject(parentName).transform;
                newParent.SetParent(this.transform);

                parentsDict.Add(parentName, newParent);
                parent = newParent;
            }
            
            entity.SetParent(parent);
        }

    }
    public class EntitySpawner : MonoBehaviourSingleton<EntitySpawner>
    {
        public GameObject basicTerrainPrefab;
        public GameObject wallPrefab;
        public GameObject castleTerrainPrefab;
        public GameObject bossPrefab;

        Player player;
        MilestoneConfig milestone;


        /// <summary>
        /// Player and milestone are only stored here and are handed to each entity at spawn time,
        /// so an entity receives whichever milestone the latest Initialize set before it spawned.
        /// </summary>
        public void Construct(Player player)
        {
            this.player = player;
        }

        public void Initialize(MilestoneConfig milestone)
        {
            this.milestone = milestone;
        }
        

        public void SpawnEntity(SpawnElement spawnEle, Vector3 pos)
        {
            GameObject prefab = GetPrefab(spawnEle);
            // An ID of Empty, or a path with no matching resource, gives null, and the element is
            // skipped without spawning anything.
            if(prefab == null)
            {
                return;
            }

            Spawn(spawnEle.type, prefab, pos);
        }

        public GameObject SpawnBasicTerrain( Vector3 position)
        {
            return Spawn(EntityType.Terrain, basicTerrainPrefab, position);
        }

        public GameObject SpawnCastleTerrain( Vector3 position)
        {
            return Spawn(EntityType.Terrain, castleTerrainPrefab, position);
        }

        public GameObject SpawnBoss(Vector3 position)
        {
            return SpawnAndInjectBoss(bossPrefab, position);
        }

        public GameObject SpawnTerrain(GameObject prefab, Vector3 position)
        {
            return Spawn(EntityType.Terrain, prefab, position);
        }

        public GameObject SpawnWall(Vector3 position)
        {
            return Spawn(EntityType.Wall, wallPrefab, position);
        }

        /// <summary>
        /// Maps a spawn element to a Resources path under a folder named after its type: with type
        /// Building, ID Normal loads Building/Building_Normal and ID Tower loads Building/Tower.
        /// </summary>
        GameObject GetPrefab(SpawnElement spawnEle)
        {
            GameObject prefab = null;

            switch(spawnEle.ID)
            {
                case "Empty":
                    prefab = null;
                    break;
                case "Normal":
                    prefab = Resources.Load<GameObject>($"{spawnEle.type}/{spawnEle.type}_Normal");
                    break;
                default:
                    prefab = Resources.Load<GameObject>($"{spawnEle.type}/{spawnEle.ID}");
                    break;
            }

            return prefab;
        }

        private GameObject Spawn(EntityType type, GameObject prefab, Vector3 position)
        {
            GameObject obj = InstantiateWithPool(type, prefab, position);
            // Groups the instance under a child named after the type, such as Terrain or Wall.
            EntityParents.Parent(obj.transform, type.ToString());
            return obj;
        }

        /// <summary>
        /// Bosses are not grouped under a type child and receive only the player, not the
        /// milestone.
        /// </summary>
        private GameObject SpawnAndInjectBoss(GameObject prefab, Vector3 position)
        {
            GameObject obj = ObjectPoolController.Instantiate(prefab, position, Quaternion.identity);
            InjectBoss(obj);
            return obj;
        }

        GameObject InstantiateWithPool(EntityType type, GameObject prefab, Vector3 pos)
        {
            GameObject obj = ObjectPoolController.Instantiate(prefab, pos, Quaternion.identity);
            InjectComponents(obj, type);
            return obj;
        }

        /// <summary>
        /// Every pooled non-boss prefab is expected to carry an IEntity component; Construct runs
        /// before Initialize.
        /// </summary>
        void InjectComponents(GameObject obj, EntityType type)
        {
            var entity = obj.GetComponent<IEntity>();
            entity.Construct(player);
            entity.Initialize(milestone);
        }

        void InjectBoss(GameObject obj)
        {
            var boss = obj.GetComponent<Boss>();
            boss.Construct(player);
        }

        /// <summary>
        /// Returns the object through the same pool controller that created it in Spawn.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            ObjectPoolController.Destroy(obj);
        }

    }

    [System.Serializable]
    public class GroundLengthData
    {
        public float[] terrainLengths;
        public float[] wallPositions;
        public float totalLength;

        public GroundLengthData(MilestoneConfig[] milestones)
        {
            terrainLengths = new float[milestones.Length];
            wallPositions = new float[milestones.Length];

            // Wall positions are running sums: milestone lengths of 3 and 2 with a constant of 10
            // give terrain lengths 30 and 20, walls at 30 and 50, and a total of 50.
            for (int i = 0; i < milestones.Length; i++)
            {
                float terrainLength = milestones[i].terrainLength * GlobalConstants.Gameplay.TerrainLength;
                terrainLengths[i] = terrainLength;
                totalLength += terrainLength;
                wallPositions[i] = totalLength;
            }
        }
    }
}
