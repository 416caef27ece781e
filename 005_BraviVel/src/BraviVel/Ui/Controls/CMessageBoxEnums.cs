/*
 * Enums for a custom message box: which set of buttons to show, which button is the default, which
 * icon to show, and which result comes back to the caller.
 */
namespace Soft.Controls.Wpf
{
    public enum CMessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5,
        None = 6,
        /// <summary>
        /// Ok is an alias of OK, so both names are the same value (0) and compare equal.
        /// </summary>
        Ok = OK,
    }

    public enum CMessageBoxDefaultButton
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 3,
        No = 4,
    }

    public enum CMessageBoxImage
    {
        None = 0,
        Error = 16,
        Ok = 2,
        Question = 32,
        Warning = 48,
        Information = 64,
        /// <summary>
        /// Asterisk shares 64 with Information, so code cannot tell the two apart once it has the
        /// value.
        /// </summary>
        Asterisk = 64,
    }

    public enum CMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7,
        OKIgnore = 8,
        CancelIgnore = 9,
    }
}
