/*
 * Common command shortcuts whose members take the implicit values 0 to 8 in declaration order.
 */
namespace VideoEditCommon
{
    public enum StandardShortcut
    {
        Copy,
        Cut,
        Paste,
        SelectAll,
        Save,
        Open,
        New,
        Close,
        Print,
    }
}
