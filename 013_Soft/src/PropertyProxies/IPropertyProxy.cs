/*
 * Contract to read and write the properties of WrappedInstance by PropertyInfo, with values typed
 * as object.
 */
using System.Reflection;

namespace PropertyProxies
{
    internal interface IPropertyProxy
    {
        object WrappedInstance { get; }
        object ReadProperty(PropertyInfo p0);
        void WriteProperty(PropertyInfo p0, object p1);
    }
}
