/*
 * Holds an attribute id and resolves its number lazily through GlobalConstants.
 */
namespace Ixreria.BOD
{
    [System.Serializable]
    public class Attribute
    {
        #region Object Methods

        public string id;

        private AttributeData data;
        public float value
        {
            get
            {
                // Only the first read does the lookup, so if id is changed later, value still
                // comes from the earlier definition.
                if (data == null)
                {
                    data = GlobalConstants.GetAttributeData(id);
                }
                return data.value;
            }
        }

        public Attribute(string id)
        {
            this.id = id;
        }

        #endregion
    }
}
