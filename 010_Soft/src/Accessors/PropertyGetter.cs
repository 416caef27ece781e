/*
 * Wraps a delegate as a read-only PropertyDescriptor, so a value computed from a TInstance can be
 * read through the component-model property API. Reads run the delegate, while writes and resets
 * do nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Accessors
{
    class PropertyGetter<TInstance, TProperty> : PropertyDescriptor
    {
        private Func<TInstance, TProperty> valueGetter;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyGetter(Func<TInstance, TProperty> getValueDelegate) : base(typeof(TProperty).Name, null)
        {
            valueGetter = getValueDelegate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object e)
        {
            // The component is cast to TInstance, so an object of another type throws
            // InvalidCastException before the delegate runs.
            return valueGetter((TInstance)e);
        }
        public override Type ComponentType
        {
            get { return typeof(TInstance); }
        }
        public override Type PropertyType
        {
            get { return typeof(TProperty); }
        }
        public override bool IsReadOnly
        {
            get { return true; }
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override void ResetValue(object component)
        {
        }
        public override void SetValue(object component, object value)
        {
        }
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
