/*
 * Named time-unit constants and fixed TimeSpan values, plus extensions that give a TimeSpan's
 * length in microseconds and nanoseconds by scaling TotalMilliseconds.
 */
using System;
using System.Runtime.CompilerServices;

namespace Soft.Core.Extensions
{
    public static class TimeSpanExtensions
    {
        public const Int32 MillisecondsPerSecond = 1000;

        public const Double MicrosecondsPerMillisecond = 1000;

        public const Double NanosecondsPerMillisecond = 1000000;

        public const Double NanosecondsPerSecond = 1000000000;

        public static readonly TimeSpan InfiniteTimeSpan;

        public static readonly TimeSpan OneTick;

        public static readonly TimeSpan OneSecond;

        public static readonly TimeSpan OneMillisecond;

        public static readonly TimeSpan OneMicrosecond;


        [MethodImpl(MethodImplOptions.NoInlining)]
        static TimeSpanExtensions()
        {
            InfiniteTimeSpan = TimeSpan.FromMilliseconds(-1);
            OneTick = TimeSpan.FromTicks(1);
            OneSecond = TimeSpan.FromSeconds(1);
            // Negating the -1 ms infinite value gives +1 ms, so InfiniteTimeSpan must be set
            // first.
            OneMillisecond = InfiniteTimeSpan.Negate();
            // A tick is 100 ns, so ten ticks make one microsecond.
            OneMicrosecond = TimeSpan.FromTicks(10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double TotalMicroseconds(this TimeSpan ts)
        {
            // Scaling the fractional millisecond total keeps sub-millisecond ticks, e.g. 15 ticks
            // is 0.0015 ms, which gives 1.5 microseconds.
            var res = ts.TotalMilliseconds * MicrosecondsPerMillisecond;
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double TotalNanoseconds(this TimeSpan ts)
        {
            var res = ts.TotalMilliseconds * NanosecondsPerMillisecond;
            return res;
        }
    }
}
