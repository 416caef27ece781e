/*
 * Lets the host play a file through the HanBang2SDK player within the VideoDecoderBase contract.
 * Open has the library write a port into m_nPort and registers three callbacks on it: decoding
 * with YV12 output, index completed and file ended. isIndexCompleted is shared by
 * OnIndexCompleted, which sets it, Open and Dispose, which clear it, and Start, which replays
 * OnSnaped when indexing finished before playback began. OnDecode forwards only video frames whose
 * buffer length equals the YV12 size.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace HanBang2Decoders
{
    /// <summary>
    /// 韩邦2解码
    /// </summary>
    [SupportSdkRule(typeof(HanBang2Decoder.HanBang2SdkRule))]
    class HanBang2Decoder : VideoDecoderBase
    {
        /// <summary>
        /// Holds -1 until Open, where HB_PLAY2_OpenFile writes the library's port through ref.
        /// </summary>
        private int m_nPort;
        /// <summary>
        /// The callback delegates are created once in the constructor and kept in fields, so the
        /// same objects stay referenced for as long as they are registered.
        /// </summary>
        private HanBang2SDK.PHB_PLAY2_DECODE_PROC m_PHB_PLAY2_DECODE_PROC;
        private HanBang2SDK.PHB_PLAY2_FILE_ENDED_PROC m_OnEndOfFile;
        private HanBang2SDK.PHB_PLAY2_FILE_INDEX_COMPLETED_PROC m_IndexCompleteCallback;
        /// <summary>
        /// Set by OnIndexCompleted and cleared by Open and Dispose; Start reads it.
        /// </summary>
        private bool isIndexCompleted;
        public HanBang2Decoder()
            : base()
        {
            m_nPort = -1;
            m_PHB_PLAY2_DECODE_PROC = OnDecode;
            m_IndexCompleteCallback = OnIndexCompleted;
            m_OnEndOfFile = OnEndOfFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            isIndexCompleted = false;
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // The library fills m_nPort through ref, and 0 means success. Any other code makes
            // Open return false, and no callbacks are registered.
            int nRet = HanBang2SDK.HB_PLAY2_OpenFile(ref m_nPort, fileName);

            if (nRet == 0)
            {
                // Requests YV12 pixel output, the only layout OnDecode accepts, with no user data.
                HanBang2SDK.HB_PLAY2_RegisterDecodeCallback(m_nPort,
                    HanBang2SDK.HBPLAY2_PIXEL_YV12, m_PHB_PLAY2_DECODE_PROC, IntPtr.Zero);
                HanBang2SDK.HB_PLAY2_RegisterFileIndexCompletedCallback(m_nPort, m_IndexCompleteCallback, IntPtr.Zero);
                HanBang2SDK.HB_PLAY2_RegisterFileEndedCallback(m_nPort, m_OnEndOfFile, IntPtr.Zero);
                // Clears the flag so that index state left from an earlier file cannot make Start
                // raise OnSnaped.
                isIndexCompleted = false;
                return true;
            }
            else
            {
                return false;
            }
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
            base.SetPosition(0);
            HanBang2SDK.HB_PLAY2_Play(m_nPort);
            // If indexing finished before Start, OnSnaped is raised again now that playback has
            // begun.
            if (isIndexCompleted)
            {
                this.OnSnaped();
            }
            // Sets the playback speed to 4 after Play has been called.
            HanBang2SDK.HB_PLAY2_SetSpeed(m_nPort, 4f);
            return 0;
        }

        /// <summary>
        /// This override is empty and does not call base.Pause, so pause requests have no effect on
        /// this decoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Pause(bool pause)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            HanBang2SDK.HB_PLAY2_Stop(m_nPort);
            base.SetPosition(0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            HanBang2SDK.HB_PLAY2_Close(m_nPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            // The native return code is ignored, so if the call does not write the count, 0 is
            // returned.
            int nFrameCount = 0;
            HanBang2SDK.HB_PLAY2_GetFileVideoFrameCount(m_nPort, ref nFrameCount);
            return nFrameCount;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            // Always reports a frame rate of 0.
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            int nTime = 0;
            // The library writes the duration through ref. It is divided by 1000 with integer
            // division, so 90500 becomes 90.
            HanBang2SDK.HB_PLAY2_GetFileDuration(m_nPort, ref nTime);
            nTime /= 1000;
            return nTime;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int SetPosition(int pos)
        {
            if (GetPosition() != pos)
            {
                // Each real seek blocks the calling thread for 100 ms before calling the library.
                System.Threading.Thread.Sleep(100);
                // Seeks by frame index. A nonzero result returns -1 and leaves the base position
                // as it was.
                int nRet = HanBang2SDK.HB_PLAY2_SeekByIndex(m_nPort, (uint)pos);
                if (nRet != 0)
                {
                    return -1;
                }
                base.SetPosition(pos);
                return pos;
            }

            return pos;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private unsafe void OnDecode(int nPort, IntPtr pFrame, IntPtr pUserData)
        {
            HanBang2SDK.HBPLAY2_FRAME_TYPE type;
            int iWidth;
            int iHeight;
            IntPtr pBuf;
            uint iBufLen;

            // Copies the HBPLAY2_FRAME out of native memory with an unsafe pointer cast.
            HanBang2SDK.HBPLAY2_FRAME frame = *((HanBang2SDK.HBPLAY2_FRAME*)pFrame.ToPointer());
            type = frame.FrameType;

            // Drops audio and unknown frames. Every other frame type is read through the union's
            // video member below.
            if (type == HanBang2SDK.HBPLAY2_FRAME_TYPE.HBPLAY2_FRAME_TYPE_AUDIO
                || type == HanBang2SDK.HBPLAY2_FRAME_TYPE.HBPLAY2_FRAME_TYPE_UNKNOWN)
            {
                return;
            }

            iWidth = frame.u.frameVideo.nWidth;
            iHeight = frame.u.frameVideo.nHeight;
            pBuf = frame.u.frameVideo.pBuffer;
            iBufLen = frame.u.frameVideo.dwBufferLength;

            // Passes on only buffers of exactly YV12 size. For 1920x1080 that is 1920*1080*3/2 =
            // 3110400 bytes, and a buffer of any other length is dropped.
            if (iBufLen != (iWidth * iHeight * 3) / 2)
            {
                return;
            }

            this.RawFrame(pBuf, iWidth, iHeight, (int)iBufLen, ChromaType.YV12, 0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnIndexCompleted(int nPort, IntPtr pUserData)
        {
            // The flag is set before OnSnaped, so a later Start sees that indexing has finished.
            isIndexCompleted = true;
            this.OnSnaped();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEndOfFile(int port, IntPtr user)
        {
            this.OnDecodeCompleted();
        }
        internal class HanBang2SdkRule : SdkRule
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool Support(string file, byte[] header)
            {
                // Accepts the file when its name contains either string built by
                // CodeUtils.StringNew; when neither matches, the rule returns false.
                if (file.Contains(CodeUtils.StringNew("8f6f2d"))
                    || file.Contains(CodeUtils.StringNew("86682d")))
                {
                    return true;
                }

                String sHeader = Encoding.ASCII.GetString(header);
                sHeader = sHeader.ToUpper();
                return false;
            }
        }
    }
}
