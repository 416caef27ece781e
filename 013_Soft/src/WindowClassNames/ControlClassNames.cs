/*
 * Holds one window class name string, compiled into each caller as a constant.
 */
namespace WindowClassNames
{
    internal static class ControlClassNames
    {
        public const string TooltipsClass = "tooltips_class32";
    }
}
