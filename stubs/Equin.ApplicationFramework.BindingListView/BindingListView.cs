// Stand-in for Equin.ApplicationFramework.BindingListView: BindingListView<T>, a filtered and
// sortable view over a list, bound to grids and combo boxes by 045's ContractManager. Its rows
// are ObjectView<T> wrappers; the source list itself is never changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Equin.ApplicationFramework
{
    /// <summary>
    /// A view over a list of T that can be filtered and sorted without changing the list.
    /// </summary>
    public class BindingListView<T> : IBindingList, ITypedList
    {
        /// <summary>
        /// The stub views one list and implements only IBindingList, unlike the library's
        /// BindingListView, which can aggregate several source lists and implements
        /// IBindingListView for multi-column sorting.
        /// </summary>
        private IList _dataSource;
        private Predicate<T> _filter;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;
        private readonly List<ObjectView<T>> _view = new List<ObjectView<T>>();
        private readonly Dictionary<object, ObjectView<T>> _wrappers = new Dictionary<object, ObjectView<T>>(ReferenceComparer.Instance);
        private ObjectView<T> _nullWrapper;

        /// <summary>
        /// Creates a view over <paramref name="list"/>.
        /// </summary>
        public BindingListView(IList list)
        {
            DataSource = list;
        }

        /// <summary>
        /// The list the view shows. Setting it rebuilds the view, keeping filter and sort.
        /// </summary>
        public IList DataSource
        {
            get { return _dataSource; }
            set
            {
                IBindingList old = _dataSource as IBindingList;
                if (old != null)
                    old.ListChanged -= OnSourceListChanged;
                _dataSource = value;
                _wrappers.Clear();
                _nullWrapper = null;
                IBindingList current = _dataSource as IBindingList;
                if (current != null)
                    current.ListChanged += OnSourceListChanged;
                Refresh();
            }
        }

        /// <summary>
        /// Shows only the items for which <paramref name="includeItem"/> returns true.
        /// </summary>
        public void ApplyFilter(Predicate<T> includeItem)
        {
            if (includeItem == null)
                throw new ArgumentNullException("includeItem");
            _filter = includeItem;
            Refresh();
        }

        /// <summary>
        /// Rebuilds the view from the source list.
        /// </summary>
        public void Refresh()
        {
            _view.Clear();
            if (_dataSource != null)
            {
                foreach (object item in _dataSource)
                {
                    T value = (T)item;
                    if (_filter == null || _filter(value))
                        _view.Add(Wrap(value));
                }
            }
            Sort();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Number of items in the view.
        /// </summary>
        public int Count
        {
            get { return _view.Count; }
        }

        /// <summary>
        /// The view's row at <paramref name="index"/>.
        /// </summary>
        public ObjectView<T> this[int index]
        {
            get { return _view[index]; }
        }

        public event ListChangedEventHandler ListChanged;

        private ObjectView<T> Wrap(T value)
        {
            if (value == null)
                return _nullWrapper ?? (_nullWrapper = new ObjectView<T>(value));

            ObjectView<T> view;
            if (!_wrappers.TryGetValue(value, out view))
            {
                view = new ObjectView<T>(value);
                view.PropertyChanged += OnItemPropertyChanged;
                _wrappers.Add(value, view);
            }
            return view;
        }

        private void Sort()
        {
            if (_sortProperty == null)
                return;
            PropertyDescriptor property = _sortProperty;
            int sign = _sortDirection == ListSortDirection.Ascending ? 1 : -1;
            // A stable sort keeps equal rows in the list's order.
            List<KeyValuePair<int, ObjectView<T>>> rows = new List<KeyValuePair<int, ObjectView<T>>>();
            for (int i = 0; i < _view.Count; i++)
                rows.Add(new KeyValuePair<int, ObjectView<T>>(i, _view[i]));
            rows.Sort((a, b) =>
            {
                int c = Comparer.Default.Compare(property.GetValue(a.Value), property.GetValue(b.Value)) * sign;
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            _view.Clear();
            foreach (KeyValuePair<int, ObjectView<T>> row in rows)
                _view.Add(row.Value);
        }

        private void OnSourceListChanged(object sender, ListChangedEventArgs e)
        {
            Refresh();
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            int index = _view.IndexOf((ObjectView<T>)sender);
            if (index >= 0)
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            ListChangedEventHandler handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        #region ITypedList

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return ObjectViewPropertyDescriptor<T>.GetProperties(null);
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }

        #endregion

        #region IBindingList

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return true; }
        }

        bool IBindingList.IsSorted
        {
            get { return _sortProperty != null; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return _sortProperty; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { return _sortDirection; }
        }

        /// <summary>
        /// Sorting here is only by one property through this explicit interface member; the library
        /// also offers public ApplySort overloads, including one taking a sort string.
        /// </summary>
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            _sortProperty = property;
            _sortDirection = direction;
            Refresh();
        }

        void IBindingList.RemoveSort()
        {
            _sortProperty = null;
            Refresh();
        }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IList

        object IList.this[int index]
        {
            get { return _view[index]; }
            set { throw new NotSupportedException(); }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            return ((IList)this).IndexOf(value) >= 0;
        }

        int IList.IndexOf(object value)
        {
            ObjectView<T> view = value as ObjectView<T>;
            return view != null ? _view.IndexOf(view) : -1;
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        int ICollection.Count
        {
            get { return _view.Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_view).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return _view.GetEnumerator();
        }

        #endregion

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
