/*
 * Builds one AttributeData per AttributeConfig, links each one to the upgrade named by its
 * upgradeID, and registers this component in GlobalConstants.attrModifier.
 */
namespace Ixreria.BOD
{
    using System.Collections.Generic;
    using UnityEngine;

    public class AttributeConstructor : MonoBehaviour
    {
        #region Public Methods
        /// <summary>
        /// The Upgrade must already be constructed, because Upgrade.Get indexes its dictionary and
        /// an unknown upgradeID throws KeyNotFoundException.
        /// </summary>
        public void Construct(Upgrade upgrade)
        {
            var configs = Configurations.Get<AttributeConfig>();
            items = new Dictionary<string, AttributeData>();
            GlobalConstants.attrModifier = this;

            foreach (AttributeConfig config in configs.Values)
            {
                var attrData = new AttributeData(config, upgrade.Get(config.upgradeID));

                // When IDs repeat, the first config wins and later ones are not stored.
                if(!items.ContainsKey(attrData.id))
                {
                    items.Add(attrData.id, attrData);
                    __attrs.Add(attrData);
                        }
            }
        }
        #endregion
        [Sirenix.OdinInspector.ShowInInspectorAttribute]
        public List<AttributeData> __attrs = new List<AttributeData>();
        #region Properties
        public Dictionary<string, AttributeData> items = new Dictionary<string, AttributeData>();
        #endregion
    }
}
