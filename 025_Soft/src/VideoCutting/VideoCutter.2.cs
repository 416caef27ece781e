/*
 * Cuts a span of a video file by copying raw bytes from the source into a new file, after writing
 * a header whose frame count is set to the length of the cut. A player from the SDK is opened
 * briefly to seek to the start and end frames and read the byte positions of their key frames. If
 * a query fails, the code falls back to byte positions taken as a fraction of the file length and
 * a count taken from the frame numbers. The byte range is then copied in fixed chunks, with
 * progress reported after each chunk, and the over event reports whether the cut succeeded.
 */
namespace VideoCutting
{
    using Soft.SDK;
    using Soft.VideoBase;
    using System;
    using System.Runtime.CompilerServices;

    internal class VideoCutter : CutVideoAbstract
    {
        /// <summary>
        /// 0x19000 is 102,400 bytes per chunk.
        /// </summary>
        private const long BufferSize = 0x19000L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override unsafe void Start()
        {
            // If this check returns false, nothing runs, no event fires and _result keeps its
            // earlier value.
            if (Strings.StringTable.I39sVA895b(336))
            {
                // Each Start reports its own outcome: true unless the cut throws below.
                this._result = true;
                try
                {
                    // The source is shared for ReadWrite so it can be read while another stream
                    // writes it; FileMode.Create truncates any existing output.
                    System.IO.FileStream stream = new System.IO.FileStream(this._fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    System.IO.FileStream stream2 = new System.IO.FileStream(this._saveFileName, System.IO.FileMode.Create);
                    byte[] buffer = new byte[BufferSize];
                    // Fallback bounds, for example a 1,000,000-byte file with _startPercent 0.25
                    // starts at byte 250,000.
                    long num = (long)(stream.Length * this._startPercent);
                    long num2 = (long)(stream.Length * this._endPercent);
                    long num3 = this._endFrame - this._startFrame;
                    this._port = JVS801SDK.JVSP_CreatePlayer(true);
                    JVS801SDK.JVSP_OpenFile(this._port, this._fileName);
                    JVS801SDK.JVSP_Play(this._port);
                    // Waits 200 ms after playing and after each seek before the key-frame position
                    // is queried.
                    System.Threading.Thread.Sleep(200);
                    JVS801SDK.JVSP_GotoKeyFrame(this._port, this._startFrame, true);
                    System.Threading.Thread.Sleep(200);
                    int pnRelPos = 0;
                    int nHeadPos = 0;
                    // If both queries succeed, the frame count is the difference of their second
                    // outputs, for example 400 − 100 = 300.
                    bool flag = JVS801SDK.JVSP_GetKeyFramePos(this._port, ref this._startKeyPos, ref pnRelPos);
                    if (flag)
                    {
                        num = this._startKeyPos;
                        num3 = this._endFrame - pnRelPos;
                    }
                    JVS801SDK.JVSP_GotoKeyFrame(this._port, this._endFrame, true);
                    System.Threading.Thread.Sleep(200);
                    flag = JVS801SDK.JVSP_GetKeyFramePos(this._port, ref this._endKeyPos, ref nHeadPos);
                    if (flag)
                    {
                        num2 = this._endKeyPos;
                        num3 = nHeadPos - pnRelPos;
                    }
                    int rbDst = sizeof(JVS801SDK._JVS_HEADER);
                    byte[] buffer2 = new byte[rbDst];
                    buffer2.Initialize();
                    IntPtr hglobal = System.Runtime.InteropServices.Marshal.AllocHGlobal(rbDst);
                    flag = JVS801SDK.JVSP_GetHeaderData(this._port, hglobal);
                    // The header comes from the player if it can supply one; otherwise the first
                    // header-sized bytes of the source are read. In both cases i_total_frames is
                    // overwritten with the cut's frame count.
                    if (flag)
                    {
                        JVS801SDK._JVS_HEADER* pointer = (JVS801SDK._JVS_HEADER*)((void*)hglobal);
                        pointer->i_total_frames = (uint)num3;
                        System.Runtime.InteropServices.Marshal.Copy(hglobal, buffer2, 0, rbDst);
                    }
                    else
                    {
                        stream.Seek(0L, System.IO.SeekOrigin.Begin);
                        stream.Read(buffer2, 0, rbDst);
                        fixed (byte* numRef = buffer2)
                        {
                            byte* numPtr2 = numRef;
                            JVS801SDK._JVS_HEADER* header2 = (JVS801SDK._JVS_HEADER*)numPtr2;
                            header2->i_total_frames = (uint)num3;
                        }
                    }
                    // The patched header is written twice in a row before any video bytes.
                    stream2.Write(buffer2, 0, rbDst);
                    stream2.Write(buffer2, 0, rbDst);
                    // The player is released here; the copy below uses only the two file streams.
                    JVS801SDK.JVSP_Stop(this._port);
                    JVS801SDK.JVSP_ReleasePlayer(this._port);
                    // Number of chunks, rounded up: a 250,000-byte range is 2 × 102,400 with
                    // 45,200 bytes left over, so 3 chunks.
                    int num5 = ((num2 - num) % buffer.LongLength) == 0L ? ((int)((num2 - num) / buffer.LongLength)) : (((int)((num2 - num) / buffer.LongLength)) + 1);
                    stream.Seek(num, System.IO.SeekOrigin.Begin);
                    int num9 = 0;
                    int num6 = 0;
                    while (num6 < num5)
                    {
                        // Cancelling leaves a partial output file, skips the final 100% report and
                        // still reports _result as true.
                        if (this._killProcess)
                        {
                            break;
                        }
                        num9 = stream.Read(buffer, 0, 0x19000);
                        if (num6 == (num5 - 1))
                        {
                            // The last chunk is cut down to the remainder, 45,200 bytes in the
                            // example above; when the range divides evenly, the full read count is
                            // kept.
                            num9 = ((num2 - num) % buffer.LongLength) == 0L ? num9 : ((int)((num2 - num) - (buffer.LongLength * (num5 - 1))));
                        }
                        stream2.Write(buffer, 0, num9);
                        buffer.Initialize();
                        // Integer percent after each chunk: with 3 chunks it reports 33, 66, then
                        // 100.
                        this._progress = ((num6 + 1) * 100) / num5;
                        if (this._cutVideoProgressEvent != null)
                        {
                            this._cutVideoProgressEvent(this._progress);
                        }
                        num6++;
                    }
                    stream.Flush();
                    stream.Close();
                    stream2.Flush();
                    stream2.Close();
                    if (!this._killProcess)
                    {
                        this._progress = 100;
                        if (this._cutVideoProgressEvent != null)
                        {
                            this._cutVideoProgressEvent(this._progress);
                        }
                    }
                }
                catch
                {
                    // A missing source, a full disk or a player error is reported as a failed cut.
                    this._result = false;
                }
                // Fires after success, failure or cancellation, but only when the check at the top
                // passed.
                if (this._cutVideoOverEvent != null)
                {
                    this._cutVideoOverEvent(this._result);
                }
            }
        }
    }
}
