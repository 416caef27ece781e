using System.Reflection;
using PropertyProxies;

namespace Soft.Core.Binding
{
    /// <summary>
    /// Wraps an object for data binding (see EditableAdapterHelper.ToEditableObject). The type
    /// descriptor built for an adapter lists the wrapped type's properties and reads and writes them
    /// through this IPropertyProxy.
    /// </summary>
    public class EditableAdapter<T> : IPropertyProxy
    {
        private readonly T wrapped;

        public EditableAdapter(T obj)
        {
            this.wrapped = obj;
        }

        object IPropertyProxy.WrappedInstance
        {
            get { return wrapped; }
        }

        object IPropertyProxy.ReadProperty(PropertyInfo property)
        {
            return property.GetValue(wrapped, null);
        }

        void IPropertyProxy.WriteProperty(PropertyInfo property, object value)
        {
            property.SetValue(wrapped, value, null);
        }
    }
}
