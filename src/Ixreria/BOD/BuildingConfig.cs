namespace Ixreria.BOD
{
    /// <summary>
    /// A row of the building table, keyed by its G2U_ID.
    /// </summary>
    [System.Serializable]
    public class BuildingConfig : IDataModel
    {
        public string G2U_ID;

        public string ID => G2U_ID;
    }
}
