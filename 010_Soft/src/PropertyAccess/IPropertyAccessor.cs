/*
 * Contract for reading and writing reflected properties on one wrapped object instance.
 */
using System.Reflection;

namespace PropertyAccess
{
    internal interface IPropertyAccessor
    {
        object WrappedInstance { get; }
        object ReadProperty(PropertyInfo property);
        void WriteProperty(PropertyInfo property, object value);
    }
}
