/*
 * A modifier table tagged with the underpants it belongs to and the attribute it boosts.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [System.Serializable]
    public class UnderpantsModifierConfig : ModifierConfig
    {
        [TableColumnWidth(128, false)]
        public string underpantsID;

        [TableColumnWidth(128, false)]
        public UnderpantsAttribute underpantsAttr;
    }
}
