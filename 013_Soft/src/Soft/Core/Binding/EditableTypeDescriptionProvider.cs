/*
 * Supplies type descriptors for component-model binding. It builds one EditableTypeDescriptor per
 * type on the first request and returns the same instance afterwards. The cache is static, so
 * every provider instance reads and fills the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;

namespace Soft.Core.Binding
{
	public sealed class EditableTypeDescriptionProvider : TypeDescriptionProvider
	{
		static EditableTypeDescriptionProvider()
		{
			EditableTypeDescriptionProvider.descriptors = new Dictionary<Type, EditableTypeDescriptor>();
		}

		public EditableTypeDescriptionProvider()
		{
			this.syncLock = new object();
		}

		public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
		{
			return base.CreateInstance(provider, objectType, argTypes, args);
		}

		/// <summary>
		/// The result depends only on objectType, so all objects of one type get the same cached
		/// descriptor.
		/// </summary>
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			bool lockTaken = false;
			object @this = null;
			ICustomTypeDescriptor result;
			try
			{
				Monitor.Enter(@this = this.syncLock, ref lockTaken);
				// The check and the insert happen under one lock acquisition. This stops another
				// call through this provider from adding the same key between them, which
				// Dictionary.Add would reject with an exception.
				if (!EditableTypeDescriptionProvider.descriptors.ContainsKey(objectType))
				{
					EditableTypeDescriptionProvider.descriptors.Add(objectType, new EditableTypeDescriptor(objectType));
				}
				result = EditableTypeDescriptionProvider.descriptors[objectType];
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@this);
				}
			}
			return result;
		}

		private static Dictionary<Type, EditableTypeDescriptor> descriptors;

		private readonly object syncLock;
	}
}
