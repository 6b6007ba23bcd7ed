/*
 * Tracks a single run and commits it to persistent progress. Construct injects the player and
 * spawn controller; Initialize then resets per-run values, subscribes to the player's collision
 * streams and raises the game-start event. During play, Update turns horizontal movement into
 * distance, wall entries snap distance and count milestones, and enemy hits add coins. Finish adds
 * the coins to the inventory, stores the best distance and milestone, and advances the castle when
 * boss health is down.
 */
using System;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameplayTracker : MonoBehaviour
    {
        [Title("Properties")]
        public int highestMilestone {
            get { return Blackboard.GameplayProgress.milestoneIdx.Value; }
            set { Blackboard.GameplayProgress.milestoneIdx.Value = value; }
        }
        float bossHP {
            get {return Blackboard.GameplayProgress.bossHealth.Value;}
            // Clamp with value as its own maximum works only as a floor at zero: -3 becomes 0, and
            // 7 stays 7.
            set {Blackboard.GameplayProgress.bossHealth.Value = Mathf.Clamp(value, 0, value);}
        }
        public float maxDistance {
            get { return Blackboard.GameplayProgress.maxDistance.Value; }
            set { Blackboard.GameplayProgress.maxDistance.Value = value; }
        }

        [Title("Injectable Components")]
        [ReadOnly, ShowInInspector] Player player;
        [ReadOnly, ShowInInspector] SpawnController spawnController;
        Transform playerTransform;
        Underpants underpants;

        /// <summary>
        /// Player x from the previous Update, used to turn position into distance travelled.
        /// </summary>
        float __lastPlayerPos;
        
        public FloatReactiveProperty coins;
        public FloatReactiveProperty distance;
        
        public IntReactiveProperty milestone = new IntReactiveProperty();

        public bool isInsideWall;
        public bool isLootboxCarrierCaught;
        public bool isNewRecord;

        public void Construct(Player player, SpawnController spawnController)
        {
            this.player = player;
            this.spawnController = spawnController;
            this.playerTransform = player.transform;
        }

        public void Initialize(Underpants underpants)
        {
            this.underpants = underpants;
            InitializeValues();
            SubscribeObservables();
            GameEvents.OnGameStart();
        }

        void InitializeValues()
        {
            isInsideWall = false;
            isNewRecord = false;
            milestone.Value = 0;

            // The value -1 marks boss health as unset. Only then is it filled from the active
            // castle's boss HP; any other value is left as it is.
            if (bossHP == -1f)
            {
                bossHP = Blackboard.GameplayProgress.ActiveCastle.BossHp;
            }
        }

        void SubscribeObservables()
        {
            // TakeUntilDisable ends these subscriptions when the component is disabled. Initialize
            // must run again to resubscribe.
            player.collision.OnCollideEnemy().TakeUntilDisable(this).Subscribe(OnCollideEnemy);
            player.collision.OnEnterWall().TakeUntilDisable(this).Subscribe(OnEnterWall);
            player.collision.OnExitWall().TakeUntilDisable(this).Subscribe(_ => OnExitWall());
        }

        void OnEnable()
        {
            GameEvents.onHitLootboxE += OnHitLootbox;
            // Every enable counts as a play, including re-enabling the same tracker.
            Blackboard.Player.playCount.Value++;
        }

        void OnDisable()
        {
            GameEvents.onHitLootboxE -= OnHitLootbox;
        }

        void OnHitLootbox()
        {
            isLootboxCarrierCaught = true;
        }

        void OnCollideEnemy(Enemy enemy)
        {
            coins.Value += underpants.coinMultiplier;
        }

        void OnEnterWall(bool isSuccess)
        {
            isInsideWall = true;

            // Distance jumps to the recorded position of the wall for the current milestone. The
            // index is read before the increment, so entering with milestone 0 sets distance to
            // wallPositions[0], and on success milestone becomes 1.
            distance.Value = spawnController.groundLengthData.wallPositions[milestone.Value];
            if (isSuccess && !spawnController.isBeyondTheWall)
            {
                milestone.Value++;
            }
        }

        void OnExitWall()
        {
            // Beyond the wall the tracker stays inside-wall, so Update adds no more distance.
            if (!spawnController.isBeyondTheWall)
            {
                isInsideWall = false;
            }
        }

        void Update()
        {
            // Only movement outside walls counts. The last position is still updated every frame,
            // so leaving a wall does not add the ground covered inside it.
            if (!isInsideWall)
            {
                var d = playerTransform.position.x - __lastPlayerPos;
                distance.Value += d;
            }
            __lastPlayerPos = playerTransform.position.x;
        }

        public void Finish()
        {
            Blackboard.Inventory.Add(Currency.Coins, coins.Value);
            maxDistance = GetMaxDistance();
            highestMilestone = GetHighestMilestone();
            
            if (bossHP <= 0)
            {
                Blackboard.GameplayProgress.SetToNextCastle();
            }

            // Called last, after coins, distance, milestone and castle have all been written.
            Blackboard.GameplayProgress.StateChanged();
        }

        float GetMaxDistance()
        {
            // Clamp keeps the stored best as the floor and the track length as the cap. With best
            // 100 and length 500, a run of 80 gives 100; a run of 650 gives 500 and counts as a
            // new record.
            float v = Mathf.Clamp(distance.Value, maxDistance, spawnController.groundLengthData.totalLength);

            if (v > maxDistance)
            {
                isNewRecord = true;
            }
            return v;
        }

        int GetHighestMilestone()
        {
            // Reads the same blackboard value that highestMilestone writes, so the stored
            // milestone never decreases.
            return Mathf.Max(milestone.Value, Blackboard.GameplayProgress.milestoneIdx.Value);
        }
    }
}
