/*
 * Cuts a byte range from a video file using JVSSDK to locate key frames and read the header. The
 * player steps run in order: create, open, play, seek to and read the start key frame, then seek
 * to and read the end key frame. The header's frame count is patched to the cut's length. The
 * output gets the header and a zero block of the same size, twice, before the data. The player is
 * released before the range is copied in 102400-byte blocks with progress events, and
 * CutVideoOverEvent reports _result.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace JvsCut
{
    internal class JvsCutVideo : CutVideoAbstract
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override unsafe void Start()
        {
            // Each Start reports its own outcome: true unless the cut throws below.
            this._result = true;
            try
            {
                FileStream fileStream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                FileStream fileStream2 = new FileStream(this._saveFileName, FileMode.Create);
                byte[] array = new byte[102400L];
                long num = (long)(fileStream.Length * this._startPercent);
                long num2 = (long)(fileStream.Length * this._endPercent);
                // The frame count starts as the requested span and is replaced when the key-frame
                // lookups succeed.
                long num3 = (long)(this._endFrame - this._startFrame);
                this._port = (int)JVSSDK.JVSP_CreatePlayer();
                JVSSDK.JVSP_OpenFile(this._port, this._fileName);
                JVSSDK.JVSP_Play(this._port);
                Thread.Sleep(200);
                // Pauses after play and after each seek; the position query reads the player's
                // current key frame, so it must follow the seek.
                JVSSDK.JVSP_GotoKeyFrame(this._port, this._startFrame, true);
                Thread.Sleep(200);
                int num4 = 0;
                int num5 = 0;
                // On success, the start offset becomes the key position and num4 its frame index.
                // The count becomes _endFrame minus num4: end 200 with start key frame 96 gives
                // 104.
                if (JVSSDK.JVSP_GetKeyFramePos(this._port, ref this._startKeyPos, ref num4))
                {
                    num = (long)this._startKeyPos;
                    num3 = (long)(this._endFrame - num4);
                }

                JVSSDK.JVSP_GotoKeyFrame(this._port, this._endFrame, true);
                Thread.Sleep(200);
                // On success, the end offset becomes the end key position, and the count becomes
                // the gap between the two key-frame indices.
                if (JVSSDK.JVSP_GetKeyFramePos(this._port, ref this._endKeyPos, ref num5))
                {
                    num2 = (long)this._endKeyPos;
                    num3 = (long)(num5 - num4);
                }

                int num6 = sizeof(JVSSDK._JVS_HEADER);
                byte[] array2 = new byte[num6];
                array2.Initialize();
                // array3 stays all zero and is written after each header copy.
                byte[] array3 = new byte[num6];
                array3.Initialize();
                IntPtr intPtr = Marshal.AllocHGlobal(num6);
                bool flag = JVSSDK.JVSP_GetHeaderData(this._port, intPtr);
                // The buffer is copied before the result is checked; on failure the else branch
                // overwrites array2 from the file.
                Marshal.Copy(intPtr, array2, 0, num6);
                if (flag)
                {
                    // Patches i_total_frames in unmanaged memory and copies the patched header
                    // over array2.
                    JVSSDK._JVS_HEADER* ptr = (JVSSDK._JVS_HEADER*)(void*)intPtr;
                    ptr->i_total_frames = (uint)num3;
                    Marshal.Copy(intPtr, array2, 0, num6);
                }
                else
                {
                    // Fallback: reads the header from the source's first bytes and patches the
                    // frame count through a pinned pointer.
                    fileStream.Seek(0L, SeekOrigin.Begin);
                    fileStream.Read(array2, 0, num6);
                    fixed (byte* ptr2 = array2)
                    {
                        JVSSDK._JVS_HEADER* ptr3 = (JVSSDK._JVS_HEADER*)ptr2;
                        ptr3->i_total_frames = (uint)num3;
                    }
                }

                // Output layout is header, zeros, header, zeros, then data, so for a header of H
                // bytes the data starts at offset 4H.
                fileStream2.Write(array2, 0, num6);
                fileStream2.Write(array3, 0, num6);
                fileStream2.Write(array2, 0, num6);
                fileStream2.Write(array3, 0, num6);
                // The player is released before the copy, which reads the file directly.
                JVSSDK.JVSP_Stop(this._port);
                JVSSDK.JVSP_ReleasePlayer(this._port);
                // Block count is the byte range divided by 102400, rounded up.
                int num7 = ((num2 - num) % (long)array.Length == 0L) ? ((int)((num2 - num) / (long)array.Length)) : ((int)((num2 - num) / (long)array.Length) + 1);
                // Seeks explicitly because the header fallback may have moved the read position.
                fileStream.Seek(num, SeekOrigin.Begin);
                int num9;
                for (int i = 0; i < num7; i++)
                {
                    if (this._killProcess)
                    {
                        break;
                    }

                    num9 = fileStream.Read(array, 0, 102400);
                    if (i == num7 - 1)
                    {
                        // The last block is trimmed to the bytes left after the full blocks.
                        num9 = (((num2 - num) % (long)array.Length == 0L) ? num9 : ((int)(num2 - num - (long)(array.Length * (num7 - 1)))));
                    }

                    fileStream2.Write(array, 0, num9);
                    array.Initialize();
                    // Progress is integer percent of blocks written: 1 of 4 gives 25.
                    this._progress = (i + 1) * 100 / num7;
                    if (this.CutVideoProgressEvent != null)
                    {
                        this.CutVideoProgressEvent(this._progress);
                    }
                }

                fileStream.Flush();
                fileStream.Close();
                fileStream2.Flush();
                fileStream2.Close();
                // After an abort, the 100% event is skipped but the over event below still fires.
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
                // A missing source, a full disk or a player error is reported as a failed cut.
                this._result = false;
            }

            if (this.CutVideoOverEvent != null)
            {
                this.CutVideoOverEvent(this._result);
            }
        }
    }
}
