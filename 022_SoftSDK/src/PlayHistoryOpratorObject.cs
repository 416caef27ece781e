/*
 * Groups the player, stream and play-control native handles for one history playback.
 */
using System;

namespace Soft.SDK
{
    public class PlayHistoryOpratorObject
    {
        public IntPtr playHD = IntPtr.Zero;
        public IntPtr streamHD = IntPtr.Zero;
        public IntPtr playcontrolHD = IntPtr.Zero;
    }
}
