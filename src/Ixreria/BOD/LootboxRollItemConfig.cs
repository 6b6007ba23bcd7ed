/*
 * Config for one lootbox entry. The weight sets how many copies of it go into the bag. Reward
 * builds a LootboxReward from these fields and caches it, so every copy in the bag is the same
 * object.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using UnityEngine;

    [System.Serializable]
    public class LootboxRollItemConfig : IRollable, IDataModel
    {
        #region Public Fields
        [TableColumnWidth(160, false)]
        public string G2U_ID;
        [TableColumnWidth(60, false)]
        public float weight;
        [TableColumnWidth(100, false)]
        public LootboxRewardType rewardType;
        [TableColumnWidth(60, false)]
        public int amount;
        #endregion

        #region Properties
        public string ID => G2U_ID;
        public float Weight => weight;
        public LootboxReward Reward
        {
            get
            {
                // The reward is rebuilt only when it is missing or its type is None, so editing
                // the fields does not change a reward that is already cached.
                if (_reward == null || _reward.rewardType == LootboxRewardType.None)
                {
                    _reward = new LootboxReward(ID, rewardType, amount);
                }
                
                return _reward;
            }
        }
        #endregion

        #region Private Fields
        LootboxReward _reward;
        #endregion
    }
}
