namespace Ixreria.BOD
{
    using System;

    /// <summary>
    /// A row of the tutorial table, kept by Configurations under its ID.
    /// </summary>
    [Serializable]
    public class TutorialConfig : IDataModel
    {
        public string G2U_ID;

        public string ID => G2U_ID;
    }
}
