/*
 * Plays a video file through the native DaHua play library by pushing the file's bytes into it in
 * stream mode on a background thread, and passes decoded frames and end-of-file notices on to
 * delegates set by the caller. OpenFile must come first: it opens the file, gets a port, opens the
 * stream, registers the decode and file-end callbacks and starts playback. Play then starts a
 * thread that feeds the data in 3 KB chunks until the file ends or Stop sets the shared event. The
 * thread closes both the file and the native stream when it exits.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

namespace Soft.SDK
{
    public class DaHuaStreamControl
    {
        /// <summary>
        /// 图片回调函数
        /// </summary>
        /// <param name="yv12Buf"></param>
        /// <param name="bufSize"></param>
        /// <param name="frameInfo"></param>
        public delegate void ImageBackHandler(IntPtr yv12Buf, int bufSize, IntPtr frameInfo);
        /// <summary>
        /// 播放完成
        /// </summary>
        /// <param name="nPort"></param>
        /// <param name="user"></param>
        public delegate void FileEndHandler(int nPort, int user);
        /// <summary>
        /// Native code is given these delegates, so they are held in fields to keep the garbage
        /// collector from collecting them while the library can still call them.
        /// </summary>
        private DaHuaSDK.DecCallBack _decEvent;
        private DaHuaSDK.FileEnd _fileEEvent;

        public ImageBackHandler ImageBackEvent;
        public FileEndHandler FileEndEvent;

        private FileStream _fs;
        private ManualResetEvent _stopEvent = new ManualResetEvent(false);

        private Thread _playThread;
        /// <summary>
        /// Stays -1 until PLAY_GetFreePort fills it; every native call in this class uses this
        /// port.
        /// </summary>
        private int _lport = -1;


        /// <summary>
        /// 显示图片
        /// </summary>
        /// <param name="lPort"></param>
        /// <param name="buffer"></param>
        /// <param name="size"></param>
        /// <param name="frameInfo"></param>
        /// <param name="nUser"></param>
        /// <param name="reserved2"></param>
        /// <returns></returns>
        private bool DaHuaPlayDecCallBack(int lPort, IntPtr buffer, int size, IntPtr frameInfo, int nUser, int reserved2)
        {
            // The return value goes back to the native library: true only when a handler received
            // the frame.
            if (ImageBackEvent != null)
            {
                this.ImageBackEvent(buffer, size, frameInfo);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 播放完成
        /// </summary>
        /// <param name="nPort"></param>
        /// <param name="user"></param>
        private void OnFileEnd(int nPort, int user)
        {
            if (FileEndEvent != null)
            {
                FileEndEvent(nPort, user);
            }
        }

        /// <summary>
        /// 设置图片回调函数
        /// </summary>
        /// <param name="backEvent"></param>
        public void SetImageBack(ImageBackHandler backEvent)
        {
            ImageBackEvent = backEvent;
        }
        /// <summary>
        /// 设置播放完成回调函数
        /// </summary>
        /// <param name="endEvent"></param>
        public void SetFileEndBack(FileEndHandler endEvent)
        {
            FileEndEvent = endEvent;
        }

        /// <summary>
        /// 打开视频文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool OpenFile(string fileName)
        {
            bool ret = false;
            try
            {

                _fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);


                // Getting a port and opening the stream are checked; return values of the other
                // native calls are not, so a failure they report by a return code still returns true.
                if (!DaHuaSDK.PLAY_GetFreePort(ref _lport))
                {
                    _fs.Close();
                    return false;
                }
                DaHuaSDK.PLAY_SetStreamOpenMode(_lport, DaHuaSDK.STREAME_FILE);
                if (!DaHuaSDK.PLAY_OpenStream(_lport, IntPtr.Zero, 0, 921600))
                {
                    _fs.Close();
                    return false;
                }
                // The method is stored in the field before registration so that the registered
                // delegate stays alive as long as this object does.
                _decEvent = DaHuaPlayDecCallBack;
                DaHuaSDK.PLAY_SetDecCallBack(_lport, _decEvent);
                DaHuaSDK.PLAY_SetDecCBStream(_lport, DaHuaSDK.VIDEOSTREAM);
                _fileEEvent = OnFileEnd;
                DaHuaSDK.SetFileEndCallBack(_lport, _fileEEvent, 0);
                DaHuaSDK.PLAY_Play(_lport, IntPtr.Zero);
                ret = true;


            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            // The event is cleared so that a stop signal left by an earlier Stop does not end the
            // new thread at once.
            _stopEvent.Reset();
            _playThread = new Thread(StartWork);
            _playThread.Start();
        }
        /// <summary>
        /// GetFileTotalFrame
        /// </summary>
        /// <returns></returns>
        public int GetFileTotalFrame()
        {
            return DaHuaSDK.PLAY_GetFileTotalFrames(_lport);
        }
        /// <summary>
        /// 播放速率
        /// </summary>
        /// <returns></returns>
        public int GetPlayFrameRate()
        {
            return DaHuaSDK.PLAY_GetCurrentFrameRate(_lport);
        }
        /// <summary>
        /// 获取已播放时间
        /// </summary>
        /// <returns></returns>
        public int GetFileTotalTime()
        {
            return DaHuaSDK.PLAY_GetPlayedTime(_lport);
        }
        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            // Does nothing if Play was never called; otherwise Join blocks until the loop next
            // checks the event, which it does before each chunk.
            if (_playThread != null)
            {
                _stopEvent.Set();
                _playThread.Join();
                _playThread = null;
            }
        }

        /// <summary>
        /// 具体播放内容
        /// </summary>
        private void StartWork()
        {
            byte[] buffer = new byte[1024 * 3];
            // The first 236 bytes are skipped only when the file is longer than that; a shorter
            // file is read from its start.
            int headSize = 236;
            if (_fs.Length > headSize)
            {
                _fs.Seek(headSize, SeekOrigin.Begin);
            }
            while (true)
            {
                // The 1 ms wait both checks for a stop request and paces the loop before each
                // read.
                if (_stopEvent.WaitOne(1))
                {
                    break;
                }
                int size = _fs.Read(buffer, 0, buffer.Length);
                // A read of zero bytes means end of file; the loop ends and the cleanup below
                // runs.
                if (size == 0) break;
                {
                    // The full 3072-byte block is allocated, but only the bytes actually read are
                    // copied and passed on; the block is freed after each chunk.
                    IntPtr pBuffer = Marshal.AllocHGlobal((int)buffer.Length);
                    Marshal.Copy(buffer, 0, pBuffer, size);
                    if (!DaHuaSDK.PLAY_InputData(_lport, pBuffer, size))
                    {
                        // A rejected chunk is read again on the next pass: for example, reading
                        // 3072 bytes from position 236 moves to 3308, and seeking back -3072
                        // returns to 236.
                        _fs.Seek(-size, SeekOrigin.Current);
                        Thread.Sleep(10);
                    }
                    Marshal.FreeHGlobal(pBuffer);
                }
            }
            // Cleanup runs on both stop and end of file, so the stream is closed and OpenFile must
            // be called again before another Play.
            _fs.Close();
            _fs.Dispose();
            DaHuaSDK.PLAY_Stop(_lport);
            DaHuaSDK.PLAY_CloseStream(_lport);
        }
    }
}
