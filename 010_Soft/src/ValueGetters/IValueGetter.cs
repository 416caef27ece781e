/*
 * Contract for reading one value from a given target object.
 */
namespace ValueGetters
{
    internal interface IValueGetter
    {
        object GetValue(object target);
    }
}
