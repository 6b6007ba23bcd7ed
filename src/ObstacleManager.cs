/*
 * Fills one chunk of the level with ground obstacles, critters and aerial objects, chosen by
 * weighted random rolls against a spawn table. Awake collects the children of
 * aerialSpawnSpotParent as aerial height slots. On every call, SpawnObstacles reloads the gap
 * ranges from ObjectDatabase, the prefab arrays from ObstacleObjectData and the table at the given
 * index from SpawnTablesManager before it spawns anything. A chunk gets either a single big wall,
 * set up from the table's milestone values, or a run of obstacle rolls; the critter and aerial
 * rolls follow in both cases. Aerial slots that are taken are recorded in usedSlot, which lasts
 * for the life of the component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    DestroyableEnvironment[] obstaclePrefabs;
    DestroyableEnvironment[] crittersPrefabs;
    DestroyableEnvironment[] aerialPrefabs;
    /// <summary>
    /// Filled once in Awake in child order; an index into this list is a height level.
    /// </summary>
    List<Transform> aerialSpawnSpots = new List<Transform>();
    [SerializeField]
    public Transform spawnSpot, aerialSpawnSpotParent;
    public bool spawnObstacle;
    float gapBetweenCritters, minGapBetweenCritters, maxGapBetweenCritters;
    float minGapBetweenAerial, maxGapBetweenAerial;
    public float minGapAerialObjectHeight, maxGapAerialObjectHeight;
    SpawnTables spawnTable;
    /// <summary>
    /// Height-level indices already given to an aerial object; each index appears at most once.
    /// </summary>
    List<int> usedSlot = new List<int>();
    private void Awake()
    {
        // Iterating a Transform enumerates only its direct children.
        foreach (Transform item in aerialSpawnSpotParent)
        {
            aerialSpawnSpots.Add(item);
        }
    }
    public void SpawnObstacles(int index, bool spawnBigWall = false)
    {
        minGapBetweenCritters = Singleton<ObjectDatabase>.Instance.minRandomGapXBetweenObject;
        maxGapBetweenCritters = Singleton<ObjectDatabase>.Instance.maxRandomGapXBetweenObject;
        minGapBetweenAerial = Singleton<ObjectDatabase>.Instance.minGapXBetweenAerial;
        maxGapBetweenAerial = Singleton<ObjectDatabase>.Instance.maxGapXBetweenAerial;

        minGapAerialObjectHeight = Singleton<ObjectDatabase>.Instance.minGapYBetweenAerialObject;
        maxGapAerialObjectHeight = Singleton<ObjectDatabase>.Instance.maxGapYBetweenAerialObject;
        obstaclePrefabs = Singleton<ObstacleObjectData>.Instance.obstaclePrefabs;
        crittersPrefabs = Singleton<ObstacleObjectData>.Instance.crittersPrefabs;
        aerialPrefabs = Singleton<ObstacleObjectData>.Instance.aerialPrefabs;
        spawnTable = Singleton<SpawnTablesManager>.Instance.spawnTables[index];
        // With spawnObstacle false, the call only refreshes the cached settings and spawns
        // nothing.
        if (spawnObstacle)
        {
            if (spawnBigWall)//bigwall
            {
                // Array.Find returns the first prefab whose type is BIGWALL; the instance is
                // parented to spawnSpot and takes its stats from the table.
                var bigwall = Instantiate(Array.Find(obstaclePrefabs, prefab => prefab.type == ObstacleTypes.BIGWALL), spawnSpot).GetComponent<DestroyableEnvironment>();
                bigwall.hp = spawnTable.hp;
                bigwall.point = spawnTable.point;
                bigwall.knockbackPower = spawnTable.knockbackPower;
                bigwall.GetComponent<CoinDrop>().coinDropAmount = spawnTable.coinDrop;
            }
            else
            {
                ObstacleSpawn[] obstacleSpawns = spawnTable.obstacleSpawnsType.ToArray();
                // Each iteration rolls once and spawns at most one obstacle, so a chunk holds at
                // most buildingPerChunk of them.
                for (int i = 0; i < spawnTable.buildingPerChunk; i++)
                {

                    gapBetweenCritters = UnityEngine.Random.Range(minGapBetweenCritters, maxGapBetweenCritters);

                    // The int overload of Random.Range is used, so the roll is a whole number from
                    // 0 to 99. If the non-zero rates sum to less than 100, a high roll spawns
                    // nothing: rates 30 and 50 leave 80 to 99 empty.
                    float rate, spawnChance = UnityEngine.Random.Range(0, 100);
                    rate = 0;
                    
                    for (var obstacle = 0; obstacle < obstacleSpawns.Length; obstacle++)
                    {
                        // A zero-rate entry has an empty band and could never match, so it is
                        // skipped.
                        if(obstacleSpawns[obstacle].spawnRate == 0) continue;

                        float lastRate = rate;
                        rate += obstacleSpawns[obstacle].spawnRate;

                        // The upper bound is exclusive, so a roll exactly on a boundary, such as 30
                        // with rates 30 and 50, spawns only the second entry.
                        if(spawnChance >= lastRate && spawnChance < rate)
                        {
                            var prefab = Array.Find(obstaclePrefabs, prefab => prefab.type == obstacleSpawns[obstacle].type);
                            // x is the rolled gap measured from spawnSpot and y keeps the prefab's
                            // own height; both are applied as a local position after parenting.
                            Vector2 spawnPosition = new Vector2(gapBetweenCritters, prefab.transform.position.y);
                            Instantiate(prefab, spawnSpot).transform.localPosition = spawnPosition;
                        }
                    }
                }
            }
            gapBetweenCritters = UnityEngine.Random.Range(minGapBetweenCritters, maxGapBetweenCritters);
            //Critters
            {
                ObstacleSpawn[] critterSpawns = spawnTable.critterSpawnsType.ToArray();
                for (int i = 0; i < spawnTable.crittersPerChunk; i++)
                {
                    gapBetweenCritters = UnityEngine.Random.Range(minGapBetweenCritters, maxGapBetweenCritters);
                    // Each critter takes x from its own gap roll, drawn from the same range as the
                    // obstacles, so it lands anywhere in that range relative to spawnSpot rather
                    // than after the previous critter.
                    float critterXCoor = gapBetweenCritters;

                    var rate = 0f;
                    var spawnChance = UnityEngine.Random.Range(0, 100); ;
                    for (int critter = 0; critter < critterSpawns.Length; critter++)
                    {
                        if(critterSpawns[critter].spawnRate != 0)
                        {
                            var lastRate = rate;
                            rate += critterSpawns[critter].spawnRate;

                            if(spawnChance >= lastRate && spawnChance < rate)
                            {
                                var prefab = Array.Find(crittersPrefabs, prefab => prefab.type == critterSpawns[critter].type);
                                Vector2 spawnPosition = new Vector2(critterXCoor, prefab.transform.position.y);
                                Instantiate(prefab, spawnSpot).transform.localPosition = spawnPosition;
                            }
                        }
                    }
                }
            }

            gapBetweenCritters = UnityEngine.Random.Range(minGapBetweenCritters, maxGapBetweenCritters);

            //Aerial
            {
                ObstacleSpawn[] aerialSpawns = spawnTable.aerialObjectSpawnsType.ToArray();
                for(int aerialObject = 0; aerialObject < spawnTable.aerialObjectPerChunk; aerialObject++)
                {
                    gapBetweenCritters = UnityEngine.Random.Range(minGapBetweenAerial, maxGapBetweenAerial);
                    int heightLevel;

                    float rate, spawnChance = UnityEngine.Random.Range(0, 100);
                    rate = 0;
                    
                    for (var aerial = 0; aerial < aerialSpawns.Length; aerial++)
                    {
                        if(aerialSpawns[aerial].spawnRate == 0) continue;

                        float lastRate = rate;
                        rate += aerialSpawns[aerial].spawnRate;

                        if (spawnChance >= lastRate && spawnChance < rate)
                        {
                            DestroyableEnvironment prefab = Array.Find(aerialPrefabs, prefab => prefab.type == aerialSpawns[aerial].type);

                            // usedSlot is never cleared, so once every height level is taken no
                            // further aerial objects spawn in any later chunk.
                            if (usedSlot.Count >= aerialSpawnSpots.Count) break;

                            bool isFound = false;
                            do
                            {
                                // Indices are drawn until one not yet in usedSlot comes up; the
                                // count check above ensures at least one is free, so the loop
                                // ends.
                                heightLevel = UnityEngine.Random.Range(0, aerialSpawnSpots.Count);
                                if (usedSlot.Exists(w => w == heightLevel) == false)
                                {
                                    usedSlot.Add(heightLevel);
                                    isFound = true;
                                }
                            } while (isFound == false);
                            // Parented to the chosen slot at the prefab's own local offset, so the
                            // object's height comes from the slot.
                            Instantiate(prefab, aerialSpawnSpots[heightLevel]);
                        }
                    }
                    
                }
            }
        }
    }
}
