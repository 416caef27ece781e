/*
 * Describes an object's properties through a property collection taken from TypeDescriptorCache.
 * The collection is keyed both by the type being reflected and by the type argument of any
 * EditableAdapter base class it finds. The filtered overload keeps only properties that carry at
 * least one of the requested attributes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyCache;
using TypeDescriptorProvider;

namespace Soft.Core.Binding
{
	public sealed class EditableTypeDescriptor : CustomTypeDescriptor
	{
		private PropertyCollection imp;

		public EditableTypeDescriptor(Type objectType)
		{
			Type typeToReflect = objectType;
			Type type = objectType;
			// Only base classes are tested, not objectType itself, and the walk stops before
			// object. Matching by Name includes the generic arity suffix, so a class deriving from
			// EditableAdapter<Customer> yields Customer. Otherwise type stays objectType.
			for (Type baseType = typeToReflect.BaseType; baseType != null && baseType != typeof(object); baseType = baseType.BaseType)
			{
				if (baseType.Name == typeof(EditableAdapter<>).Name && baseType.GetGenericArguments().Length > 0)
				{
					type = baseType.GetGenericArguments()[0];
					break;
				}
			}
			this.imp = TypeDescriptorCache.ForType(typeToReflect, type);
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return new PropertyDescriptorCollection(this.imp.GetDescriptors().ToArray<PropertyDescriptor>());
		}

		/// <summary>
		/// A descriptor is kept if AttributeCollection.Contains finds any one of the given
		/// attributes on it, so an empty array returns an empty collection.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor propertyDescriotor in this.GetProperties())
			{
				bool flag = false;
				foreach (Attribute attr in attributes)
				{
					if (propertyDescriotor.Attributes.Contains(attr))
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					list.Add(propertyDescriotor);
				}
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}
	}
}
