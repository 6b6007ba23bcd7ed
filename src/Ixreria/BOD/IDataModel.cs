namespace Ixreria.BOD
{
    /// <summary>
    /// A config row kept by Configurations in a table keyed by its ID.
    /// </summary>
    public interface IDataModel
    {
        string ID { get; }
    }
}
