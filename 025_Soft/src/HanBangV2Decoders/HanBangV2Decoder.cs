/*
 * Lets the host play a file through the HanBangV2SDK library within the VideoDecoderBase contract.
 * Open takes the port returned by OpenFileEx and registers a decode callback with YUV 4:2:0 output
 * and an index callback, both held as delegate fields. Start plays and raises OnSnaped at once,
 * and OnIndexCompleted raises it again when the library reports its index. OnDecCallBack skips
 * zero-size frames and forwards the rest to RawFrame as YV12.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Linq;
using System.Text;

namespace HanBangV2Decoders
{
    [SupportSdkRule(typeof(HanBangV2Decoder.HanBangV2SdkRule))]
    class HanBangV2Decoder : VideoDecoderBase
    {
        private int m_nPort;
        private HanBangV2SDK.DecCBFun DecCallBack;
        private HanBangV2SDK.IndexCBFun pfnIdxCBFun;
        /// <summary>
        /// Creates each callback delegate once, so the same object that is registered stays
        /// referenced by this decoder.
        /// </summary>
        public HanBangV2Decoder()
        {
            m_nPort = -1;
            DecCallBack = new HanBangV2SDK.DecCBFun(OnDecCallBack);
            pfnIdxCBFun = new HanBangV2SDK.IndexCBFun(OnIndexCompleted);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Adds nothing to the base disposal and makes no native call on m_nPort.
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // Only a positive port counts as success. On 0 or a negative value Open returns false,
            // and m_nPort keeps that value.
            m_nPort = HanBangV2SDK.OpenFileEx(fileName);

            if (m_nPort > 0)
            {
                // Requests OUT_FMT_YUV_420 output with a null user pointer and 0 as the extra
                // argument.
                HanBangV2SDK.SetDecCallBackEx(m_nPort, DecCallBack, IntPtr.Zero, 0, HanBangV2SDK.OUT_FMT_YUV_420);
                HanBangV2SDK.SetIndexInfoCallBack(m_nPort, pfnIdxCBFun, 0);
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
            // Sets play option 0 to 0 before Play is called.
            HanBangV2SDK.SetPlayOption(m_nPort, 0, 0);
            HanBangV2SDK.Play(m_nPort, IntPtr.Zero);

            // Raises OnSnaped right after Play without waiting for OnIndexCompleted.
            this.OnSnaped();
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            HanBangV2SDK.Stop(m_nPort);
            base.SetPosition(0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            HanBangV2SDK.CloseFile(m_nPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            return (int)HanBangV2SDK.GetFileTotalFrames(m_nPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            // Returns the library's current frame rate as it is.
            return HanBangV2SDK.GetCurrFrameRate(m_nPort);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // Casts the native file time to int without scaling it.
            return (int)HanBangV2SDK.GetFileTime(m_nPort);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int SetPosition(int pos)
        {
            // Seeks only when the base position differs from pos. The native result is not
            // checked, and the requested pos is returned either way.
            if (GetPosition() != pos)
            {
                HanBangV2SDK.SetCurrentFrameNum(m_nPort, pos);
                base.SetPosition(pos);
            }
            return pos;

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private unsafe void OnDecCallBack(int nPort, IntPtr pBuf, int nBufLen, IntPtr pFrameInfo, IntPtr pUserDara, int nReserved2)
        {
            HanBangV2SDK.HB_FRAME_INFO frame = *((HanBangV2SDK.HB_FRAME_INFO*)pFrameInfo.ToPointer());

            int iWidth = (int)frame.width;
            int iHeight = (int)frame.height;

            // Frames whose frame info reports a zero width or height are dropped.
            if (iHeight == 0 || iWidth == 0)
            {
                return;
            }

            // Every remaining frame is labelled YV12, whatever its frame info says.
            this.RawFrame(pBuf, iWidth, iHeight, nBufLen, ChromaType.YV12, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnIndexCompleted(int identifier, int userData)
        {
            // When the library reports its index, OnSnaped is raised.
            this.OnSnaped();
        }

        internal class HanBangV2SdkRule : SdkRule
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool Support(string file, byte[] header)
            {
                // Accepts the file when its name contains either string built by
                // CodeUtils.StringNew; otherwise the rule returns false.
                if (file.Contains(CodeUtils.StringNew("8f6f2d")) || file.Contains(CodeUtils.StringNew("86682d")))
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
