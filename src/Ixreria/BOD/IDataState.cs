namespace Ixreria.BOD
{
    /// <summary>
    /// A saved state; Persistence.Load calls Initialize on a new instance when nothing is stored.
    /// </summary>
    public interface IDataState
    {
        void Initialize(string id);
    }
}
