/*
 * Copies a byte range, chosen only by the start and end percent, from the source to the target
 * with no player SDK. When the cut starts past 0, the first 102400 bytes of the source are
 * prefixed as a fixed header. Both streams are disposed by using blocks, even if a step throws. A
 * progress event follows each block, a final 100% follows unless aborted, and CutVideoOverEvent
 * always reports _result.
 */
using Soft.SDK;
using Soft.VideoBase;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace PlainFileCut
{
    internal class PlainFileCutVideo : CutVideoAbstract
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            try
            {
                // Each Start reports its own outcome: true unless the cut throws below.
                this._result = true;
                using (FileStream fileStream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (FileStream fileStream2 = new FileStream(this._saveFileName, FileMode.Create))
                    {
                        // The header prefix is always 102400 bytes here. The Seek below resets the
                        // position this read moves.
                        if (this._startPercent > 0f)
                        {
                            int num = 102400;
                            byte[] array = new byte[num];
                            fileStream.Read(array, 0, array.Length);
                            fileStream2.Write(array, 0, array.Length);
                        }

                        byte[] array2 = new byte[102400L];
                        // Offsets are fractions of the length: 0.1 of 1,000,000 bytes is 100000.
                        long num2 = (long)(fileStream.Length * this._startPercent);
                        long num4 = (long)(fileStream.Length * this._endPercent);
                        // A zero start percent forces offset 0.
                        if (this._startPercent == 0f)
                        {
                            num2 = 0L;
                        }

                        // Block count rounds the range up to whole 102400-byte blocks: 250000
                        // bytes gives 3.
                        int num5 = ((num4 - num2) % (long)array2.Length == 0L) ? ((int)((num4 - num2) / (long)array2.Length)) : ((int)((num4 - num2) / (long)array2.Length) + 1);
                        fileStream.Seek(num2, SeekOrigin.Begin);
                        for (int i = 0; i < num5; i++)
                        {
                            // Abort sets _killProcess; copying stops before the next block.
                            if (this._killProcess)
                            {
                                break;
                            }

                            int num6 = fileStream.Read(array2, 0, 102400);
                            // The last block is cut to the remainder; for 250000 bytes that is
                            // 250000 - 2*102400 = 45200, or to what was read if that is less.
                            if (i == num5 - 1)
                            {
                                num6 = (((num4 - num2) % (long)array2.Length == 0L) ? num6 : Math.Min(num6, (int)(num4 - num2 - (long)(array2.Length * (num5 - 1)))));
                            }

                            fileStream2.Write(array2, 0, num6);
                            array2.Initialize();
                            // Integer percent of blocks written, raised after every block.
                            this._progress = (i + 1) * 100 / num5;
                            if (this.CutVideoProgressEvent != null)
                            {
                                this.CutVideoProgressEvent(this._progress);
                            }
                        }

                        fileStream.Flush();
                        fileStream.Close();
                        fileStream2.Flush();
                        fileStream2.Close();
                    }
                }

                // Runs after both streams are disposed. An aborted cut gets no 100% event.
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

            // Sits outside the try, so success and failure are both reported.
            if (this.CutVideoOverEvent != null)
            {
                this.CutVideoOverEvent(this._result);
            }
        }
    }
}
