/*
 * Drives endless ground generation along the x axis from the player's position. After Construct
 * supplies the player and Initialize loads the active castle, every fixed update compares the
 * player's x with a tracker taken from a recent terrain. Crossing it recycles old terrains, spawns
 * one more piece and moves the tracker. Each milestone spawns chunks up to its terrain count, then
 * a wall, then moves on; past the last milestone, castle terrain follows until the player has left
 * the wall and is grounded, and then the boss is spawned once.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class SpawnController : MonoBehaviour
    {
        #region Variables
        
        [Title("Variables")]
        public int initialTerrainAmt;
        public int maxTerrains;
        public int groundsTrackerIndexFromLast;
        
        [Title("Components and Prefabs")]
        public Spawner spawner;
        
        [Title("Injectable Components")]
        [ReadOnly] public Transform playerTransform;
        [ReadOnly] public Player player;
        [ReadOnly] public PlayerCollision collision;
        [ReadOnly] public CastleConfig castle;

        [ReadOnly] public float trackerPos;
        [ReadOnly] public int milestoneIdx;

        [ReadOnly] public GroundLengthData groundLengthData;

        MilestoneConfig[] milestones => castle.milestones;
        /// <summary>
        /// True once milestoneIdx has moved past the last configured milestone, which switches
        /// spawning to castle terrain and the boss.
        /// </summary>
        public bool isBeyondTheWall => milestoneIdx >= milestones.Length;
        
        private int groundsCount;
        public float terrainLength;
        
        private bool isPlayerBeyondTheWall;
        private bool isThroneSpawned;
        
        private int lootboxMilestone;
        private int highestMilestone;
        
        private float __playerPosX;
        
        private bool isLootboxReady;

        #endregion

        #region Main

        public void Construct(Player player)
        {
            // components
            playerTransform = player.transform;
            this.player = player;
            this.collision = player.collision;
        }

        /// <summary>
        /// DESCRIPTION:
        /// Initializes the process by running a series of helper methods that
        /// set up important variables and configurations to ensure the process
        /// runs smoothly from the start.
        /// </summary>
        public void Initialize()
        {
            // Construct must have run before this, since the subscriptions below read collision
            // and the tracker check reads the player transform.
            castle = Blackboard.GameplayProgress.ActiveCastle;
            groundLengthData = new GroundLengthData(milestones);
            isLootboxReady = Blackboard.Instance.lootboxGiver.IsLootboxCarrierReady;
            
            InitializeMilestone();
            LootboxMilestoneRandomizer();
            
            SetMilestone(0);
            
            CalculateNextTrackerPosition();
            
            SubsribeObserver();
        }
        
        private void SubsribeObserver()
        {
            Observable.EveryFixedUpdate()
            .TakeUntilDisable(this)
            .Subscribe(_ => { OnFixedUpdate(); });
            
            this.collision
            .OnExitWall()
            .TakeUntilDisable(this)
            .Subscribe(_ => { OnExitWall(); });
            
            this.collision
            .OnEnterWall()
            .TakeUntilDisable(this)
            .Subscribe(OnEnterWall);
        }

        private void InitializeMilestone()
        {
            highestMilestone = Blackboard.GameplayProgress.milestoneIdx.Value;
            // Sums lengths up to and including the highest reached milestone; with
            // highestMilestone 2 it adds terrainLengths[0], [1] and [2].
            for (int i = 0; i <= highestMilestone; i++)
            {
                terrainLength += groundLengthData.terrainLengths[i];
            }
        }

        private void LootboxMilestoneRandomizer()
        {
            if (isLootboxReady)
            {
                var lastMilestone = Blackboard.GameplayProgress.milestoneIdx.Value;
                
                //randomize milestone index berdasarkan berapa banyak milestone pada game start
                //menggunakan Random range integer kenapa? karena bakalan dapet angka dari 0 sampai dengan sesudah 
                //jumlah milestone yang dimiliki user
                lootboxMilestone = Random.Range(0, lastMilestone + 1);
            }
        }

        #endregion

        #region Spawn

        private void SetMilestone(int newMilestoneIdx)
        {
            // set milestone

            milestoneIdx = newMilestoneIdx;
            // The lootbox can appear only in the milestone picked by LootboxMilestoneRandomizer,
            // and only when a carrier was ready at start.
            bool isSpawnLootbox = isLootboxReady && milestoneIdx == lootboxMilestone;
            
            if(!isBeyondTheWall)
            {
                spawner.Initialize(initialTerrainAmt, milestones[milestoneIdx], isSpawnLootbox);
                // The basic terrains count toward the milestone's terrain total, so fewer rolled
                // chunks are needed before the wall.
                groundsCount = initialTerrainAmt;
            }
        }
        

        /// <summary>
        /// Initialisation or caching the last x terrain to be used as trigger to
        /// spawning new terrain
        /// </summary>
        private void CalculateNextTrackerPosition()
        {
            var spawnedGrounds = spawner.spawnedTerrains;
            // Picks the terrain groundsTrackerIndexFromLast places before the newest; with 6
            // terrains and a value of 2 it is index 3. The index is clamped at zero, but the list
            // must hold at least one terrain.
            var trackerTerrainIdx = Mathf.Max(0, spawnedGrounds.Count - groundsTrackerIndexFromLast - 1);
            trackerPos = spawnedGrounds[trackerTerrainIdx].gameObject.transform.position.x;
        }

        /// <summary>
        /// Check if player has enter the X - limit of gameobject
        /// </summary>
        void OnFixedUpdate()
        {
            __playerPosX = playerTransform.position.x;

            // At most one piece is spawned per fixed update, since the tracker moves forward right
            // after each spawn.
            if(__playerPosX >= trackerPos)
            {
                CleanupGrounds();
                SpawnNextChunk();
            }
        }

        private void CleanupGrounds()
        {
            // Old terrains are recycled before spawning, so the list stays near maxTerrains.
            spawner.RecycleTerrains(maxTerrains);
        }

        /// <summary>
        /// Spawn chunks until we reach wall point, then spawn the wall.
        /// </summary>
        private void SpawnNextChunk()
        {
            // spawn chunk
            
            if (isBeyondTheWall)
            {
                SpawnBeyondTheWall();
            }
            else
            {
                // With NumOfTerrains 10 and initialTerrainAmt 3, seven chunks are spawned before
                // the wall.
                if(groundsCount < spawner.NumOfTerrains)
                {
                    spawner.SpawnChunk();
                    groundsCount++;
                }
                else
                {
                    spawner.SpawnWall();
                    // Moving to the next milestone re-initialises the spawner, which lays the next
                    // milestone's basic terrains right after the wall.
                    SetMilestone(milestoneIdx + 1);
                }
            }
            
            // calculate new trigger position

            CalculateNextTrackerPosition();
        }

        private void SpawnBeyondTheWall()
        {
            // Once the boss is spawned nothing more is added, though the tracker is still
            // recalculated each time the player passes it.
            if(isThroneSpawned) return;
            // Castle terrain keeps extending the ground until the player has left the wall and is
            // standing on the ground.
            if (isPlayerBeyondTheWall && this.player.isGrounded)
            {
                isThroneSpawned = true;
                spawner.SpawnBoss();
            }
            else
            {
                spawner.SpawnCastleTerrain();   
            }
        }

        private void OnEnterWall(bool success)
        {
            // Only a successful wall entry after the last milestone switches to the castle
            // background.
            if(isBeyondTheWall && success)
            {
                StartCoroutine(ChangeToCastle());
            }
        }

        private void OnExitWall()
        {
            if(isBeyondTheWall)
            {
                isPlayerBeyondTheWall = true;
                GameEvents.OnPlayerBeyondTheWall();
                GameEvents.OnDisablePause();
            }
        }

        IEnumerator ChangeToCastle()
        {
            // a little delay before changing background
            yield return new WaitForSeconds(0.1f);
            spawner.ChangeToCastleBackground();
        }
        
        #endregion

    }
}
