/*
 * Puts a typed setter delegate behind the untyped IValueSetter interface by casting both
 * arguments; a mismatched type throws InvalidCastException, and a null value for a value-type
 * TProperty fails on unboxing.
 */
using System;
using System.Runtime.CompilerServices;

namespace PropertySetters
{
	internal sealed class DelegateSetter<TInstance, TProperty> : ValueSetters.IValueSetter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DelegateSetter(Action<TInstance, TProperty> setValueDelegate)
		{
			setter = setValueDelegate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(object instance, object value)
		{
			setter((TInstance)instance, (TProperty)value);
		}

		private Action<TInstance, TProperty> setter;
	}
}
