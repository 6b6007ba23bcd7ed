/*
 * Shared config for leveled items: an ID, a level cap, and base price, growth and decay numbers.
 * UpgradeData reads maxLevel, and AttributeData reads basePrice and baseGrowth.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using UnityEngine;

    [System.Serializable]
    public abstract class ModifierConfigBase : IDataModel
    {
        [SerializeField]
        [TableColumnWidth(128, false)]
        public string G2U_ID;
        public int maxLevel;
        public float basePrice;
        public float baseGrowth;
        public float growthDecay;

        public string ID => G2U_ID;
    }
}
