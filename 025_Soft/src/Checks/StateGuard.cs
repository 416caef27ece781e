using System;

namespace Checks
{
    /// <summary>
    /// Throw helpers that raise standard state exceptions with fixed messages; every method always
    /// throws and never returns.
    /// </summary>
    internal sealed class StateGuard
    {
        internal static void ThrowObjectDisposed()
        {
            throw new ObjectDisposedException(null, "Because this object is disposed");
        }

        internal static void ThrowNotSupported()
        {
            throw new NotSupportedException("Because this object is read-only");
        }

        internal static void ThrowInvalidOperation()
        {
            throw new InvalidOperationException("Has been opened, cannot be reopened");
        }

        internal static void ThrowInvalidState()
        {
            throw new InvalidOperationException("Internal error");
        }
    }
}
