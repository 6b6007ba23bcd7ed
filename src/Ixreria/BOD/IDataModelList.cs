namespace Ixreria.BOD
{
    /// <summary>
    /// A ScriptableObject holding config rows, read by ConfigurationLoader.LoadFromScriptableObjects.
    /// </summary>
    public interface IDataModelList
    {
        IDataModel[] Items { get; }
    }
}
