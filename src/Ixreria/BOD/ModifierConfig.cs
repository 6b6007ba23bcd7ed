/*
 * Per-level modifier table: values[i] is the bonus at level i+1, and prices[i] is the cost of
 * going from level i to level i+1.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using UnityEngine;

    [System.Serializable]
    public class ModifierConfig : IDataModel
    {
        public float[] values;
        public float[] prices;
        [SerializeField]
        [TableColumnWidth(128, true)]
        public string G2U_ID;
        public string ID => G2U_ID;
    }
}
