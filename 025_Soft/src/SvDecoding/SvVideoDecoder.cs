/*
 * Plays a file through the SV playback SDK on an integer port and turns each decoded frame into a
 * RawFrame call on the base decoder. Open hands the file to the port and clears fileRefDone. Start
 * rewinds the base position, registers the decode, file-reference and file-end callbacks, and
 * begins playback. From then on the SDK drives the rest: decoded frames go to OnDecodeFrame, the
 * end of the reference pass sets fileRefDone and raises OnSnaped, and the end of the file raises
 * OnDecodeCompleted. Position and timing queries read straight from the port, and Dispose frees
 * it.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace SvDecoding
{
    /// <summary>
    /// Ties this decoder to SvSdkRule, whose Support method checks the file name.
    /// </summary>
    [SupportSdkRule(typeof(SvVideoDecoder.SvSdkRule))]
    internal class SvVideoDecoder : VideoDecoderBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // A negative port means none is held, so only a non-negative port is freed, and this
            // happens before base cleanup.
            if (this.port >= 0)
            {
                SvSDK.SV_PlaySdk_FreePort(this.port);
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // fileRefDone is reset only on a successful open, so Start on the new file waits for
            // OnFileRefDone again instead of reusing the previous file's flag.
            if (SvSDK.SV_PlaySdk_OpenFile(this.port, fileName))
            {
                this.fileRefDone = false;
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName, ref int handle)
        {
            // The handle argument is ignored, as are the extra arguments of the next overload, so
            // every overload ends in Open(string).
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
            // The callbacks are registered before SV_PlaySdk_Play so they are already in place
            // when playback begins.
            SvSDK.SV_PlaySdk_SetDecCallBack(this.port, this.decodeCallback, 0);
            SvSDK.SV_PlaySdk_SetFileRefCallBack(this.port, this.fileRefDoneCallback, 0);
            SvSDK.SV_PlaySdk_SetFileEndCallBack(this.port, this.fileEndCallback, 0);
            SvSDK.SV_PlaySdk_Play(this.port, IntPtr.Zero);
            // If the reference pass finished by the time Play returns, OnSnaped is raised here.
            // Otherwise OnFileRefDone raises it later, so both paths can fire for one file.
            if (this.fileRefDone)
            {
                base.OnSnaped();
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            SvSDK.SV_PlaySdk_Stop(this.port);
            base.SetPosition(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
            // Only the file is closed; the port stays allocated until Dispose.
            SvSDK.SV_PlaySdk_CloseFile(this.port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            return SvSDK.SV_PlaySdk_GetFileTotalFrames(this.port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            // Divides the frame count by GetFileTime: 250 frames over a time of 10 gives 25.0. A
            // zero time returns 0 instead of the infinity or NaN that float division would give.
            int fileTime = this.GetFileTime();
            if (fileTime != 0)
            {
                return (float)this.GetFrameCount() / (float)fileTime;
            }
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // Integer division truncates, so an SDK duration of 2500 becomes 2.
            return SvSDK.SV_PlaySdk_GetFileDuration(this.port) / 1000;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SetPosition(int position)
        {
            // An unchanged position skips the SDK call. Otherwise base.Pause(false) is called
            // before the seek, and the cast to uint turns a negative position into a large frame
            // number.
            if (base.GetPosition() != position)
            {
                base.Pause(false);
                SvSDK.SV_PlaySdk_SetCurrentFrameNum(this.port, (uint)position);
                base.SetPosition(position);
            }
            return position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDecodeFrame(int decodePort, IntPtr buffer, int size, IntPtr frameInfo, int reserved)
        {
            SvSDK.SV_FRAME_INFO sv_FRAME_INFO = default(SvSDK.SV_FRAME_INFO);
            // Frame metadata is read from the native pointer, and frames that report zero width or
            // height are dropped without reaching RawFrame.
            sv_FRAME_INFO.FromIntPtr(frameInfo);
            if (sv_FRAME_INFO.width == 0 || sv_FRAME_INFO.height == 0)
            {
                return;
            }
            ChromaType chroma;
            // Type codes 1, 3, 4 and 7 map to UYVY, I420, YV12 and RGB32. Any other code is still
            // passed on and treated as I420.
            switch (sv_FRAME_INFO.type)
            {
                case 1:
                    chroma = ChromaType.UYVY;
                    break;
                case 3:
                    chroma = ChromaType.I420;
                    break;
                case 4:
                    chroma = ChromaType.YV12;
                    break;
                case 7:
                    chroma = ChromaType.RGB32;
                    break;
                default:
                    chroma = ChromaType.I420;
                    break;
            }
            // The buffer goes on with the SDK's own size, not one computed from width and height.
            this.RawFrame(buffer, sv_FRAME_INFO.width, sv_FRAME_INFO.height, size, chroma, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileRefDone(int refPort, int user)
        {
            // Blocks the calling thread for 100 ms before marking the file as referenced and
            // raising OnSnaped.
            Thread.Sleep(100);
            this.fileRefDone = true;
            base.OnSnaped();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileEnd(int endPort, int user)
        {
            base.OnDecodeCompleted();
        }

        /// <summary>
        /// The delegates are held in fields so they stay reachable while the native SDK holds their
        /// function pointers, because a collected delegate cannot be called back safely.
        /// </summary>
        private SvSDK.SV_DecodeCallBack decodeCallback;

        private SvSDK.SV_FileRefDoneCallBack fileRefDoneCallback;

        private SvSDK.SV_FileEndCallback fileEndCallback;

        /// <summary>
        /// The SDK port handle used by every call. Dispose treats a negative value as no port.
        /// </summary>
        private int port;

        private bool fileRefDone;

        internal class SvSdkRule : SdkRule
        {
            public override bool Support(string fileName, byte[] header)
            {
                // Support depends on the file name alone and matches any of four substrings. The
                // header bytes never change the result.
                if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416314)) || fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416334)) || fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416348)) || fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416362)))
                {
                    return true;
                }
                Encoding.ASCII.GetString(header).ToUpper();
                return false;
            }
        }
    }
}
