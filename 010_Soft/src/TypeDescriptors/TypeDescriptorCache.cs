/*
 * Builds and caches one property descriptor set per type, joining the type's browsable public
 * properties with the public properties of an accessor type. GetTypeDescriptor fills a
 * vwjF9qiO59WYFgLToh.CustomTypeDescriptor under a lock and stores it for reuse. Each property
 * becomes a FunctionPropertyDescriptor whose delegates read and write either through getters and
 * setters from AccessorFactory or through the component's IPropertyAccessor. Those getters and
 * setters are also stored on the descriptor.
 */
using n0Bxaoj4vgsjJpnbS7;
using OqfdPkqeK8EbKevGwX;
using PropertyAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ValueGetters;
using ValueSetters;

namespace TypeDescriptors
{
	internal static class TypeDescriptorCache
	{

		static TypeDescriptorCache()
		{
			descriptors = new Dictionary<Type, vwjF9qiO59WYFgLToh.CustomTypeDescriptor>();
			syncRoot = new object();
		}

		private static Dictionary<Type, vwjF9qiO59WYFgLToh.CustomTypeDescriptor> descriptors;
		private static readonly object syncRoot;

		/// <summary>
		/// Results are keyed by type alone, so accessorType only matters on the first call for a
		/// given type; later calls get the cached descriptor whatever accessor type they pass. The
		/// whole build runs inside the lock, so concurrent first calls build it once.
		/// </summary>
		public static vwjF9qiO59WYFgLToh.CustomTypeDescriptor GetTypeDescriptor(Type type, Type accessorType)
		{
			lock (syncRoot)
			{
				if (!descriptors.ContainsKey(type))
				{
					var v = new vwjF9qiO59WYFgLToh.CustomTypeDescriptor();
					var list = new List<string>();
					foreach (PropertyInfo pert in type.GetProperties())
					{
						// Drops properties marked Browsable(false); those with no such attribute
						// or with Browsable(true) are kept.
						if (pert.GetCustomAttributes(true).Where((object c) => (c is BrowsableAttribute) && !((BrowsableAttribute)c).Browsable).Count() == 0)
						{
							v.oaCm5ZAh4j().Add(CreateReflectedPropertyDescriptor(v, pert));
							v.aNAm0mSJ8T().Add(pert);
							list.Add(pert.Name);
						}
					}
					foreach (PropertyInfo pert2 in accessorType.GetProperties())
					{
						// The type's own property wins a name clash, so only the reflected one is
						// added. A type property hidden by Browsable(false) never reaches the
						// list, so a same-named accessor property is still added.
						if (!list.Contains(pert2.Name))
						{
							v.oaCm5ZAh4j().Add(CreateAccessorPropertyDescriptor(v, pert2));
							v.aNAm0mSJ8T().Add(pert2);
						}
					}
					descriptors.Add(type, v);
				}
				return descriptors[type];
			}
		}

		private static PropertyDescriptor CreateAccessorPropertyDescriptor(vwjF9qiO59WYFgLToh.CustomTypeDescriptor descriptor, PropertyInfo property)
		{
			RegisterGetter(property, descriptor);
			RegisterSetter(property, descriptor);
			// Reads and writes go through the component cast to IPropertyAccessor, so a component
			// lacking that interface throws InvalidCastException; the registered getter and setter
			// are not used by these delegates.
			Func<object, object> getter = (property.CanRead) ? ((Func<object, object>)delegate(object o)
			{
				return ((IPropertyAccessor)o).ReadProperty(property);
			}) : null;
			Action<object, object> action = (property.CanWrite) ? ((Action<object, object>)delegate(object o, object value)
			{
				((IPropertyAccessor)o).WriteProperty(property, value);
			}) : null;
			return new FunctionPropertyDescriptor(property.Name, property.DeclaringType, property.PropertyType, getter, action);
		}

		private static PropertyDescriptor CreateReflectedPropertyDescriptor(vwjF9qiO59WYFgLToh.CustomTypeDescriptor descriptor, PropertyInfo property)
		{
			var val = RegisterGetter(property, descriptor);
			var val2 = RegisterSetter(property, descriptor);
			Func<object, object> getter = (property.CanRead) ? ((Func<object, object>)delegate(object o)
			{
				return val.GetValue(o);
			}) : null;
			Action<object, object> action = (property.CanWrite) ? ((Action<object, object>)delegate(object o, object value)
			{
				val2.SetValue(o, value);
			}) : null;
			return new FunctionPropertyDescriptor(property.Name, property.DeclaringType, property.PropertyType, getter, action);
		}

		private static IValueGetter RegisterGetter(PropertyInfo property, vwjF9qiO59WYFgLToh.CustomTypeDescriptor descriptor)
		{
			IValueGetter val = AccessorFactory.MMdmwSDW3i(property);
			// Only a non-null getter is stored on the descriptor, but the result is returned
			// either way.
			if (val != null)
			{
				descriptor.OTKmsnKipC().Add(property, val);
			}
			return val;
		}

		private static IValueSetter RegisterSetter(PropertyInfo property, vwjF9qiO59WYFgLToh.CustomTypeDescriptor descriptor)
		{
			var val = AccessorFactory.oesmTUHnv2(property);
			if (val != null)
			{
				descriptor.OG9miQpsZ8().Add(property, val);
			}
			return val;
		}
	}
}
