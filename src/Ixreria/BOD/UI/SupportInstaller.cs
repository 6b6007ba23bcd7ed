using UnityEngine;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Builds the upgrade system in order: the logic comes first, because the attribute listeners
    /// and the UI both take the built instance.
    /// </summary>
    public class SupportInstaller : MonoBehaviour
    {
        public Upgrade upgrade;
        public AttributeConstructor attrModifier;
        public UpgradeMenu upgradeMenu;

        void Start()
        {
            // Init logic system
            upgrade.Construct();
            // Init event listener system
            attrModifier.Construct(upgrade);
            // Init ui system givin value to manager
            upgradeMenu.Construct(upgrade);
        }
    }
}
