/*
 * Contract for writing one value onto a given target object.
 */
namespace ValueSetters
{
    internal interface IValueSetter
    {
        void SetValue(object target, object value);
    }
}
