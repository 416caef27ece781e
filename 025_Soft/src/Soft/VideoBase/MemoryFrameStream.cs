/*
 * Keeps a sliding window of video frames in memory, where array slot i holds frame number
 * _baseFrame + i, so callers read and write by absolute frame number. Open must run before Read or
 * Write, and the first Write sizes the array from that frame's Size and the queue budget. Close
 * sets capacity back to zero, so the next Write sizes the array again. Write stores clones and
 * restarts the window when a frame lands outside it. Read and ForceFree slide the window, and
 * every frame dropped by sliding, clearing or disposing is disposed.
 */
namespace Soft.VideoBase
{
    using System;

    public class MemoryFrameStream : FrameStream
    {
        /// <summary>
        /// Slot i holds the frame numbered _baseFrame + i, or null when that frame is not stored;
        /// frames need not be contiguous.
        /// </summary>
        private FrameData[] _frameArray;
        private int _capacity;
        private bool _canRead = false;
        private bool _canWrite = false;
        /// <summary>
        /// Counts non-null slots, not the highest used index; CanWrite compares it with _capacity
        /// to detect a full buffer.
        /// </summary>
        private int _length;
        /// <summary>
        /// Starts at -1, meaning unset, which makes Write take the first frame's number as the
        /// base.
        /// </summary>
        private int _baseFrame;
        /// <summary>
        /// Queue budget later multiplied by 1024 * 1024 in InitMem and divided by the frame size.
        /// </summary>
        private int _maxQueueSize;
        /// <summary>
        /// Distance from either end of the window that triggers a slide in Read; set by InitMem to
        /// roughly capacity / 2.2.
        /// </summary>
        private int _minReverseFrame;

        public int Length
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._length;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MemoryFrameStream() : this(60)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MemoryFrameStream(int size)
        {
            this._baseFrame = -1;
            // Clamping to 10..500 keeps 500 * 1024 * 1024 = 524,288,000 within int range, so the
            // product in InitMem cannot overflow.
            if (size > 500)
                size = 500;
            if (size < 10)
                size = 10;
            this._maxQueueSize = size;
        }

