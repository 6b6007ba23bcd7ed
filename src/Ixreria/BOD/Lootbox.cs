/*
 * Gives out lootbox rewards from a shuffled bag kept in LootboxState.queue, so the player's place
 * in the bag is saved. Each roll entry puts as many copies into the bag as its weight. Roll draws
 * a fixed number of rewards, refills the bag when it runs empty, and applies each reward to the
 * inventory. TutorialRewards bypasses the bag and grants every booster entry plus the Coins_Big
 * entry. Both methods broadcast a state change, which LootboxStateTracker turns into a save.
 */
namespace Ixreria.BOD
{
    using System.Collections.Generic;
    using UnityEngine;
    using static LootboxState;

    [System.Serializable]
    public class Lootbox
    {
        #region Public Fields
        public LootboxConfig config;
        public LootboxState state;
        #endregion
        #region Private Fields
        /// <summary>
        /// Reads and writes go through state, so the new list made in GenerateStack replaces the
        /// saved queue.
        /// </summary>
        List<LootboxReward> queue { get { return state.queue; } set { state.queue = value; } }
        #endregion

        List<LootboxReward> _qList = new List<LootboxReward>();
        #region Constructors
        public Lootbox() { }
        public Lootbox(LootboxConfig config, LootboxState state)
        {
            this.config = config;
            this.state = state;
        }
        #endregion

        #region Public Methods

        // Roll Four
        public List<LootboxReward> Roll()
        {
            List<LootboxReward> rewards = new List<LootboxReward>();

            for (int i = 0; i < GlobalConstants.Systems.LootboxItemsPerRoll; i++)
            {
                // The bag is refilled only when empty, so one roll can take its first items from
                // an old bag and the rest from a new one.
                if (queue.Count == 0) // no item to select
                {
                    GenerateStack();
                }

                // Rewards are drawn from the front, so the shuffle is the only source of
                // randomness. If every weight is zero the bag stays empty and this index throws.
                var reward = queue[0];
                queue.Remove(reward);

                GiveReward(reward);
                rewards.Add(reward);
            }

            state.BroadcastStateChanged();
            return rewards;
        }

        public List<LootboxReward> TutorialRewards()
        {
            List<LootboxReward> rewards = new List<LootboxReward>();

            for (int i = 0; i < config.items.Count; i++)
            {
                var rollConfig = config.items[i];

                if (rollConfig.rewardType == LootboxRewardType.Booster || rollConfig.G2U_ID == "Coins_Big")
                {
                    GiveReward(rollConfig.Reward);
                    rewards.Add(rollConfig.Reward);
                }
            }

            state.BroadcastStateChanged();
            return rewards;
        }

        /// <summary>
        /// Generates the stack.
        /// </summary>
        private void GenerateStack()
        {
            queue = new List<LootboxReward>();

            for (int i = 0; i < config.items.Count; i++)
            {
                var rollConfig = config.items[i];
                // The float weight is compared against an int counter, so a weight of 2.5 adds
                // three copies (j = 0, 1, 2) and a weight of 0 adds none. For example, weights 3
                // and 1 give a bag of four.
                for (int j = 0; j < rollConfig.weight; j++)
                {
                    // Reward returns a cached instance, so copies are the same object, and Remove
                    // in Roll drops the first match, which is queue[0].
                    queue.Add(rollConfig.Reward);
                }
            }

            queue.Shuffle();
        }

        private void GiveReward(LootboxReward reward)
        {
            if (reward.rewardType == LootboxRewardType.Coins)
            {
                Blackboard.Inventory.Add(Currency.Coins, reward.amount);
            }
            else if (reward.rewardType == LootboxRewardType.Booster)
            {
                // For boosters, amount holds the BoosterType value rather than a count, and
                // exactly one booster is added.
                Blackboard.Inventory.AddBooster((BoosterType)reward.amount, 1);
            }
        }
        #endregion
    }
}
