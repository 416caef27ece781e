/*
 * Exposes a property whose reads and writes go through delegates supplied by the caller, so
 * binding and TypeDescriptor code can use it like any other property descriptor. The property is
 * read-only exactly when no setter delegate is given, and reset and serialization are always
 * reported as unsupported.
 */
using System;
using System.ComponentModel;

namespace Soft.Binding.Descriptors
{
	internal class DelegatePropertyDescriptor: PropertyDescriptor
	{
		private readonly Func<object, object> getValueCallback;

		private readonly Action<object, object> setValueCallback;

		private readonly Type componentType;

		private readonly Type propertyType;

		/// <summary>
		/// Passes null attributes to the base class. No delegate is checked here, so a null getter
		/// only shows up when GetValue is called.
		/// </summary>
		public DelegatePropertyDescriptor(string name, Type componentType, Type propertyType, Func<object, object> getValueCallback, Action<object, object> setValueCallback)
            : base(name, null)
		{
			this.getValueCallback = getValueCallback;
			this.setValueCallback = setValueCallback;
			this.componentType = componentType;
			this.propertyType = propertyType;
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get
			{
				return this.componentType;
			}
		}

		public override object GetValue(object component)
		{
			return this.getValueCallback(component);
		}

		public override bool IsReadOnly
		{
			get
			{
				return this.setValueCallback == null;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.propertyType;
			}
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			if (this.setValueCallback != null)
			{
				this.setValueCallback(component, value);
				return;
			}
			// Reached only when no setter delegate was supplied, which matches IsReadOnly
			// returning true.
			throw new InvalidOperationException();
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
