/*
 * Contract taking two object arguments; any value-type argument is boxed on the way in.
 */
namespace ValueSetters
{
    internal interface IValueSetter
    {
        void SetValue(object p0, object p1);
    }
}
