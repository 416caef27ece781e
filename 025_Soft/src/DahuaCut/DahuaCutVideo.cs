/*
 * Cuts a byte range out of a video file by copying it straight into a new file. The DahuaSDK
 * player is used only to find key frames and the header length. Start opens the source on a free
 * port and turns the percent fields into byte offsets. It moves the start back to a key frame at
 * _startFrame and the end forward to the key frame after _endFrame when those lookups succeed. It
 * then copies the range in 102400-byte blocks, raising a progress event after each block. Finally
 * it closes and releases the port and reports _result through CutVideoOverEvent.
 */
using Soft.SDK;
using Soft.VideoBase;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DahuaCut
{
    internal class DahuaCutVideo : CutVideoAbstract
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            DahuaSDK.GetFreePort(ref this._port);
            DahuaSDK.OpenFile(this._port, this._fileName);
            // Pauses after opening; the key-frame queries below need the file already open on this
            // port.
            Thread.Sleep(500);
            try
            {
                // Each Start reports its own outcome: true unless the cut throws below.
                this._result = true;
                FileStream fileStream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                FileStream fileStream2 = new FileStream(this._saveFileName, FileMode.Create);
                // When the cut starts past the beginning, the source's header bytes are copied
                // first so the output still starts with a header. A cut from 0% copies from offset
                // 0 and already includes them.
                if (this._startPercent > 0f)
                {
                    int num = DahuaSDK.PLAY_GetFileHeadLength();
                    if (num == -1)
                    {
                        // A header length of -1 from the SDK is replaced by an assumed 102400
                        // bytes.
                        num = 102400;
                    }

                    byte[] array = new byte[num];
                    fileStream.Read(array, 0, array.Length);
                    fileStream2.Write(array, 0, array.Length);
                }

                byte[] array2 = new byte[102400L];
                // The percent fields are fractions of the file length: 0.25 of a 1,000,000-byte
                // file gives offset 250000.
                long num2 = (long)(fileStream.Length * this._startPercent);
                long num3 = (long)(fileStream.Length * this._endPercent);
                Thread.Sleep(100);
                DahuaSDK.PFRAME_POS data = default(DahuaSDK.PFRAME_POS);
                bool flag = DahuaSDK.PLAY_GetKeyFramePos(this._port, (uint)this._startFrame, 1, ref data);
                // The start moves to the key-frame position only when the cut does not begin at 0
                // and the lookup succeeded.
                if (this._startPercent > 0f & flag)
                {
                    num2 = (long)data.nFilePos;
                }

                Thread.Sleep(100);
                flag = DahuaSDK.PLAY_GetNextKeyFramePos(this._port, (uint)this._endFrame, 1, ref data);
                if (this._endPercent < 1f & flag)
                {
                    // The end only moves forward, to a key position past the percent-based end and
                    // within the file. A position at or before that end is ignored.
                    num3 = (((long)data.nFilePos > num3 && (long)data.nFilePos <= fileStream.Length) ? ((long)data.nFilePos) : num3);
                }

                // A zero start percent forces offset 0, whatever the key-frame lookup returned.
                if (this._startPercent == 0f)
                {
                    num2 = 0L;
                }

                // Block count is the range divided by 102400, rounded up: 300000 bytes gives 2
                // full blocks plus 1, so 3.
                int num4 = ((num3 - num2) % (long)array2.Length == 0L) ? ((int)((num3 - num2) / (long)array2.Length)) : ((int)((num3 - num2) / (long)array2.Length) + 1);
                fileStream.Seek(num2, SeekOrigin.Begin);
                int num5;
                for (int i = 0; i < num4; i++)
                {
                    // Abort sets _killProcess. The loop stops before the next block, and the final
                    // 100% event below is skipped.
                    if (this._killProcess)
                    {
                        break;
                    }

                    num5 = fileStream.Read(array2, 0, 102400);
                    if (i == num4 - 1)
                    {
                        // The last block is trimmed to the remainder: with 300000 bytes and 3
                        // blocks that is 300000 - 204800 = 95200.
                        num5 = (((num3 - num2) % (long)array2.Length == 0L) ? num5 : ((int)(num3 - num2 - (long)(array2.Length * (num4 - 1)))));
                    }

                    fileStream2.Write(array2, 0, num5);
                    array2.Initialize();
                    // Progress is the integer percent of blocks written: block 2 of 3 gives 66.
                    this._progress = (i + 1) * 100 / num4;
                    if (this.CutVideoProgressEvent != null)
                    {
                        this.CutVideoProgressEvent(this._progress);
                    }
                }

                fileStream.Flush();
                fileStream.Close();
                fileStream2.Flush();
                fileStream2.Close();
                if (!this._killProcess)
                {
                    this._progress = 100;
                    if (this.CutVideoProgressEvent != null)
                    {
                        this.CutVideoProgressEvent(this._progress);
                    }
                }
            }
            catch
            {
                // A missing or locked source or an unwritable target is reported as a failed cut.
                this._result = false;
            }

            // The port is closed and released after both success and failure, and only then is
            // completion reported.
            DahuaSDK.CloseFile(this._port);
            DahuaSDK.ReleasePort(this._port);
            if (this.CutVideoOverEvent != null)
            {
                this.CutVideoOverEvent(this._result);
            }
        }
    }
}
