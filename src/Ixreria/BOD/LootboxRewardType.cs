/*
 * The kind of reward a lootbox gives; None means no reward.
 */
namespace Ixreria.BOD
{
    public enum LootboxRewardType
    {
        None,
        Coins,
        Booster
    }
}
