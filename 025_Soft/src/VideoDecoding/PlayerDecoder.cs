/*
 * Decodes video files through the CLSSDK player. Open creates a player on a port and registers the
 * decodeCallback field to receive decoded data. HandleDecodedFrame unpacks each DecAVInfo, keeps
 * only type 0 data and passes it to the base class as I420 frames. Start plays the file at
 * fast-forward level 2, and Stop stops and deletes the player. CodecSupportRule claims a file by
 * its name alone.
 */
namespace VideoDecoding
{
    using Soft.SDK;
    using Soft.VideoBase;
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;

    [SupportSdkRule(typeof(PlayerDecoder.CodecSupportRule))]
    internal class PlayerDecoder : VideoDecoderBase
    {
        /// <summary>
        /// Returned by TC_CreatePlayerFromFile; a negative value means the open failed.
        /// </summary>
        private int playerPort;
        /// <summary>
        /// Set by a successful Open and cleared by Start, so every later Start opens the file
        /// again.
        /// </summary>
        private bool isOpened;
        private CLSSDK.delegateGetDceAu decodeCallback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleDecodeCompleted(int port, int param)
        {
            base.OnDecodeCompleted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleSnapped(int port, int param)
        {
            base.OnSnaped();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleDecodedFrame(int port, IntPtr data)
        {
            CLSSDK.DecAVInfo decAVInfo = default(CLSSDK.DecAVInfo);
            decAVInfo.FromIntPtr(data);
            // Data whose iType is not 0 is dropped.
            if (decAVInfo.iType != 0) return;
            int iWidth = decAVInfo.iWidth;
            int iHeight = decAVInfo.iHeight;
            base.RawFrame(decAVInfo.pucData, iWidth, iHeight, decAVInfo.iDataLen, ChromaType.I420);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            return CLSSDK.TC_GetFrameRate(this.playerPort);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            int frameCount = this.GetFrameCount();
            int num2 = (int) this.GetFrameRate();
            // Whole seconds from the frame count and the rate truncated to an integer: 750 frames
            // at 25 fps gives 30. If either value is zero or negative, the result is 0.
            return ((frameCount > 0) && (num2 > 0)) ? (frameCount / num2) : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            int num = CLSSDK.TC_GetFrameCount(this.playerPort);
            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string fileName)
        {
            int videoType = 0;
            int audioType = 0;
            this.playerPort = CLSSDK.TC_CreatePlayerFromFile(IntPtr.Zero, fileName, 0, 0, ref videoType, 0, ref audioType);
            if (this.playerPort >= 0)
            {
                this.isOpened = true;
                this._fileName = fileName;
                CLSSDK.TC_RegisterNotifyGetDecAV(this.playerPort, this.decodeCallback, false);
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SetPosition(int nPos)
        {
            // The native seek is skipped when the position is already nPos; the requested position
            // is returned either way.
            if (base.GetPosition() != nPos)
            {
                CLSSDK.TC_SeekEx(this.playerPort, nPos);
                base.SetPosition(nPos);
            }
            return nPos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Start()
        {
            base.SetPosition(0);
            // Returns 1 if the reopen fails and 0 once playback has started.
            if (!this.isOpened && !this.Open(this._fileName))
            {
                return 1;
            }
            CLSSDK.TC_Play(this.playerPort);
            CLSSDK.TC_FastForward(this.playerPort, 2);
            this.isOpened = false;
            base.OnSnaped();
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            // The player is deleted here, so the port is stale until a later Start or Open creates
            // a new one.
            CLSSDK.TC_Stop(this.playerPort);
            CLSSDK.TC_DeletePlayer(this.playerPort);
            base.SetPosition(0);
        }

        internal class CodecSupportRule : SdkRule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool Support(string fileName, byte[] headData)
            {
                // Only the file name decides support; the header bytes do not affect the result.
                if (fileName.Contains("2.264"))
                {
                    return true;
                }
                Encoding.ASCII.GetString(headData).ToUpper();
                return false;
            }
        }
    }
}
