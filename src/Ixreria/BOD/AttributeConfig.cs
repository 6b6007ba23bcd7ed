/*
 * Config row that pairs an attribute type with the ID of the upgrade whose level drives its value.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using UnityEngine;

    [System.Serializable]
    public class AttributeConfig : ModifierConfigBase
    {
        [TableColumnWidth(100, false)]
        public AttributeType type;
        [SerializeField]
        [TableColumnWidth(120, false)]
        public string upgradeID;
    }
}
