/*
 * Lootbox contents as a list of roll entries: their weights fill the bag in Lootbox, and their
 * types choose the tutorial rewards.
 */
namespace Ixreria.BOD
{
    using System.Collections.Generic;

    [System.Serializable]
    public class LootboxConfig
    {
        #region Public Fields
        public List<LootboxRollItemConfig> items;
        #endregion

        #region Constructors
        public LootboxConfig() { }

        public LootboxConfig(List<LootboxRollItemConfig> items)
        {
            this.items = items;
        }
        #endregion
    }
}
