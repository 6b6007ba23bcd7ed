/*
 * Leveled bonus for one underpants attribute. The level indexes config.values for the bonus and
 * config.prices for the cost of the next level. MaxLevel is the number of values, and both Value
 * and UpgradePrice are kept within range at the ends.
 */
namespace Ixreria.BOD
{
    using System;
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class UnderpantsModifier
    {
        #region Public Fields
        public UnderpantsModifierConfig config;
        public UnderpantsModifierState state;
        public IntReactiveProperty level;
        #endregion
        public UnderpantsAttribute underpantsAttr => config.underpantsAttr;

        #region Constructors

        public UnderpantsModifier(UnderpantsModifierConfig config, UnderpantsModifierState state)
        {
            this.config = config;
            this.state = state;
        }

        public UnderpantsModifier(UnderpantsModifierConfig config, IntReactiveProperty level)
        {
            this.config = config;
            this.level = level;
        }
        #endregion

        #region Properties
        public int MaxLevel => config.values.Length;
        public bool IsMaxed => level.Value == MaxLevel;
        /// <summary>
        /// This only compares the price with Blackboard's coin total; nothing is spent.
        /// </summary>
        public bool IsPurchasable => (UpgradePrice <= Blackboard.Inventory.coins.Value);
        public float Value
        {
            get
            {
                int lv = level.Value;
                // Level 0 gives no bonus, level n reads values[n-1], and any higher level uses the
                // last value. For example, with values [1, 3, 5], level 0 gives 0, level 2 gives 3
                // and level 7 gives 5.
                if (lv == 0)
                {
                    return 0;
                }
                else if (lv <= config.values.Length)
                {
                    return config.values[lv - 1];
                }

                return config.values[config.values.Length - 1];
            }
        }

        public float UpgradePrice
        {
            get
            {
                int lv = level.Value;
                // prices[lv] is the cost of going from lv to lv+1. With values of length 3 and
                // prices [10, 20, 40], level 1 costs 20. At level 3 the price is float.MaxValue,
                // so IsPurchasable is false.
                if (lv < config.values.Length)
                {
                    return config.prices[lv];
                }

                return float.MaxValue;
            }
        }
        #endregion

        #region Public Methods
        public void IncrementLevel()
        {
            if (!IsMaxed)
            {
                level.Value++;
            }
        }
        #endregion
    }
}
