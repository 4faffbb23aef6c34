// Stand-in for Equin.ApplicationFramework.BindingListView: ObjectView<T>, the row wrapper that a
// BindingListView<T> hands to grids and combo boxes (045's ContractManager unwraps it with
// .Object). It shows the wrapped object's properties to data binding.
using System;
using System.ComponentModel;

namespace Equin.ApplicationFramework
{
    /// <summary>
    /// Wraps one object of a BindingListView for data binding.
    /// </summary>
    public class ObjectView<T> : ICustomTypeDescriptor, INotifyPropertyChanged
    {
        private readonly T _object;

        /// <summary>
        /// The library's ObjectView also implements IEditableObject, passing BeginEdit, EndEdit and
        /// CancelEdit on to the wrapped object; this stub has no edit support.
        /// </summary>
        internal ObjectView(T obj)
        {
            _object = obj;
            INotifyPropertyChanged notifier = obj as INotifyPropertyChanged;
            if (notifier != null)
                notifier.PropertyChanged += (sender, e) => OnPropertyChanged(e);
        }

        /// <summary>
        /// The wrapped object.
        /// </summary>
        public T Object
        {
            get { return _object; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        public override string ToString()
        {
            return _object == null ? string.Empty : _object.ToString();
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(typeof(T));
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return typeof(T).FullName;
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return null;
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(typeof(T));
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return null;
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return null;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ObjectViewPropertyDescriptor<T>.GetProperties(null);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return ObjectViewPropertyDescriptor<T>.GetProperties(attributes);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return pd is ObjectViewPropertyDescriptor<T> ? (object)this : _object;
        }

        #endregion
    }

    /// <summary>
    /// A property of T read and written through its ObjectView.
    /// </summary>
    internal sealed class ObjectViewPropertyDescriptor<T> : PropertyDescriptor
    {
        private readonly PropertyDescriptor _inner;

        private ObjectViewPropertyDescriptor(PropertyDescriptor inner)
            : base(inner)
        {
            _inner = inner;
        }

        internal static PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection inner = attributes == null
                ? TypeDescriptor.GetProperties(typeof(T))
                : TypeDescriptor.GetProperties(typeof(T), attributes);
            PropertyDescriptor[] wrapped = new PropertyDescriptor[inner.Count];
            for (int i = 0; i < inner.Count; i++)
                wrapped[i] = new ObjectViewPropertyDescriptor<T>(inner[i]);
            return new PropertyDescriptorCollection(wrapped, true);
        }

        private static object Unwrap(object component)
        {
            ObjectView<T> view = component as ObjectView<T>;
            return view != null ? view.Object : component;
        }

        public override Type ComponentType
        {
            get { return typeof(ObjectView<T>); }
        }

        public override bool IsReadOnly
        {
            get { return _inner.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _inner.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _inner.CanResetValue(Unwrap(component));
        }

        public override object GetValue(object component)
        {
            return _inner.GetValue(Unwrap(component));
        }

        public override void ResetValue(object component)
        {
            _inner.ResetValue(Unwrap(component));
        }

        public override void SetValue(object component, object value)
        {
            _inner.SetValue(Unwrap(component), value);
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _inner.ShouldSerializeValue(Unwrap(component));
        }
    }
}
