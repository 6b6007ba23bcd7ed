/*
 * One granted reward made of an ID, a type and an int amount. For boosters, the amount holds the
 * BoosterType value.
 */
namespace Ixreria.BOD
{
    using UnityEngine;

    [System.Serializable]
    public class LootboxReward
    {
        public string ID;
        public LootboxRewardType rewardType;
        public int amount;

        public LootboxReward() { }

        public LootboxReward(string ID, LootboxRewardType rewardType, int amount)
        {
            this.ID = ID;
            this.rewardType = rewardType;
            this.amount = amount;
        }

        public override string ToString()
        {
            // Because amount is the booster type's value for boosters, the string shows that type
            // instead of a number.
            if (rewardType == LootboxRewardType.Booster)
            {
                return $"{ID} : {(BoosterType)amount}";
            }
            else
            {
                return $"{ID}: {amount} {rewardType}";

            }
        }
    }
}
