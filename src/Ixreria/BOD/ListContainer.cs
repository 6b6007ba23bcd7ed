/*
 * A serializable wrapper around a List<T> whose indexer reads and writes straight into that list.
 */
using System.Collections.Generic;

namespace Ixreria.BOD
{
    [System.Serializable]
    public class ListContainer<T>
    {
        public List<T> list = new List<T>();

        public ListContainer()
        {
            list = new List<T>();
        }

        public ListContainer(List<T> list)
        {
            // Keeps the list it is given rather than a copy, so changes made through either are
            // shared.
            this.list = list;
        }

        public T this[int i]
        {
            get { return list[i]; }
            set { list[i] = value; }
        }
    }
}