        public override bool CanRead
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._canRead;
            }
        }

        public override bool CanSeek
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._canRead;
            }
        }

        public override bool CanWrite
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Stays false before the first Write, because _capacity is 0 until InitMem runs,
                // and also whenever every slot is filled.
                return this._canWrite && this._length < this._capacity;
            }
        }

        public override int Capacity
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._capacity;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Open()
        {
            this._canRead = true;
            this._canWrite = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            this.Clear();
            this._canRead = false;
            this._canWrite = false;
            // With capacity at zero, the next Write calls InitMem again and allocates a fresh
            // array sized for that frame.
            this._capacity = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ForceFree(int position)
        {
            // Releases frames before position so that position ends up at slot MemStreamAdaputer.
            // Example: base 100, position 120 gives index 20; the first 20 - MemStreamAdaputer
            // slots are disposed and the rest move down.
            int index1 = position - this._baseFrame;
            if (index1 > this._capacity)
                return;
            // When num is zero or negative, nothing is freed, and the early return below leaves
            // the window unmoved.
            int num = index1 - FrameStream.MemStreamAdaputer;
            for (int index2 = 0; index2 < num; ++index2)
            {
                if (this._frameArray.Length <= index2)
                {
                    Console.WriteLine(StringTable2.StringTable2.Get(413178), this._frameArray.Length, num, index2);
                    continue;
                }
                if (this._frameArray[index2] == null)
                    continue;
                this._frameArray[index2].Dispose();
                this._frameArray[index2] = null;
                --this._length;
            }
            if (num <= 0)
                return;
            // Ascending order is required, because each destination slot was either just freed or
            // already emptied as an earlier source, so no live frame is overwritten.
            for (int index2 = 0; index2 < this._capacity - num; ++index2)
            {
                if (this._frameArray.Length <= num + index2)
                {
                    Console.WriteLine(StringTable2.StringTable2.Get(413288), this._frameArray.Length, num + index2);
                    continue;
                }
                if (this._frameArray[num + index2] == null)
                    continue;
                this._frameArray[index2] = this._frameArray[num + index2];
                this._frameArray[num + index2] = null;
            }
            // Advancing the base by the shift keeps slot i mapped to frame _baseFrame + i.
            this._baseFrame += num;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override FrameData Read(int position, bool isReverse)
        {
            this.ReadableCheck();
            int index = position - this._baseFrame;
            // A position outside the window empties the whole buffer and returns null, so the
            // caller refills the window from that frame.
            if (index >= this._capacity || index < 0)
            {
                if (this._length > 0)
                    this.Clear();
                return null;
            }
            FrameData frameData;
            if (!isReverse)
            {
                // While at least _minReverseFrame slots remain ahead of the requested frame, it is
                // returned in place. Example: capacity 20 gives _minReverseFrame 9, so indexes
                // 0..11 read directly.
                if (this._capacity - index >= this._minReverseFrame)
                {
                    frameData = this._frameArray[index];
                }
                else
                {
                    // Near the end, the window slides forward: frames below num1 are disposed and
                    // the rest shift down by num1, so the requested frame lands at
                    // MemStreamAdaputer.
                    int num1 = index - FrameStream.MemStreamAdaputer;
                    for (int index1 = 0; index1 < num1; ++index1)
                    {
                        if (this._frameArray[index1] != null)
                        {
                            this._frameArray[index1].Dispose();
                            this._frameArray[index1] = null;
                            --this._length;
                        }
                    }
                    for (int index1 = 0; index1 < this._capacity - num1; ++index1)
                    {
                        if (this._frameArray[num1 + index1] != null)
                        {
                            this._frameArray[index1] = this._frameArray[num1 + index1];
                            this._frameArray[num1 + index1] = null;
                        }
                    }
                    this._baseFrame += num1;
                    // The slot read here is where the requested frame sits after the shift; it is
                    // null if that frame was never written.
                    frameData = this._frameArray[FrameStream.MemStreamAdaputer];
                }
            }
            else if (index < this._minReverseFrame && this._baseFrame > 0 && this._length == this._capacity)
            {
                // Reverse reading near the start of a full window that is not at base 0 slides the
                // window backward. Frames more than MemStreamAdaputer past the requested one are
                // disposed first to make room at the top.
                for (int index1 = index + 1 + FrameStream.MemStreamAdaputer; index1 < this._capacity; ++index1)
                {
                    if (this._frameArray[index1] != null)
                    {
                        this._frameArray[index1].Dispose();
                        this._frameArray[index1] = null;
                        --this._length;
                    }
                }
                // Descending order is needed, because destinations lie above sources and the slots
                // being filled were freed by the loop above or already moved.
                for (int index1 = index + FrameStream.MemStreamAdaputer; index1 >= 0; --index1)
                {
                    if (this._frameArray[index1] != null)
                    {
                        this._frameArray[this._capacity - index + index1 - 1 - FrameStream.MemStreamAdaputer] = this._frameArray[index1];
                        this._frameArray[index1] = null;
                    }
                }
                // Example: capacity 20 and index 3 give a shift of 16 - MemStreamAdaputer, so the
                // requested frame moves to slot 19 - MemStreamAdaputer and the freed low slots can
                // take earlier frames.
                this._baseFrame -= this._capacity - index - 1 - FrameStream.MemStreamAdaputer;
                frameData = this._frameArray[this._capacity - 1 - FrameStream.MemStreamAdaputer];
            }
            else
                frameData = this._frameArray[index];
            return frameData;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Write(FrameData frameData)
        {
            this.ReadableCheck();
            // The first written frame's Size fixes the capacity for the whole open period.
            if (this._capacity == 0)
                this.InitMem(frameData.Size);
            try
            {
                // A full buffer makes this throw. The frame is then logged and dropped, even one
                // that would only replace an existing slot, until a Read, ForceFree or Clear frees
                // space.
                this.WriteableCheck();
            }
            catch (Exception ex)
            {
                Soft.Logging.SoftLogger.Logger.Error(StringTable2.StringTable2.Get(413392) + ex.Message);
                return;
            }
            // An empty buffer rebases on the incoming frame, so its first frame always lands in
            // slot 0.
            if (this._length == 0 || this._baseFrame == -1)
                this._baseFrame = frameData.FrameNumber;
            int num = frameData.FrameNumber - this._baseFrame;
            // Frames one or two behind the base are ignored rather than restarting the window.
            // Example: base 100 skips frames 99 and 98, but frame 97 clears the buffer and rebases
            // to 97.
            if (num == -1 || num == -2)
                return;
            if (num < 0 || num >= this._capacity)
            {
                this.Clear();
                this._baseFrame = frameData.FrameNumber;
            }
            else
            {
                int index = frameData.FrameNumber - this._baseFrame;
                // Rewriting a frame number already stored disposes the old copy first, so _length
                // counts it once.
                if (index >= 0 && this._frameArray[index] != null)
                {
                    this._frameArray[index].Dispose();
                    this._frameArray[index] = null;
                    --this._length;
                }
            }
            int index1 = frameData.FrameNumber - this._baseFrame;
            // A clone is stored, so the buffer owns and later disposes its copy independently of
            // the caller's frame.
            this._frameArray[index1] = frameData.Clone();
            ++this._length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Exist(int framePos)
        {
            // This only tests the window range; the slot may still be null, in which case Read
            // returns null.
            int index = framePos - this._baseFrame;
            return index >= 0 && index < this._capacity;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            for (int index = 0; index < this._capacity; ++index)
            {
                if (this._frameArray[index] != null)
                {
                    this._frameArray[index].Dispose();
                    this._frameArray[index] = null;
                }
            }
            // Capacity, the array and _baseFrame are kept. Write rebases anyway once _length is
            // zero.
            this._length = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._canRead = false;
                this._canWrite = false;
                // Every slot is visited: the stored frames can sit at any index below capacity.
                for (int index = 0; index < this._capacity; ++index)
                {
                    if (this._frameArray[index] != null)
                    {
                        this._frameArray[index].Dispose();
                        this._frameArray[index] = null;
                    }
                }
                this._baseFrame = 0;
                this._length = 0;
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadableCheck()
        {
            if (!this._canRead)
                Checks.StateGuard.ThrowNotReadable();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteableCheck()
        {
            if (!this.CanWrite)
                Checks.StateGuard.ThrowNotWritable();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int Seek(int offset, System.IO.SeekOrigin origin)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitMem(int singleSize)
        {
            // Example: budget 60 and singleSize 1,000,000 give 62,914,560 / 1,000,000 = 62 slots,
            // capped at 100 and raised to at least 6. A singleSize of 0 throws
            // DivideByZeroException.
            this._capacity = Math.Min(this._maxQueueSize * 1024 * 1024 / singleSize, 100);
            this._capacity = Math.Max(this._capacity, 6);
            // For 62 slots, 62 / 2.2 = 28.18 truncates to 28; the floor of 1 applies only to very
            // small capacities.
            this._minReverseFrame = Math.Max((int)(this._capacity / 2.2f), 1);
            this._frameArray = new FrameData[this._capacity];
        }
    }
}
