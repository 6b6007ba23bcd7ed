/*
 * Base stats for one pair of underpants plus its Spine skin name. Underpants adds modifier bonuses
 * to throw power, max speed, slow resistance and wall resistance, and uses the other stats
 * unchanged.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [System.Serializable]
    public class UnderpantsAttributeConfig : IDataModel
    {
        [TableColumnWidth(160, false)]
        public string G2U_ID;
        public float throwPwr;
        public float maxSpd;
        public float jumpPwr;
        public int jumpChrg;
        public float jumpChrgPts;
        public float coinMul;
        public float slowRes;
        public float wallRes;
        public string spineSkin;

        public string ID => G2U_ID;
    }
}
