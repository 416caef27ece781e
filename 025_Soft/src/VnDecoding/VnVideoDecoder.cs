/*
 * Plays a file through the SvacSDK VN_PLAY functions on a port taken in the constructor and passes
 * decoded frames to RawFrame. The file-reference callback is registered in Open, before the file
 * is opened, while the decode and file-end callbacks are registered in Start just before
 * VN_PLAY_Play. OnFileRefDone sets fileRefDone and raises OnSnaped, and Start raises OnSnaped
 * itself if that has already happened. The end of the file raises OnDecodeCompleted. Frame count,
 * file time and seeking go straight to the port, and Dispose frees it.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace VnDecoding
{
    [SupportSdkRule(typeof(VnVideoDecoder.VnSdkRule))]
    internal class VnVideoDecoder : VideoDecoderBase
    {
        internal class VnSdkRule : SdkRule
        {
            public override bool Support(string fileName, byte[] header)
            {
                // Support rests on one file-name substring, and the header conversion below has no
                // effect on the answer.
                if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416298)))
                {
                    return true;
                }
                Encoding.ASCII.GetString(header).ToUpper();
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VnVideoDecoder()
        {
            // VN_PLAY_GetPort fills port through ref. Dispose frees the port only when it is
            // non-negative.
            SvacSDK.VN_PLAY_GetPort(ref this.port);
            // All three delegates are created once and kept in fields so they stay reachable for
            // as long as the SDK may call them.
            this.decodeCallback = new SvacSDK.VNNetDecCallBack(this.OnDecodeFrame);
            this.fileRefDoneCallback = new SvacSDK.VNNetpFileRefDone(this.OnFileRefDone);
            this.fileEndCallback = new SvacSDK.VNNetpFileEnd(this.OnFileEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (this.port >= 0)
            {
                SvacSDK.VN_PLAY_FreePort(this.port);
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // The reference callback is registered before VN_PLAY_OpenFile so it is in place when
            // the file opens. fileRefDone is cleared only after a successful open.
            SvacSDK.VN_PLAY_SetFileRefCallBack(this.port, this.fileRefDoneCallback, 0);
            if (SvacSDK.VN_PLAY_OpenFile(this.port, fileName))
            {
                this.fileRefDone = false;
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName, ref int handle)
        {
            // The handle argument is ignored here, as are channel, flag and state in the next
            // overload.
            return this.Open(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName, ref int handle, int channel, bool flag, object state)
        {
            return this.Open(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Start()
        {
            base.SetPosition(0);
            // The decode and end callbacks are set on every Start, after the base position is
            // reset to 0.
            SvacSDK.VN_PLAY_SetDecCallBack(this.port, this.decodeCallback);
            SvacSDK.VN_PLAY_SetFileEndCallBack(this.port, this.fileEndCallback, 0);
            SvacSDK.VN_PLAY_Play(this.port, IntPtr.Zero);
            // Covers a reference pass that finished before this point. If it ends later,
            // OnFileRefDone raises OnSnaped instead.
            if (this.fileRefDone)
            {
                base.OnSnaped();
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            SvacSDK.VN_PLAY_Stop(this.port);
            base.SetPosition(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
            // Closes the file only; the port is kept until Dispose.
            SvacSDK.VN_PLAY_CloseFile(this.port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            return (int)SvacSDK.VN_PLAY_GetFileTotalFrames(this.port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // The SDK value is cast to int as given, without the division by 1000 that the SV
            // decoder applies.
            return (int)SvacSDK.VN_PLAY_GetFileTime(this.port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SetPosition(int position)
        {
            // An equal position returns early. Otherwise the int position goes to the SDK as a
            // frame number and the base position is updated.
            if (base.GetPosition() == position)
            {
                return position;
            }
            SvacSDK.VN_PLAY_SetCurrentFrameNum(this.port, position);
            base.SetPosition(position);
            return position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe void OnDecodeFrame(int decodePort, IntPtr buffer, int size, IntPtr frameInfo, int reserved1, int reserved2)
        {
            // Width, height and type are read directly through an unsafe pointer to
            // VNPlayer.FRAME_INFO in native memory.
            int width = (int)((VNPlayer.FRAME_INFO*)((void*)frameInfo))->nWidth;
            int height = (int)((VNPlayer.FRAME_INFO*)((void*)frameInfo))->nHeight;
            int nType = ((VNPlayer.FRAME_INFO*)((void*)frameInfo))->nType;
            ChromaType chroma;
            // Type 1 maps to UYVY, 3 to YV12 and 7 to RGB32, and any other type returns without
            // calling RawFrame. Code 3 maps to YV12 here, while the SV decoder maps it to I420.
            switch (nType)
            {
                case 1:
                    chroma = ChromaType.UYVY;
                    break;
                case 3:
                    chroma = ChromaType.YV12;
                    break;
                case 7:
                    chroma = ChromaType.RGB32;
                    break;
                default:
                    return;
            }
            this.RawFrame(buffer, width, height, size, chroma, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileRefDone(int refPort, int user)
        {
            // No delay is taken before setting the flag and raising OnSnaped, unlike the 100 ms
            // sleep in the SV decoder.
            this.fileRefDone = true;
            base.OnSnaped();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileEnd(int endPort, int user)
        {
            base.OnDecodeCompleted();
        }

        private SvacSDK.VNNetDecCallBack decodeCallback;

        private SvacSDK.VNNetpFileEnd fileEndCallback;

        private SvacSDK.VNNetpFileRefDone fileRefDoneCallback;

        /// <summary>
        /// This port is the SDK handle shared by every call. fileRefDone carries the reference-done
        /// state from OnFileRefDone to Start.
        /// </summary>
        private int port;

        private bool fileRefDone;
    }
}
