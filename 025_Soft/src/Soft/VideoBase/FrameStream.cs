/*
 * Defines an abstract stream of video frames addressed by integer position. Subclasses supply the
 * capability flags, the open/clear/close lifecycle, existence checks, reads, seeks and writes. The
 * base class adds the dispose pattern, a forward-only read overload and a guard for write support.
 */
using Checks;
using Soft.SDK;
using System;
using System.IO;

namespace Soft.VideoBase
{
    public abstract class FrameStream : IDisposable
    {
        public static readonly int MemStreamAdaputer = 2;

        public abstract bool CanRead { get; }

        public abstract bool CanSeek { get; }

        public abstract bool CanWrite { get; }

        public abstract int Capacity { get; }

        public abstract void Open();

        public abstract void Clear();

        public abstract void Close();

        public void Dispose()
        {
            // Runs the virtual cleanup hook with disposing set to true, then suppresses
            // finalization, following the standard IDisposable pattern.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public abstract bool Exist(int framePos);

        /// <summary>
        /// Subclasses can call this before writing; it goes to StateGuard.ThrowNotSupported when
        /// CanWrite is false.
        /// </summary>
        protected void EnsureWritable()
        {
            if (!CanWrite)
            {
                StateGuard.ThrowNotSupported();
            }
        }

        public FrameData Read(int position)
        {
            return Read(position, isReverse: false);
        }

        public abstract FrameData Read(int position, bool isReverse);

        public abstract int Seek(int offset, SeekOrigin origin);

        public abstract void Write(FrameData frameData);
    }
}
