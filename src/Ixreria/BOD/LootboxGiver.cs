/*
 * Hands out lootbox rewards and times the airdrop and lootbox-carrier cooldowns. Both timestamps
 * live in the shared LootboxGiverState as UTC ticks, and the properties here only convert between
 * ticks and DateTime. Opening an airdrop stamps the time, picks the normal or tutorial cooldown
 * and notifies OnAirdropOpen subscribers. A static lootbox-hit event stamps the carrier time. Each
 * open returns a queue with one reward list per lootbox rolled.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace Ixreria.BOD
{
    [Serializable]
    public class LootboxGiver
    {
        public LootboxGiverState state;

        private Lootbox lootbox;

        private Subject<Unit> onOpenAirdrop;

        public DateTime lastAirdropOpenTime
        {
            // A stored value of 0, which a new LootboxGiverState holds, gives DateTime.MinValue,
            // so the cooldown counts as long finished.
            get { return new DateTime(state.lastAirdropOpenTime.Value); }
            set { state.lastAirdropOpenTime.Value = value.Ticks; }
        }

        public DateTime lastLootboxCarrierCatchTime
        {
            get { return new DateTime(state.lastLootboxCarrierCatchTime.Value); }
            set { state.lastLootboxCarrierCatchTime.Value = value.Ticks; }
        }

        public bool isUseTutorialAirdropTime
        {
            get { return state.useTutorialAirdropTime; }
            set { state.useTutorialAirdropTime = value; }
        }

        /// <summary>
        /// The giver that the static event calls; a new giver takes its place.
        /// </summary>
        private static LootboxGiver current;

        /// <summary>
        /// Subscribes to a static event in place of the previous giver, whose handler is removed, as
        /// OnDestroy is never invoked on a plain class.
        /// </summary>
        public LootboxGiver(Lootbox lootbox, LootboxGiverState state)
        {
            this.lootbox = lootbox;
            this.state = state;
            if (current != null) GameEvents.onHitLootboxE -= current.MarkLootboxCarrierCaught;
            current = this;
            GameEvents.onHitLootboxE += MarkLootboxCarrierCaught;
        }

        private void OnDestroy()
        {
            GameEvents.onHitLootboxE -= MarkLootboxCarrierCaught;
        }

        public Queue<List<LootboxReward>> OpenAirdrop(bool isWithAds)
        {
            // The time is stamped and subscribers are notified before any reward is rolled, so the
            // cooldown restarts at this call.
            SetAirdropTime();

            int amount = isWithAds ? GlobalConstants.Lootbox.AirdropWithAdsCount : GlobalConstants.Lootbox.AirdropNormalCount;
            return OpenLootbox(amount);
        }

        public Queue<List<LootboxReward>> OpenTutorialAirdrop()
        {
            // Switches IsAirdropReady to the tutorial cooldown until the next normal airdrop sets
            // the flag back to false.
            SetAirdropTime(true);

            var queue = new Queue<List<LootboxReward>>();
            queue.Enqueue(OpenTutorialLootbox());
            return queue;
        }

        public Queue<List<LootboxReward>> OpenLootbox(int amount = 1)
        {
            var queue = new Queue<List<LootboxReward>>();
            // An amount of 0 or less skips the loop and returns an empty queue.
            for (int i = 0; i < amount; i++)
            {
                queue.Enqueue(OpenOneLootbox());
            }

            return queue;
        }

        private void SetAirdropTime(bool tutorial = false)
        {
            isUseTutorialAirdropTime = tutorial;
            lastAirdropOpenTime = DateTime.UtcNow;

            // The subject exists only after someone has called OnAirdropOpen, so with no
            // subscriber nothing is emitted.
            if (onOpenAirdrop != null)
                onOpenAirdrop.OnNext(Unit.Default);
        }

        public void MarkLootboxCarrierCaught()
        {
            lastLootboxCarrierCatchTime = DateTime.UtcNow;
        }

        private List<LootboxReward> OpenOneLootbox()
        {
            return lootbox.Roll();
        }

        private List<LootboxReward> OpenTutorialLootbox()
        {
            return lootbox.TutorialRewards();
        }

        private TimeSpan TimeSinceLastAirdrop
        {
            get { return DateTime.UtcNow - lastAirdropOpenTime; }
        }

        public bool IsAirdropReady
        {
            get
            {
                var cooldown = isUseTutorialAirdropTime
                    ? GlobalConstants.Lootbox.TutorialAirdropCooldown
                    : GlobalConstants.Lootbox.AirdropCooldown;

                // For example, with a 4-hour cooldown, an airdrop opened 5 hours ago is ready
                // because 5h >= 4h, while one opened 3 hours ago is not.
                return TimeSinceLastAirdrop >= cooldown;
            }
        }

        public TimeSpan AirdropTimeLeft
        {
            // This is measured against the normal cooldown and turns negative once that cooldown
            // has passed.
            get { return GlobalConstants.Lootbox.AirdropCooldown - TimeSinceLastAirdrop; }
        }

        public TimeSpan TutorialAirdropTimeLeft
        {
            get { return GlobalConstants.Lootbox.TutorialAirdropCooldown - TimeSinceLastAirdrop; }
        }

        private TimeSpan TimeSinceLastLootboxCarrier
        {
            get { return DateTime.UtcNow - lastLootboxCarrierCatchTime; }
        }

        public bool IsLootboxCarrierReady
        {
            get
            {
                var isCooldownFinish = TimeSinceLastLootboxCarrier >= GlobalConstants.Lootbox.LootboxCarrierCooldown;
                var isVideoReady = AdsManager.IsVideoAdsAvailable;

                // Both conditions must hold, so a finished cooldown alone does not count while no
                // video ad is available.
                return isCooldownFinish && isVideoReady;
            }
        }

        public IObservable<Unit> OnAirdropOpen()
        {
            // Creates the subject on the first call and returns that same subject afterwards, so
            // all subscribers share it.
            return onOpenAirdrop ?? (onOpenAirdrop = new Subject<Unit>());
        }
    }
}
