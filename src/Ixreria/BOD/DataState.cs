/*
 * Base class for saved state objects. It holds the ID that Persistence appends to the save key,
 * and each subclass must set that ID in Initialize and write itself in Save.
 */
namespace Ixreria.BOD
{
    using UnityEngine;

    public abstract class DataState<T> : DataState, IDataState where T : DataState<T>
    {
        public string dataID;

        public abstract void Initialize(string id);
        public abstract void Save();
        public string ID => dataID;

        public DataState() : base() { }

        public DataState(string ID) : base() { dataID = ID; }
    }
    public class DataState { }
}
