/*
 * Lets the host play a file through HieSDK's MP4Play functions within the VideoDecoderBase
 * contract. The constructor locks a port and Dispose unlocks it, so each instance keeps one port
 * across Open and Close. Open registers the file-reference callback before opening the file, and
 * Start registers the decode callback before playing. isFresh records that the reference pass has
 * finished, so Start can raise OnSnaped when the pass ended earlier. OnDecCallBack maps the native
 * frame type to a ChromaType, falling back to I420.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Linq;
using System.Text;

namespace HieDecoders
{
    /// <summary>
    /// 合亿
    /// </summary>
    [SupportSdkRule(typeof(HieDecoder.HieSdkRule))]
    class HieDecoder : VideoDecoderBase
    {
        /// <summary>
        /// 合亿文件
        /// </summary>
        private int port;
        /// <summary>
        /// Delegate fields are created in the constructor, so the same objects stay referenced
        /// while they are registered.
        /// </summary>
        private HieSDK.DecCBFun pFnDecCB; 
        private HieSDK.pFileRefDone pFnFileRefDone;
        /// <summary>
        /// Set by OnPlayFileRefDone, cleared by Open and Dispose, and read by Start.
        /// </summary>
        private bool isFresh = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HieDecoder()
            : base()
        {
            // Starts at -1 so that Dispose skips unlocking if MP4Play_LockNewPort never writes a
            // port.
            port = -1;

            // Locks a port once, for the whole life of this instance, rather than once per file.
            HieSDK.MP4Play_LockNewPort(ref port);
            pFnDecCB = OnDecCallBack;
            pFnFileRefDone = OnPlayFileRefDone;
        }
        /// <summary>
        /// 析构
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Unlocks only a port that was actually obtained, then clears the flag before the base
            // disposal runs.
            if (port >= 0)
            {
                HieSDK.MP4Play_UnlockPort(port);
            }

            isFresh = false;
            base.Dispose(disposing);
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // Clears the flag and registers the reference callback before MP4Play_OpenFile, so the
            // callback is in place by the time the file opens.
            isFresh = false;
            HieSDK.MP4Play_SetFileRefCallBack(port, pFnFileRefDone, 0);

            if (HieSDK.MP4Play_OpenFile(port, fileName))
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string filename, ref int port)
        {
            return Open(filename);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string filename, ref int port, int x_auth, bool skip, object secretKey)
        {
            return Open(filename);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int Start()
        {
            // Registers the decode callback on each Start, before the position reset and Play.
            HieSDK.MP4Play_SetDecCallBackUser(port, pFnDecCB, 0);
            base.SetPosition(0);
            HieSDK.MP4Play_Play(port, IntPtr.Zero);

            // If the reference pass finished before Start, OnSnaped is raised again now that
            // playback has begun.
            if (isFresh)
            {
                this.OnSnaped();
            }
            return 0;
        }
        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="pause"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Pause(bool pause)
        {
            // Only forwards to the base; nothing is sent to the native player.
            base.Pause(pause);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            HieSDK.MP4Play_Stop(port);
            base.SetPosition(0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            HieSDK.MP4Play_CloseFile(port);
        }
        /// <summary>
        /// 获得总帧数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            // Returns the native total frame count directly.
            return HieSDK.MP4Play_GetFileTotalFrames(port);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            return HieSDK.MP4Play_GetCurrentFrameRate(port);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // Returns the native file time without scaling it.
            return HieSDK.MP4Play_GetFileTime(port);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int SetPosition(int pos)
        {
            // Seeks only when the base position differs from pos. It calls base.Pause(false)
            // first, and the native seek result is not checked.
            if (GetPosition() != pos)
            {
                base.Pause(false);
                HieSDK.MP4Play_SetCurrentFrameNum(port, pos);
                base.SetPosition(pos);
                return pos;
            }

            return pos;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDecCallBack(int nPort, IntPtr pBuf, int nBufLen, IntPtr pFrameInfo, int pUserDara, int nReserved2)
        {
            int iWidth;
            int iHeight;
            int type;
            // FromIntPtr fills a managed FRAME_INFO from the native pointer, so this callback
            // needs no unsafe code.
            HieSDK.FRAME_INFO info = new HieSDK.FRAME_INFO();
            info.FromIntPtr(pFrameInfo);

            iWidth = info.nWidth;
            iHeight = info.nHeight;
            type = info.nType;

            // Frames with a zero width or height are dropped before the type mapping.
            if (iWidth == 0 || iHeight == 0)
            {
                return;
            }

            ChromaType ct;

            switch (type)
            {
                case (int)HieSDK.EN_DATE_TYPE.DATA_TYPE_YV12:
                    ct = ChromaType.YV12;
                    break;
                case (int)HieSDK.EN_DATE_TYPE.DATA_TYPE_UYVY:
                    ct = ChromaType.UYVY;
                    break;
                case (int)HieSDK.EN_DATE_TYPE.DATA_TYPE_RGB32:
                    ct = ChromaType.RGB32;
                    break;
                // Unlike the filter in GVPlayDecoder, an unrecognised type is still forwarded
                // here, labelled I420.
                default:
                    ct = ChromaType.I420;
                    break;
            }

            this.RawFrame(pBuf, iWidth, iHeight, nBufLen, ct, 0);
        }
        /// <summary>
        /// 文件索引解析完成
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPlayFileRefDone(int nPort, int user)
        {
            // The flag is set before OnSnaped, so a Start that comes later replays the snapshot
            // event.
            isFresh = true;
            this.OnSnaped();
        }
        /// <summary>
        /// 播放完毕
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEndOfFile(int port, IntPtr user)
        {
            // Passes the end of the file on to the base through OnDecodeCompleted.
            this.OnDecodeCompleted();
        }
        /// <summary>
        /// 判断是否能播放
        /// </summary>
        internal class HieSdkRule : SdkRule
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool Support(string file, byte[] header)
            {
                // Accepts the file only when its name contains the single string built by
                // CodeUtils.StringNew; otherwise the rule returns false.
                if (file.Contains(CodeUtils.StringNew("8P6U2P2h00Pe")))
                {
                    return true;
                }

                string sHeader = Encoding.ASCII.GetString(header);
                sHeader = sHeader.ToUpper();
                return false;
            }
        }
    }
}
