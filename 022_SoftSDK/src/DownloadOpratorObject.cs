/*
 * Plain holder for one download's native handles, save path, millisecond count and user-parameter
 * pointer.
 */
using System;

namespace Soft.SDK
{
    public class DownloadOpratorObject
    {
        public IntPtr downloadHD = IntPtr.Zero;
        public string saveFullPath = "";
        public int timemisecond = 0;
        public IntPtr savestreamHD = IntPtr.Zero;
        public IntPtr userParam = IntPtr.Zero;
    }
}
