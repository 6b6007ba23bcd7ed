/*
 * Pairs one set of base stats with its modifier configs. Its ID is the attribute config's ID,
 * which UnderpantsCollectionState uses as that pair's save key.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;

    [System.Serializable]
    public class UnderpantsConfig : IDataModel
    {
        public string ID => attribute.ID;
        [TableColumnWidth(100, false)]
        public UnderpantsAttributeConfig attribute;
        [TableColumnWidth(100, false)]
        public UnderpantsModifierConfig[] modifiers;

        public UnderpantsConfig(UnderpantsAttributeConfig attribute, UnderpantsModifierConfig[] modifiers)
        {
            this.attribute = attribute;
            this.modifiers = modifiers;
        }
    }
}
