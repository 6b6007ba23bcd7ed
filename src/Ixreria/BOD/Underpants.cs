/*
 * Runtime view of one pair of underpants that combines its config's base stats with bonuses from
 * leveled modifiers. When built from state, it makes one UnderpantsModifier per config modifier,
 * each sharing the state's level property at the same index, so levelling a modifier changes the
 * saved level. Throw power, max speed, slow resistance and wall resistance add a modifier value to
 * the base stat. Jump and coin stats come from the config alone.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using System.Collections.Generic;
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class Underpants
    {
        #region Public Fields
        [TitleAttribute("Parameters")]
        public UnderpantsConfig config;
        public UnderpantsState state;
        public UnderpantsModifier[] modifiers;
        #endregion
        #region Private Fields
        [ShowInInspector]
        [ReadOnly]
        Dictionary<UnderpantsAttribute, UnderpantsModifier> modifierDict;
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps the modifiers given here and builds the dictionary from them; there is no state on
        /// this path to create modifiers from.
        /// </summary>
        public Underpants(UnderpantsConfig config, UnderpantsModifier[] modifiers)
        {
            this.config = config;
            this.modifiers = modifiers;
            CreateDictionary();
        }
        public Underpants(UnderpantsConfig config, UnderpantsState state)
        {
            this.config = config;
            this.state = state;
            CreateModifiers();
        }
        #endregion
        #region Public Methods
        public float GetModifierValue(UnderpantsAttribute attr)
        {

            // This indexes the array by the enum's int value, not through the dictionary, so
            // modifiers must be ordered by UnderpantsAttribute.
            return modifiers[(int)attr].Value;
        }
        #endregion

        #region Properties
        public BoolReactiveProperty isUnlocked => state.isUnlocked;
        public string spineSkin => config.attribute.spineSkin;
        public string ID => config.attribute.ID;
        /// <summary>
        /// For example, a base throwPwr of 10 and a throwPwr modifier at level 2 with values [1, 3,
        /// 5] gives 10 + 3 = 13.
        /// </summary>
        public float throwPower => config.attribute.throwPwr + GetModifierValue(UnderpantsAttribute.throwPwr);
        public float maxSpeed => config.attribute.maxSpd + GetModifierValue(UnderpantsAttribute.maxSpd);
        public float jumpPower => config.attribute.jumpPwr;
        public int jumpCharge => config.attribute.jumpChrg;
        public float jumpChargePoints => config.attribute.jumpChrgPts;
        public float coinMultiplier => config.attribute.coinMul;
        public float slowResistance => config.attribute.slowRes + GetModifierValue(UnderpantsAttribute.slowResist);
        public float wallResistance => config.attribute.wallRes + GetModifierValue(UnderpantsAttribute.wallRes);
        #endregion
        #region Private Methods
        void Initialize()
        {
            CreateDictionary();
            CreateModifiers();
        }
        void CreateModifiers()
        {
            // The loop length comes from config.modifiers, so state.modifierLevels needs at least
            // that many entries.
            this.modifiers = new UnderpantsModifier[config.modifiers.Length];
            for (int i = 0; i < modifiers.Length; i++)
            {
                // The modifier and the state share one IntReactiveProperty, so a level change
                // reaches the subscription in UnderpantsCollectionStateTracker and is saved.
                var mod = new UnderpantsModifier(config.modifiers[i], state.modifierLevels[i]);
                this.modifiers[i] = mod;
            }
        }
        void CreateDictionary()
        {
            modifierDict = new Dictionary<UnderpantsAttribute, UnderpantsModifier>();
            for (int i = 0; i < modifiers.Length; i++)
            {
                // Dictionary.Add throws if two modifiers have the same attribute.
                modifierDict.Add(modifiers[i].underpantsAttr, modifiers[i]);
            }
        }
        #endregion
    }
}
