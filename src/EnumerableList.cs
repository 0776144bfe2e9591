using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RALDATIA
{
    /// <summary>
    /// A list that is filled with Add and read through FixedList, which callers cannot change.
    /// </summary>
    public class EnumerableList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public EnumerableList()
        {
            FixedList = _items.AsReadOnly();
        }

        public ReadOnlyCollection<T> FixedList { get; }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
