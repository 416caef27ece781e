using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Checks;
using Soft.VideoBase;

namespace Storage
{
    /// <summary>
    /// 以临时文件保存帧数据的帧队列（VideoPlayer 不用内存队列时）：按帧号读写，最多保存 Capacity 帧
    /// </summary>
    public class FileFrameStream : FrameStream
    {
        private class Entry
        {
            public long Offset;
            public int Size, Width, Height;
            public ChromaType ChromaType;
            public long TimeStamp;
        }

        private const int DefaultCapacity = 100;
        private readonly SortedDictionary<int, Entry> _entries = new SortedDictionary<int, Entry>();
        private string _path;
        private FileStream _file;
        // The frame handed out last; readers do not dispose what a frame stream returns, so it is freed on the next read.
        private FrameData _last;

        public override bool CanRead
        {
            get { return _file != null; }
        }

        public override bool CanSeek
        {
            get { return _file != null; }
        }

        public override bool CanWrite
        {
            get { return _file != null && _entries.Count < DefaultCapacity; }
        }

        public override int Capacity
        {
            get { return DefaultCapacity; }
        }

        public override void Open()
        {
            if (_file != null)
                return;
            _path = Path.GetTempFileName();
            _file = new FileStream(_path, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);
        }

        public override void Clear()
        {
            _entries.Clear();
            if (_file != null)
                _file.SetLength(0);
        }

        public override void Close()
        {
            _entries.Clear();
            if (_last != null)
                _last.Dispose();
            _last = null;
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override bool Exist(int framePos)
        {
            return _entries.ContainsKey(framePos);
        }

        public override FrameData Read(int position, bool isReverse)
        {
            if (_file == null)
                StateGuard.ThrowNotReadable();
            Entry entry;
            if (!_entries.TryGetValue(position, out entry))
            {
                Clear();
                return null;
            }
            // Frames more than MemStreamAdaputer behind the read direction are dropped to make room.
            List<int> old = new List<int>();
            foreach (int number in _entries.Keys)
            {
                if (isReverse ? number > position + MemStreamAdaputer : number < position - MemStreamAdaputer)
                    old.Add(number);
            }
            foreach (int number in old)
                _entries.Remove(number);
            byte[] data = new byte[entry.Size];
            _file.Position = entry.Offset;
            _file.Read(data, 0, data.Length);
            FrameData frame = new FrameData(IntPtr.Zero, entry.Size, entry.Width, entry.Height, entry.ChromaType);
            Marshal.Copy(data, 0, frame.Buffer, data.Length);
            frame.FrameNumber = position;
            frame.TimeStamp = entry.TimeStamp;
            if (_last != null)
                _last.Dispose();
            _last = frame;
            return frame;
        }

        public override int Seek(int offset, SeekOrigin origin)
        {
            return 0;
        }

        public override void Write(FrameData frameData)
        {
            if (!CanWrite)
                StateGuard.ThrowNotWritable();
            if (_entries.Count == 0)
                _file.SetLength(0);
            byte[] data = new byte[frameData.Size];
            Marshal.Copy(frameData.Buffer, data, 0, data.Length);
            Entry entry = new Entry { Offset = _file.Length, Size = data.Length, Width = frameData.Width, Height = frameData.Height, ChromaType = frameData.ChromaType, TimeStamp = frameData.TimeStamp };
            _file.Position = entry.Offset;
            _file.Write(data, 0, data.Length);
            _entries[frameData.FrameNumber] = entry;
        }
    }
}
