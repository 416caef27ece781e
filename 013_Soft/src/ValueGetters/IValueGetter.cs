/*
 * Contract that reads one value from an object argument; a value-type result comes back boxed.
 */
namespace ValueGetters
{
    internal interface IValueGetter
    {
        object GetValue(object p0);
    }
}
