// Stand-in for Infragistics WinForms: the keyed collections the controls expose (tools, ribbon
// tabs and groups, explorer-bar groups and items), indexed by position or by key. An unknown key
// throws KeyNotFoundException, as a missing key does in the library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
    /// <summary>Something held in a keyed collection.</summary>
    public interface IKeyedSubObject
    {
        string Key { get; }
    }

    /// <summary>
    /// An ordered collection whose items can also be found by key.
    /// </summary>
    public class KeyedSubObjectsCollection<T> : IEnumerable<T>, ICollection where T : class, IKeyedSubObject
    {
        private readonly List<T> _items = new List<T>();

        internal KeyedSubObjectsCollection()
        {
        }

        /// <summary>Raised after an item was added or removed.</summary>
        internal event EventHandler Changed;

        public int Count
        {
            get { return _items.Count; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
        }

        public T this[string key]
        {
            get
            {
                T item = Find(key);
                if (item == null)
                    throw new KeyNotFoundException("Key not found: " + key);
                return item;
            }
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public int Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            _items.Add(item);
            OnAdded(item);
            OnChanged();
            return _items.Count - 1;
        }

        public void AddRange(T[] items)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            foreach (T item in items)
            {
                if (item == null)
                    throw new ArgumentNullException("items");
                _items.Add(item);
                OnAdded(item);
            }
            OnChanged();
        }

        public void Remove(T item)
        {
            if (_items.Remove(item))
            {
                OnRemoved(item);
                OnChanged();
            }
        }

        public void Clear()
        {
            List<T> removed = new List<T>(_items);
            _items.Clear();
            foreach (T item in removed)
                OnRemoved(item);
            OnChanged();
        }

        internal T Find(string key)
        {
            foreach (T item in _items)
            {
                if (string.Equals(item.Key, key, StringComparison.Ordinal))
                    return item;
            }
            return null;
        }

        internal void Insert(int index, T item)
        {
            _items.Insert(index, item);
            OnAdded(item);
            OnChanged();
        }

        protected virtual void OnAdded(T item)
        {
        }

        protected virtual void OnRemoved(T item)
        {
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }
    }
}
