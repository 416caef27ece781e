using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace Soft.VideoBase
{
    /// <summary>
    /// 帧池回调：取出的一帧（YV12）
    /// </summary>
    public delegate void FramePoolEventHandler(IntPtr yv12Buffer);

    /// <summary>
    /// 转帧池：解码线程放入的帧被复制进池，由池自己的线程按放入顺序逐帧交给回调（编码）。
    /// 池满时 AddFrame 等待，解码不会远远跑在编码前面；Stop 等池中的帧全部交完后结束线程。
    /// </summary>
    public class FramePool
    {
        private const int Capacity = 50;

        private BlockingCollection<byte[]> _frames;
        private Thread _thread;
        private FramePoolEventHandler _handler;

        /// <summary>
        /// 开启帧池线程
        /// </summary>
        public void Start(FramePoolEventHandler handler)
        {
            _handler = handler;
            _frames = new BlockingCollection<byte[]>(Capacity);
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// 放入一帧：复制 buffer 的 length 个字节，调用返回后 buffer 可以释放。池已停止时丢弃。
        /// </summary>
        public void AddFrame(IntPtr buffer, int length, int width, int height)
        {
            BlockingCollection<byte[]> frames = _frames;
            if (frames == null || frames.IsAddingCompleted)
                return;
            var data = new byte[length];
            Marshal.Copy(buffer, data, 0, length);
            try
            {
                frames.Add(data);
            }
            catch (InvalidOperationException)
            {
                // 等待期间池已停止
            }
        }

        /// <summary>
        /// 停止：不再接收新帧，池中的帧交完后线程结束
        /// </summary>
        public void Stop()
        {
            BlockingCollection<byte[]> frames = _frames;
            if (frames == null)
                return;
            frames.CompleteAdding();
            if (_thread != null && _thread != Thread.CurrentThread)
                _thread.Join();
        }

        private void Run()
        {
            IntPtr buffer = IntPtr.Zero;
            int size = 0;
            try
            {
                foreach (byte[] data in _frames.GetConsumingEnumerable())
                {
                    if (data.Length > size)
                    {
                        if (buffer != IntPtr.Zero)
                            Marshal.FreeHGlobal(buffer);
                        buffer = Marshal.AllocHGlobal(data.Length);
                        size = data.Length;
                    }
                    Marshal.Copy(data, 0, buffer, data.Length);
                    if (_handler != null)
                        _handler(buffer);
                }
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
