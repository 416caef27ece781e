/*
 * Lets the host open, play, seek and receive decoded frames from a file through the native H64SDK
 * player, within the VideoDecoderBase contract. Every native call uses the integer port in
 * mGvplayPort. Port numbers come from a static table of 128 slots that all instances share under
 * one lock. Open loads the file and then registers the index-complete callback, and Start
 * registers the decode callback before playing. Decoded frames arrive in OnDecCallBack, which maps
 * the native pixel type to a ChromaType and passes the buffer to RawFrame.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Linq;
using System.Text;

namespace GVPlayDecoders
{
    /// <summary>
    /// The attribute ties this decoder to the nested GVPlaySdkRule, whose Support method judges a
    /// file by its name.
    /// </summary>
    [SupportSdkRule(typeof(GVPlayDecoder.GVPlaySdkRule))]
    class GVPlayDecoder : VideoDecoderBase
    {
        /// <summary>
        /// 图像回调
        /// </summary>
        private H64SDK.GVPlayDecCallBack m_DecCallBack;
        /// <summary>
        /// 文件索引完成回调
        /// </summary>
        private H64SDK.GVPlayFileRefCallBack m_FileRefCallBack;
        /// <summary>
        /// 播放通道
        /// </summary>
        private int mGvplayPort;
        /// <summary>
        /// Slot table indexed by port number: a non-null entry means that port is held by the
        /// stored player object. The static constructor creates it with 128 entries.
        /// </summary>
        private static readonly object[] instance;
        /// <summary>
        /// Guards every read and write of the instance table in AllocSvprPort and FreeSvprPort.
        /// </summary>
        private static readonly object lockerAlloc;
        /// <summary>
        /// 分配 svprPort
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int AllocSvprPort(object player)
        {
            // Holding the lock makes finding and claiming a slot one step, so two threads cannot
            // both take the same empty slot.
            lock (GVPlayDecoder.lockerAlloc)
            {
                // Scans upward from slot 0 and claims the lowest free index; with slots 0 and 1
                // held and slot 2 free, it returns 2.
                for (int i = 0; i < 128; i++)
                {
                    if (GVPlayDecoder.instance[i] == null)
                    {
                        GVPlayDecoder.instance[i] = player;
                        return i;
                    }
                }
            }
            // Reached only when all 128 slots are held. The -1 result is the no-port value that
            // Dispose skips through its >= 0 test.
            return -1;
        }
        /// <summary>
        /// 释放 svprPort
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FreeSvprPort(int port)
        {
            lock (GVPlayDecoder.lockerAlloc)
            {
                int num = port;
                // The bounds check turns -1 or any out-of-range port into a no-op instead of an
                // IndexOutOfRangeException.
                if (num >= 0 && num < GVPlayDecoder.instance.Length)
                {
                    GVPlayDecoder.instance[num] = null;
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only a non-negative port is released, so a -1 from a failed allocation is never
            // passed on.
            if (this.mGvplayPort >= 0)
            {
                GVPlayDecoder.FreeSvprPort(this.mGvplayPort);
            }
            // The base class is disposed only after the port slot has been released.
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // GVPlay_OpenFile returns a bool. The index callback is registered only after the file
            // has opened, with 0 as its user value.
            if (H64SDK.GVPlay_OpenFile(this.mGvplayPort, fileName))
            {
                H64SDK.GVPlay_SetFileRefCallBack(this.mGvplayPort, this.m_FileRefCallBack, 0);
                return true;
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string filename, ref int port)
        {
            // The port argument is ignored and left unchanged; this overload simply opens the file
            // by name.
            return this.Open(filename);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string filename, ref int port, int x_auth, bool skip, object secretKey)
        {
            // Ignores the port, x_auth, skip and secretKey arguments and behaves the same as
            // Open(fileName).
            return this.Open(filename);
        }
        /// <summary>
        /// 开始播放
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int Start()
        {
            // Resets the base position to frame 0 and registers the decode callback before Play,
            // so frames can reach OnDecCallBack once playback starts.
            base.SetPosition(0);
            H64SDK.GVPlay_SetDecCallBack(this.mGvplayPort, this.m_DecCallBack);
            H64SDK.GVPlay_Play(this.mGvplayPort, IntPtr.Zero);
            // Returns 0 whatever the native calls did.
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            // Stops the native player first, then resets the base position to frame 0.
            H64SDK.GVPlay_Stop(this.mGvplayPort);
            base.SetPosition(0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            // Closes only the file. The port slot stays held until Dispose frees it.
            H64SDK.GVPlay_CloseFile(this.mGvplayPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            // The native frame count is cast straight to int.
            return (int)H64SDK.GVPlay_GetFileTotalFrames(this.mGvplayPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            int fc = GetFrameCount();
            int ft = GetFileTime();

            // Falls back to 24 fps when either value is 0, which avoids dividing by zero. For
            // example, a file shorter than one second gives ft == 0 after GetFileTime truncates
            // it.
            if (ft == 0 || fc == 0)
            {
                return 24.0f;
            }
            else
            {
                // The count is converted to float before dividing, so 1500 frames over 61 s
                // gives about 24.59.
                return (float)fc / ft;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // Divides the native file time by 1000 with integer division, so 61999 becomes 61.
            return (int)(H64SDK.GVPlay_GetFileTime(mGvplayPort) / 1000);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int SetPosition(int pos)
        {
            // When the base already reports pos, no native seek is made and pos is returned
            // unchanged.
            if (GetPosition() != pos)
            {
                // Turns the frame number into a fraction of the file for GVPlay_SetPlayPos; for
                // example, pos 300 in a 1200-frame file gives 0.25.
                float curFrame = (float)pos / (float)this.GetFrameCount();
                H64SDK.GVPlay_SetPlayPos(this.mGvplayPort, curFrame);
                // Reads back the frame the player actually reached. That number, which may differ
                // from pos, is stored in the base and returned.
                uint uiPos = H64SDK.GVPlay_GetCurrentFrameNum(this.mGvplayPort);
                base.SetPosition((int)uiPos);
                return (int)uiPos;
            }
            else
            {
                return pos;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private unsafe void OnDecCallBack(int nPort, IntPtr pBuf, int nBufLen, IntPtr pFrameInfo, int pUserDara, int nReserved2)
        {
            // Copies FRAME_INFO out of native memory through an unsafe pointer cast, so pFrameInfo
            // must be valid while the callback runs.
            H64SDK.FRAME_INFO frame = *((H64SDK.FRAME_INFO*)pFrameInfo.ToPointer());

            // Only YV12, UYVY and RGB32 frames are passed on; frames of any other type are dropped
            // here.
            if ((frame.nType != (uint)H64SDK.EN_DATE_TYPE.DATA_TYPE_YV12) &&
                (frame.nType != (uint)H64SDK.EN_DATE_TYPE.DATA_TYPE_UYVY) &&
                (frame.nType != (uint)H64SDK.EN_DATE_TYPE.DATA_TYPE_RGB32))
            {
                return;
            }

            int iWidth = (int)frame.nWidth;
            int iHeight = (int)frame.nHeight;
            int type = (int)frame.nType;
            ChromaType ct;

            switch (type)
            {
                case (int)H64SDK.EN_DATE_TYPE.DATA_TYPE_UYVY:
                    ct = ChromaType.UYVY;
                    break;
                case (int)H64SDK.EN_DATE_TYPE.DATA_TYPE_YV12:
                    ct = ChromaType.YV12;
                    break;
                case (int)H64SDK.EN_DATE_TYPE.DATA_TYPE_RGB32:
                    ct = ChromaType.RGB32;
                    break;
                // After the filter above this branch is never taken, but it gives ct a definite
                // value, which the compiler requires.
                default:
                    ct = ChromaType.YV12;
                    break;
            }

            // Hands the native buffer and its reported length to RawFrame without copying them
            // here.
            this.RawFrame(pBuf, iWidth, iHeight, nBufLen, ct, 0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFileRefCallBack(int nPort, int reserved)
        {
            // When the player reports that the file index is complete, OnSnaped is raised.
            this.OnSnaped();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEndOfFile(int port, int user)
        {
            // Passes the end of the file on to the base through OnDecodeCompleted.
            this.OnDecodeCompleted();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static GVPlayDecoder()
        {
            // Creates the 128-slot table and its lock once, before any instance can allocate or
            // free a port.
            instance = new object[128];
            lockerAlloc = new object();
        }
        internal class GVPlaySdkRule : SdkRule
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool Support(string file, byte[] header)
            {
                // Accepts the file when its name contains either string built by
                // CodeUtils.StringNew. string.Contains compares ordinally, so the match is
                // case-sensitive.
                if (file.Contains(CodeUtils.StringNew("8P6U2P"))
                    || file.Contains(CodeUtils.StringNew("0P6U2P")))
                {
                    return true;
                }

                // When neither string is in the name, the rule returns false.
                String sHeader = Encoding.ASCII.GetString(header);
                sHeader = sHeader.ToUpper();
                return false;
            }
        }
    }

}
