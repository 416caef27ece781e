/*
 * Mouse buttons with explicit, non-consecutive values, so integer conversions to this enum must
 * use these exact numbers.
 */
namespace VideoEditCommon
{
    public enum MouseButton
    {
        Left = 2,
        Right = 0x8,
        Middle = 0x20,
    }
}
