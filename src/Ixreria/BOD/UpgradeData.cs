/*
 * One upgrade's level as a reactive property starting at 0. AttributeData subscribes to it to
 * recompute its value. Its ID, type and level cap come from the config.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class UpgradeData
    {
        #region Public Fields
        public UpgradeConfig config;
        public IntReactiveProperty level = new IntReactiveProperty(0);
        #endregion

        #region Constructors
        public UpgradeData(UpgradeConfig config)
        {
            this.config = config;
        }
        #endregion

        #region Public Methods
        public void IncrementLevel()
        {
            // The level is clamped to 0..maxLevel. With maxLevel 5 and level 5 it sets 5 again,
            // which the ReactiveProperty does not emit.
            level.Value = Mathf.Clamp(level.Value + 1, 0, maxLevel);
        }

        #endregion

        #region Properties
        public string id => config.G2U_ID;
        public UpgradeType type => config.type;
        public int maxLevel => config.maxLevel;
        public string upgradeName => config.G2U_ID;
        public bool isMax => level.Value == maxLevel;
        #endregion
    }
}
