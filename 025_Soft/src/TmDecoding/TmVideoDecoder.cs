/*
 * Plays a file through a TMSDK player handle and forwards each decoded YUV buffer to RawFrame as
 * YV12. The constructor creates the player and the decode delegate. Open registers that delegate
 * on the player and then opens the file, and Start rewinds the base position, starts playback and
 * raises OnSnaped at once. Seeking scales the integer position into a float play position, and
 * Dispose releases the player handle.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace TmDecoding
{
    [SupportSdkRule(typeof(TmVideoDecoder.TmSdkRule))]
    internal class TmVideoDecoder : VideoDecoderBase
    {
        internal class TmSdkRule : SdkRule
        {
            public override bool Support(string fileName, byte[] header)
            {
                // One file-name substring decides support, and the header bytes never change the
                // result.
                if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(416388)))
                {
                    return true;
                }
                Encoding.ASCII.GetString(header).ToUpper();
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TmVideoDecoder()
        {
            // PB_IniPlayer fills player through ref. Dispose later compares it with IntPtr.Zero to
            // decide whether to release it.
            TMSDK.PB_IniPlayer(ref this.player, IntPtr.Zero, true);
            // The delegate is kept in a field so it stays reachable while the native player may
            // call it.
            this.decodeCallback = new TMSDK.CALLBACK_DECODE_YUV_DATA(this.OnDecodeYuvData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (this.player != IntPtr.Zero)
            {
                TMSDK.PB_Release(ref this.player);
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            // The decode callback is registered before the file opens, and again on each Open. A
            // failed open returns false without setting isOpened.
            TMSDK.PB_RegDecodeDataCallBack(this.player, this.decodeCallback);
            if (TMSDK.PB_OpenFile(this.player, fileName, true) >= 0)
            {
                this.isOpened = true;
                this._fileName = fileName;
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName, ref int handle)
        {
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
            TMSDK.PB_Play(this.player);
            // OnSnaped is raised right after PB_Play, without waiting for any reference-done
            // notice.
            base.OnSnaped();
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            TMSDK.PB_Stop(this.player);
            base.SetPosition(0);
        }

        /// <summary>
        /// Close leaves the player and file untouched; only Dispose releases the player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            long info1 = 0L;
            long frameCount = 0L;
            int info3 = 0;
            int info4 = 0;
            // Only the second out value from PB_GetFileInfo is used. The long frame count is
            // truncated to int, so counts above int.MaxValue wrap.
            TMSDK.PB_GetFileInfo(this.player, ref info1, ref frameCount, ref info3, ref info4);
            return (int)frameCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SetPosition(int position)
        {
            // An equal position skips the SDK call. Otherwise the position is scaled by 1/10000,
            // so 2500 becomes 0.25 and 10000 becomes 1.0.
            if (base.GetPosition() != position)
            {
                float playPosition = (float)position / 10000f;
                TMSDK.PB_SetPlayPosition(this.player, playPosition);
                base.SetPosition(position);
            }
            return position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDecodeYuvData(IntPtr handle, IntPtr buffer, IntPtr reserved1, IntPtr reserved2, int width, int height, int pitch, IntPtr user)
        {
            // The size assumes 4:2:0 planar data, meaning a full luma plane plus two quarter-size
            // chroma planes: 1920 by 1080 gives 3110400 bytes.
            this.RawFrame(buffer, width, height, width * height * 3 / 2, ChromaType.YV12, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileRefDone(int refPort, int user)
        {
            base.OnSnaped();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileEnd(int endPort, int user)
        {
            base.OnDecodeCompleted();
        }

        private TMSDK.CALLBACK_DECODE_YUV_DATA decodeCallback;

        private IntPtr player;

        private bool isOpened;
    }
}
