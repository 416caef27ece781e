/*
 * Puts a typed getter delegate behind the untyped IValueGetter interface; the instance is cast to
 * TInstance, so a wrong type throws InvalidCastException, and value-type results come back boxed.
 */
using System;
using System.Runtime.CompilerServices;

namespace PropertyGetters
{
	internal class DelegateGetter<TInstance, TProperty> : ValueGetters.IValueGetter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DelegateGetter(Func<TInstance, TProperty> getValueDelegate)
		{
			getter = getValueDelegate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetValue(object instance)
		{
			return getter((TInstance)instance);
		}

		private Func<TInstance, TProperty> getter;
	}
}
