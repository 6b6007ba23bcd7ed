/*
 * Leveled config plus the UpgradeType used to group upgrades.
 */
namespace Ixreria.BOD
{
    [System.Serializable]
    public class UpgradeConfig : ModifierConfigBase
    {
        public UpgradeType type;
    }
}
