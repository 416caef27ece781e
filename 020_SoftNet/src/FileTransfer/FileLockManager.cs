using System;
using System.Collections.Generic;

namespace Soft.Net.FileTransfer
{
    /// <summary>
    /// Reader/writer locks on files by name, for all connections of the process: many readers or one writer.
    /// Acquiring does not wait; it answers whether the lock was taken.
    /// </summary>
    internal static class FileLockManager
    {
        // readers on a file, or -1 while it is written
        private static readonly Dictionary<string, int> _locks = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public static bool AcquireLock(string fileName, bool write)
        {
            lock (_locks)
            {
                int state;
                _locks.TryGetValue(fileName, out state);
                if (state < 0 || (write && state > 0))
                    return false;
                _locks[fileName] = write ? -1 : state + 1;
                return true;
            }
        }

        public static void ReleaseLock(string fileName, bool write)
        {
            lock (_locks)
            {
                int state;
                if (!_locks.TryGetValue(fileName, out state))
                    return;
                if (write || state <= 1)
                    _locks.Remove(fileName);
                else
                    _locks[fileName] = state - 1;
            }
        }
    }
}
