/*
 * Internal speed steps numbered 0 to 10 in declaration order, so reordering the members changes
 * their values.
 */
namespace VideoEditCommon
{
    internal enum SpeedType
    {
        XS16,
        XS8,
        XS4,
        XS2,
        X,
        XF2,
        XF4,
        XF8,
        XF16,
        XF32,
        XF64,
    }
}
