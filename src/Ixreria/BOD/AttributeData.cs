/*
 * Computes an attribute's current value from the level of its upgrade. The constructor subscribes
 * to the level property, and every change recomputes value. Level 0 gives 0, and any other level
 * goes through Formula.Value. id, baseValue and baseGrowth are read directly from the config.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using System;
    using UnityEngine;
    using UniRx;
    using static GameManager;

    [System.Serializable]
    public class AttributeData
    {

        public AttributeConfig config;
        public UpgradeData upgrade;

        public float value;
        private IDisposable lvStream;

        public string id => config.G2U_ID;
        public float baseValue => config.basePrice;
        public float baseGrowth => config.baseGrowth;
        public int level => upgrade.level.Value;

        public AttributeData(AttributeConfig config, UpgradeData upgrade)
        {
            this.config = config;
            this.upgrade = upgrade;

            SubscribeListeners();
        }

        ~AttributeData()
        {
            if (lvStream != null)
            {
                lvStream.Dispose();
            }
        }

        private void SubscribeListeners()
        {
            // A ReactiveProperty emits its current value on subscribe, so value is already set
            // when the constructor returns.
            lvStream = upgrade.level.Subscribe(CalculateValue);
        }

        /// <summary>
        /// Calculates the value.
        /// </summary>
        /// <param name="level">Level.</param>
        private void CalculateValue(int level)
        {
            if (level == 0)
            {
                value = 0.0f;
            }
            else
            {
                value = Formula.Value(this);
            }
        }
    }
}
