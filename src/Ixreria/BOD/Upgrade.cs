namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Builds upgrade data from config; levels start at 0 and are not loaded from storage here.
    /// </summary>
    public class Upgrade : MonoBehaviour
    {
        #region Public Fields
        [ShowInInspector]
        public Dictionary<string, UpgradeData> upgrades;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the types amt.
        /// </summary>
        /// <value>The types amt.</value>
        public int typesAmt
        {
            get { return System.Enum.GetNames(typeof(UpgradeType)).Length; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Construct from the Inventory Data
        /// </summary>
        public void Construct()
        {
            var configs = Configurations.Get<UpgradeConfig>();
            upgrades = new Dictionary<string, UpgradeData>();

            foreach (UpgradeConfig config in configs.Values)
            {
                var upgData = new UpgradeData(config);

                // Dictionary.Add throws if two configs share an ID.
                upgrades.Add(upgData.id, upgData);
            }
        }

        /// <summary>
        /// Gets the specified upgrade data.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="id">Upgrade Id</param>
        public UpgradeData Get(string id)
        {
            // Throws KeyNotFoundException for an unknown ID.
            return upgrades[id];
        }

        /// <summary>
        /// Gets all upgrades by type.
        /// </summary>
        /// <returns>The upgrades.</returns>
        /// <param name="type">Type.</param>
        public List<UpgradeData> GetUpgrades(UpgradeType type)
        {
            return upgrades.Values.Where(x => x.type == type).ToList();
        }
        #endregion
    }
}
