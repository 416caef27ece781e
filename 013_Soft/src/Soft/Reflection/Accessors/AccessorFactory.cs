/*
 * Turns a PropertyInfo into getter and setter objects. It binds the property's public accessor
 * methods to delegates typed on the declaring and property types, then wraps them in
 * DelegateGetter or DelegateSetter closed over the same two types. Each method returns null when
 * the property is null or has no public accessor of the needed kind.
 */
using System;
using System.Reflection;
using PropertyGetters;
using PropertySetters;
using ValueGetters;
using ValueSetters;

namespace Soft.Reflection.Accessors
{
	internal static class AccessorFactory
	{
		public static IValueGetter CreateGetter(PropertyInfo property)
		{
			IValueGetter getter = null;
			if (property != (PropertyInfo)null)
			{
				// Builds Func<DeclaringType, PropertyType>, for example Func<Customer, string> for
				// a string property on Customer. The target object becomes the delegate's first
				// argument.
				Type funcType = typeof(Func<,>).MakeGenericType(new Type[]
				{
					property.DeclaringType,
					property.PropertyType
				});
				Type getterType = typeof(DelegateGetter<,>).MakeGenericType(new Type[]
				{
					property.DeclaringType,
					property.PropertyType
				});
				if (property.CanRead && property.GetGetMethod() != null)
				{
					MethodInfo method = property.GetGetMethod();
					Delegate callback = Delegate.CreateDelegate(funcType, method);
					// Activator calls the DelegateGetter constructor that takes the delegate.
					// Casting to IValueGetter means callers need no generic type arguments.
					getter = (IValueGetter)Activator.CreateInstance(getterType, new object[]
					{
						callback
					});
				}
			}
			return getter;
		}

		public static IValueSetter CreateSetter(PropertyInfo property)
		{
			IValueSetter setter = null;
			if (property != (PropertyInfo)null)
			{
				// Action<DeclaringType, PropertyType> follows the getter case, with the target
				// first and the new value second.
				Type actionType = typeof(Action<,>).MakeGenericType(new Type[]
				{
					property.DeclaringType,
					property.PropertyType
				});
				Type setterType = typeof(DelegateSetter<,>).MakeGenericType(new Type[]
				{
					property.DeclaringType,
					property.PropertyType
				});
				// A property whose setter is private or absent yields null, the same as a null
				// property.
				if (property.CanWrite && property.GetSetMethod() != null)
				{
					MethodInfo method = property.GetSetMethod();
					Delegate callback = Delegate.CreateDelegate(actionType, method);
					setter = (IValueSetter)Activator.CreateInstance(setterType, new object[]
					{
						callback
					});
				}
			}
			return setter;
		}
	}
}
