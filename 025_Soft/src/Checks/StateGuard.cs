/*
 * Static helpers that each throw one exception with a fixed message, so a caller can raise a
 * standard error for disposed, read-only, already-opened, unreadable, unwritable or idle-player
 * states in one call.
 */
using System;

namespace Checks
{
    internal sealed class StateGuard
    {
        internal static void ThrowObjectDisposed()
        {
            // Passes null as the object name, so the message text alone describes the failure.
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
            // Shares its exception type with ThrowInvalidOperation and the two video player
            // helpers, so only the message tells these failures apart.
            throw new InvalidOperationException("Internal error");
        }

        internal static void ThrowNotReadable()
        {
            throw new NotSupportedException("Because this stream is not open for reading");
        }

        internal static void ThrowNotWritable()
        {
            throw new NotSupportedException("Because this stream is full or not open for writing");
        }

        internal static void videoPlayerIsNotOpen()
        {
            throw new InvalidOperationException("The video player has no video open");
        }

        internal static void videoPlayerIsNotPlaying()
        {
            throw new InvalidOperationException("The video player is not playing");
        }
    }
}
