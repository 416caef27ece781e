/*
 * Builds and caches, per user type, the property list and descriptors used for component-style
 * binding. Under a single lock, ForType takes the user type's public properties not marked
 * Browsable(false) and wraps each in a descriptor that calls generated accessors directly. It then
 * adds the second type's properties whose names were not taken, wrapped in descriptors that route
 * through the component's IPropertyProxy. Both paths also register reader and writer accessors in
 * the collection.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Soft.Reflection.Accessors;
using PropertyCache;
using Soft.Binding.Descriptors;

namespace TypeDescriptorProvider
{
	internal static class TypeDescriptorCache
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PropertyCollection ForType(Type userType, Type defTtype)
		{
			PropertyCollection result;
			lock (syncRoot)
			{
				// The cache is keyed by userType only, so the defTtype passed on the first call
				// for a type decides the result for all later calls.
				if (!cache.ContainsKey(userType))
				{
					PropertyCollection collection = new PropertyCollection();
					List<string> list = new List<string>();
					foreach (PropertyInfo propertyInfo in userType.GetProperties())
					{
						object[] customAttributes = propertyInfo.GetCustomAttributes(true);
						// Example: a user type with Name and a hidden Id, and a second type with
						// Name, Id and Color. Name gets an accessor descriptor, while Id and Color
						// get proxy descriptors, because hidden names never enter the list.
						if ((from b in customAttributes
						where b is BrowsableAttribute && !((BrowsableAttribute)b).Browsable
						select b).Count<object>() == 0)
						{
							collection.GetDescriptors().Add(CreateAccessorDescriptor(collection, propertyInfo));
							collection.GetProperties().Add(propertyInfo);
							list.Add(propertyInfo.Name);
						}
					}
					foreach (PropertyInfo propertyInfo2 in defTtype.GetProperties())
					{
						if (!list.Contains(propertyInfo2.Name))
						{
							collection.GetDescriptors().Add(CreateProxyDescriptor(collection, propertyInfo2));
							collection.GetProperties().Add(propertyInfo2);
						}
					}
					cache.Add(userType, collection);
				}
				result = cache[userType];
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static PropertyDescriptor CreateProxyDescriptor(PropertyCollection config, PropertyInfo property)
		{
			// Accessors are still registered for the proxy property, although the descriptor below
			// calls the proxy instead.
			CreateReader(property, config);
			CreateWriter(property, config);
			Func<object, object> getValueDelegate;
			if (property.CanRead)
			{
				// The component must implement IPropertyProxy; otherwise the cast throws when the
				// value is read or written.
				getValueDelegate = o => ((PropertyProxies.IPropertyProxy)o).ReadProperty(property);
			}
			else
			{
				getValueDelegate = null;
			}
			Action<object, object> setValueDelegate;
			if (property.CanWrite)
			{
				setValueDelegate = (o, v) => ((PropertyProxies.IPropertyProxy)o).WriteProperty(property, v);
			}
			else
			{
				setValueDelegate = null;
			}
			return new DelegatePropertyDescriptor(property.Name, property.DeclaringType, property.PropertyType, getValueDelegate, setValueDelegate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static PropertyDescriptor CreateAccessorDescriptor(PropertyCollection config, PropertyInfo property)
		{
			ValueGetters.IValueGetter actualReader = CreateReader(property, config);
			ValueSetters.IValueSetter actualWriter = CreateWriter(property, config);
			Func<object, object> getValueDelegate;
			if (property.CanRead)
			{
				getValueDelegate = o => actualReader.GetValue(o);
			}
			else
			{
				getValueDelegate = null;
			}
			Action<object, object> setValueDelegate;
			// The getter follows CanRead, while the setter exists only when the factory produced a
			// writer.
			if (actualWriter != null)
			{
				setValueDelegate = (o, v) => actualWriter.SetValue(o, v);
			}
			else
			{
				setValueDelegate = null;
			}
			return new DelegatePropertyDescriptor(property.Name, property.DeclaringType, property.PropertyType, getValueDelegate, setValueDelegate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ValueGetters.IValueGetter CreateReader(PropertyInfo property, PropertyCollection config)
		{
			ValueGetters.IValueGetter reader = AccessorFactory.CreateGetter(property);
			if (reader != null)
			{
				// Dictionary.Add throws if the same PropertyInfo is registered twice in one
				// collection.
				config.GetReaders().Add(property, reader);
			}
			return reader;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ValueSetters.IValueSetter CreateWriter(PropertyInfo property, PropertyCollection config)
		{
			ValueSetters.IValueSetter writer = AccessorFactory.CreateSetter(property);
			if (writer != null)
			{
				config.GetWriters().Add(property, writer);
			}
			return writer;
		}

		private static Dictionary<Type, PropertyCollection> cache = new Dictionary<Type, PropertyCollection>();

		private static readonly object syncRoot = new object();
	}
}
