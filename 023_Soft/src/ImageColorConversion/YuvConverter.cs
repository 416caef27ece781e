/*
 * Converts, resamples, flips and crops raw image buffers passed as IntPtr: packed YUYV 4:2:2,
 * planar YUV420, and 24- or 32-bit BGR. Every routine walks unmanaged memory with unsafe byte
 * pointers and does no bounds checks, so callers must size both buffers for the given width and
 * height. Each YUV/RGB converter first calls InitializeTables, which fills the static lookup
 * tables once and then sets a flag. YUV to BGR paths sum 16.16 fixed-point table terms and clamp
 * them through a 1024-entry byte table, while BGR to YUV paths add double tables and truncate.
 * Routines that change the image size report the new dimensions through ref parameters or a ref
 * Size.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ImageColorConversion
{
    /// <summary>
    /// All conversion routines are static and share the lookup tables below; only ClampToByte is an
    /// instance member.
    /// </summary>
    class YuvConverter
    {
        // conversion tables
        static double[] ConvRGB2YUV_Fix_YR = new double[256];
        /// <summary>
        /// With ConvRGB2YUV_Fix_YR just above, these nine double tables hold a fixed weight times
        /// each byte value 0..255, so one YUV component costs three lookups and an add; the Bgr*
        /// converters add 16 to the Y sums and 128 to the U and V sums.
        /// </summary>
        static double[] ConvRGB2YUV_Fix_YG = new double[256];
        static double[] ConvRGB2YUV_Fix_YB = new double[256];
        static double[] ConvRGB2YUV_Fix_UR = new double[256];
        static double[] ConvRGB2YUV_Fix_UG = new double[256];
        static double[] ConvRGB2YUV_Fix_UB = new double[256];
        static double[] ConvRGB2YUV_Fix_VR = new double[256];
        static double[] ConvRGB2YUV_Fix_VG = new double[256];
        static double[] ConvRGB2YUV_Fix_VB = new double[256];
        /// <summary>
        /// Integer YUV-to-RGB terms scaled by 65536 (see FIX); chroma entries are centred on 128
        /// and Y entries on 16, so Y=16 with U=V=128 makes every term zero and yields a black
        /// pixel.
        /// </summary>
        static int[] ConvYUV2RBGtab_Fix_RV = new int[256];
        static int[] ConvYUV2RBGtab_Fix_BU = new int[256];
        static int[] ConvYUV2RBGtab_Fix_GU = new int[256];
        static int[] ConvYUV2RBGtab_Fix_GV = new int[256];
        static int[] ConvYUV2RBGtab_Fix_Y = new int[256];
        /// <summary>
        /// Saturating lookup: entries 0..383 hold 0, 384..639 hold 0..255 and 640..1023 hold 255,
        /// so Table[384 + n] clamps n into 0..255 without a branch. For any byte input the shifted
        /// sums in the converters stay between -277 and 534, which means indices 107 to 918, inside
        /// the table.
        /// </summary>
        static byte[] ConvYUV2RBGtab_Fix_Table = new byte[1024];
        /// <summary>
        /// Right shift applied to the fixed-point sums; dividing by 65536 this way rounds toward
        /// negative infinity, so negative sums map below index 384 and clamp to 0.
        /// </summary>
        const int FIX = 16;    // 64K
        const int FACTOR = 32768;
        /// <summary>
        /// Set only after every table is filled, so later InitializeTables calls rebuild nothing.
        /// </summary>
        static bool bConvYUVRGBTableGenerated = false;


        /// <summary>
        /// RtlMoveMemory copies Count bytes from Ptr2 into Ptr1 (destination first) and allows
        /// overlapping ranges; the kernel32 binding ties the copy routines to Windows.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe void CopyMemory(byte* Ptr1, byte* Ptr2, int Count);


        /// <summary>
        /// Any bit above the low eight marks x as outside 0..255; (~x) &gt;&gt; 31 then gives 0 for
        /// negative x and -1 (cast to 255) for x above 255. E.g. 300 gives 255, -5 gives 0, 77
        /// stays 77.
        /// </summary>
        public byte ClampToByte(int x) { return ((x & ~255) != 0 ? (byte)((~x) >> 31) : (byte)x); }


        /*
        *	build the YUV <=> RGB lookup tables once
        */
        public static void InitializeTables()
        {
            // Converters call this every time, so the early exit keeps repeat calls cheap; the
            // tables never change once built.
            if (bConvYUVRGBTableGenerated == true)
                return;

            int i;

            // Each entry is (i - offset) times a constant, so entries below the offset are
            // negative; Y uses offset 16 and chroma uses 128, e.g. ConvYUV2RBGtab_Fix_Y[0] =
            // -1220944.
            for (i = 0; i < 256; i++)
            {
                ConvYUV2RBGtab_Fix_RV[i] = (i - 128) * 104597;
                ConvYUV2RBGtab_Fix_BU[i] = (i - 128) * 132201;
                ConvYUV2RBGtab_Fix_GU[i] = (i - 128) * 25675;
                ConvYUV2RBGtab_Fix_GV[i] = (i - 128) * 53279;
                ConvYUV2RBGtab_Fix_Y[i] = 76309 * (i - 16);
            }
            // The clamp table is filled in three runs that share one running index: 384 zeros, the
            // identity 0..255 at 384..639, then 384 copies of 255.
            for (i = 0; i < 384; i++)
            {
                ConvYUV2RBGtab_Fix_Table[i] = 0;
            }
            int index = 384;

            for (i = 0; i < 256; i++)
            {
                ConvYUV2RBGtab_Fix_Table[index++] = (byte)i;
            }

            for (i = 0; i < 384; i++)
            {
                ConvYUV2RBGtab_Fix_Table[index++] = (byte)255;
            }

            // The U weights and the V weights each sum to zero, so a gray input with R=G=B lands
            // at about 128 for U and V after the +128 offset.
            for (int j = 0; j < 256; j++)
            {
                ConvRGB2YUV_Fix_YR[j] = 0.257 * j;
                ConvRGB2YUV_Fix_YG[j] = 0.504 * j;
                ConvRGB2YUV_Fix_YB[j] = 0.098 * j;
                ConvRGB2YUV_Fix_UR[j] = -0.148 * j;
                ConvRGB2YUV_Fix_UG[j] = -0.291 * j;
                ConvRGB2YUV_Fix_UB[j] = 0.439 * j;
                ConvRGB2YUV_Fix_VR[j] = 0.439 * j;
                ConvRGB2YUV_Fix_VG[j] = -0.368 * j;
                ConvRGB2YUV_Fix_VB[j] = -0.071 * j;
            }

            bConvYUVRGBTableGenerated = true;
            return;
        }

        // YUYV 4:2:2 => BGR24, bottom-up
        public static unsafe void Yuyv422ToBgrFlipped(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            // The tables must exist before the first lookup; after the first call this is a no-op.
            InitializeTables();

            // Output rows are width*3 bytes with no padding. width2 is two rows, because after
            // writing a row dest sits at the start of the next row and must step back to the row
            // above.
            int widthStep = width * 3;
            int width2 = widthStep * 2;
            int i;
            int j;
            byte U;
            byte V;

            int temp;
            int a1;
            int a2;
            int a3;
            int a4;

            byte* src = (byte*)pSrc;
            // Writing starts at the last output row, so the first source row ends up at the
            // bottom.
            byte* dest = ((byte*)pDest) + (height - 1) * widthStep;//last row

            for (j = 0; j < height; j++)
            {
                // Each pass consumes one 4-byte group Y0 U Y1 V and emits two BGR pixels that
                // share U and V; the loop runs (width+1)/2 times per row.
                for (i = 0; i < width; i += 2)
                {
                    U = src[1];
                    V = src[3];
                    // The chroma terms are looked up once per pair and reused for both pixels: R
                    // adds the V term, B adds the U term, and G subtracts both.
                    a1 = ConvYUV2RBGtab_Fix_RV[V];
                    a2 = ConvYUV2RBGtab_Fix_GU[U];
                    a3 = ConvYUV2RBGtab_Fix_GV[V];
                    a4 = ConvYUV2RBGtab_Fix_BU[U];

                    // Worked case: Y=16 with U=V=128 makes temp and all four terms 0, so each
                    // channel reads Table[384] = 0. Y=255 with U=V=128 gives temp 18237851, which
                    // shifts to 278, and Table[662] = 255.
                    temp = ConvYUV2RBGtab_Fix_Y[*src];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a4) >> FIX)]; //B
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - a2 - a3) >> FIX)]; //G
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a1) >> FIX)]; //R

                    temp = ConvYUV2RBGtab_Fix_Y[src[2]];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a4) >> FIX)]; //B
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - a2 - a3) >> FIX)]; //G
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a1) >> FIX)]; //R

                    src += 4;
                }
                // E.g. for width 4 a row writes 12 bytes, so stepping back 24 bytes lands at the
                // start of the previous row.
                dest -= width2;
            }
        }

        // Swap the two chroma planes of a YUV420 image in place
        public static unsafe void SwapPlaneBytes(IntPtr pSrc, int width, int height)
        {
            byte* src = (byte*)pSrc;
            // Assumes the planar YUV420 layout: width*height luma bytes followed by two chroma
            // planes of a quarter that size each; e.g. 640x480 gives 307200 luma bytes and 76800
            // bytes per chroma plane.
            int lumaSize = width * height;
            int chromaSize = lumaSize / 4;
            byte* plane1 = src + lumaSize;
            byte* plane2 = plane1 + chromaSize;

            // Three XORs exchange the two bytes without a temporary. plane1[i] and plane2[i] are
            // always chromaSize bytes apart, so they never alias and no byte is zeroed.
            for (int i = 0; i < chromaSize; i++)
            {
                plane2[i] = (byte)(plane2[i] ^ plane1[i]);
                plane1[i] = (byte)(plane1[i] ^ plane2[i]);
                plane2[i] = (byte)(plane2[i] ^ plane1[i]);
            }
        }

        // Copy a YUV420 image, exchanging its two chroma planes
        public static unsafe void CopyPlanes(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            // Uses the same plane layout as SwapPlaneBytes; the luma plane is copied unchanged.
            int lumaSize = width * height;
            int chromaSize = lumaSize / 4;
            byte* srcPlane1 = src + lumaSize;
            byte* srcPlane2 = srcPlane1 + chromaSize;
            byte* destPlane1 = dest + lumaSize;
            byte* destPlane2 = destPlane1 + chromaSize;

            for (int i = 0; i < lumaSize; i++)
            {
                dest[i] = src[i];
            }
            // The first source chroma plane goes to the second destination plane and vice versa.
            // The result matches a copy followed by SwapPlaneBytes, while the source is only read.
            for (int i = 0; i < chromaSize; i++)
            {
                destPlane1[i] = srcPlane2[i];
                destPlane2[i] = srcPlane1[i];
            }
        }

        // Reorder the bytes of each 4 byte group: 0 1 2 3 => 0 3 2 1
        public static unsafe void SwizzleBgraPixels(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // Each step keeps bytes 0 and 2 of a 4-byte group and exchanges bytes 1 and 3. Because
            // j advances by 2, a row takes (width+1)/2 groups, which is 2*width bytes for even
            // width.
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j += 2)
                {
                    *dest = src[0];
                    dest[3] = src[1];
                    dest[2] = src[2];
                    dest[1] = src[3];
                    src += 4;
                    dest += 4;
                }
            }
        }

        // YUV420 planar => BGR24 with 4 byte aligned rows
        public static unsafe void Yuv420ToRgb24(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            // Output rows are padded up to a multiple of 4 bytes; e.g. width 6 gives 18 bytes,
            // remainder 2, so the stride is 20.
            int stride = width * 3;
            int remaining = stride % 4;
            if (remaining != 0)
                stride = stride + 4 - remaining;

            int lumaSize = width * height;

            // Each pass handles two source rows and two output rows. src and dest walk the even
            // row, src_l and dest_u walk the row below, and all four pixels of a 2x2 block share
            // one chroma sample.
            byte* src = (byte*)pSrc;
            byte* src_l = src + width;
            byte* dest = (byte*)pDest;
            byte* dest_u = dest + stride;
            // src_u starts at the first chroma plane. dest_v, despite its name, points into the
            // source at the second chroma plane, which this method reads as V.
            byte* src_u = src + lumaSize;
            byte* dest_v = src + lumaSize + lumaSize / 4;

            // UVwidth marks an odd width. The inner loop then runs (width+1)/2 times and carries
            // src_l one byte past its row end, which the src_l-- after the loop undoes.
            int UVwidth = 0;
            if (width % 2 != 0)
                UVwidth = 1;

            // An odd last row is dropped, and the second-plane pointer moves back by width/4
            // bytes; e.g. 640x481 converts 480 rows with dest_v pulled back 160 bytes.
            if (height % 2 != 0)
            {
                height = height - (height % 2);
                dest_v = dest_v - (width / 4);
            }

            for (int y = 0; y < height; y += 2)
            {
                for (int x = 0; x < width; x += 2)
                {
                    byte u = *src_u;
                    byte v = *dest_v;

                    // Chroma terms for this 2x2 block, reused for all four luma samples below.
                    int r = ConvYUV2RBGtab_Fix_RV[v];
                    int gu = ConvYUV2RBGtab_Fix_GU[u];
                    int gv = ConvYUV2RBGtab_Fix_GV[v];
                    int b = ConvYUV2RBGtab_Fix_BU[u];

                    // Top-left pixel first; each pixel is written as B, G, R through the clamp
                    // table, as in Yuyv422ToBgrFlipped.
                    int temp = ConvYUV2RBGtab_Fix_Y[*src];

                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    temp = ConvYUV2RBGtab_Fix_Y[src[1]];

                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    // src_l and dest_u handle the pixel pair in the next row with the same chroma
                    // terms.
                    temp = ConvYUV2RBGtab_Fix_Y[*src_l];

                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    temp = ConvYUV2RBGtab_Fix_Y[src_l[1]];

                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    src += 2;
                    src_l += 2;
                    src_u++;
                    dest_v++;
                }

                if (UVwidth != 0)
                {
                    src_l--;
                }

                // dest_u wrote 6 bytes per pass, and adding stride minus that amount skips the
                // padding to reach the next even output row; e.g. width 6 writes 18 of 20 bytes
                // and skips 2.
                dest_u += stride - 6 * ((width + 1) / 2);
                dest = dest_u;
                dest_u = dest_u + stride;

                // src_l now sits at the start of the next even source row, so it becomes src and
                // src_l moves one row further.
                src = src_l;
                src_l += width;
            }
        }

        // YUV420 planar with exchanged chroma planes => BGR24 with 4 byte aligned rows
        public static unsafe void Yuv420ToRgb24Alt(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            // Stride, odd-size handling and row stepping match Yuv420ToRgb24 exactly.
            int stride = width * 3;
            int remaining = stride % 4;
            if (remaining != 0)
                stride = stride + 4 - remaining;

            int lumaSize = width * height;

            byte* src = (byte*)pSrc;
            byte* src_l = src + width;
            byte* dest = (byte*)pDest;
            byte* dest_u = dest + stride;
            byte* src_u = src + lumaSize;
            byte* dest_v = src + lumaSize + lumaSize / 4;

            int UVwidth = 0;
            if (width % 2 != 0)
                UVwidth = 1;

            if (height % 2 != 0)
            {
                height = height - (height % 2);
                dest_v = dest_v - (width / 4);
            }

            for (int y = 0; y < height; y += 2)
            {
                for (int x = 0; x < width; x += 2)
                {
                    // The only difference from Yuv420ToRgb24: the second chroma plane is read as U
                    // and the first as V.
                    byte u = *dest_v;
                    byte v = *src_u;

                    int r = ConvYUV2RBGtab_Fix_RV[v];
                    int gu = ConvYUV2RBGtab_Fix_GU[u];
                    int gv = ConvYUV2RBGtab_Fix_GV[v];
                    int b = ConvYUV2RBGtab_Fix_BU[u];

                    int temp = ConvYUV2RBGtab_Fix_Y[*src];

                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    temp = ConvYUV2RBGtab_Fix_Y[src[1]];

                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    temp = ConvYUV2RBGtab_Fix_Y[*src_l];

                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    temp = ConvYUV2RBGtab_Fix_Y[src_l[1]];

                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + b) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - gu - gv) >> FIX)];
                    *dest_u++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + r) >> FIX)];

                    src += 2;
                    src_l += 2;
                    dest_v++;
                    src_u++;
                }

                if (UVwidth != 0)
                {
                    src_l--;
                }

                dest_u += stride - 6 * ((width + 1) / 2);
                dest = dest_u;
                dest_u = dest_u + stride;

                src = src_l;
                src_l += width;
            }
        }

        // YUYV 4:2:2 => BGR24
        public static unsafe void Yuyv422ToRgb24(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            int i;
            int j;
            byte U;
            byte V;

            int temp;
            int a1;
            int a2;
            int a3;
            int a4;

            byte* src = (byte*)pSrc;
            // Same per-group math as Yuyv422ToBgrFlipped, but rows are written top-down and
            // back-to-back, each width*3 bytes with no padding, still in B, G, R order.
            byte* dest = (byte*)pDest;

            for (j = 0; j < height; j++)
            {
                for (i = 0; i < width; i += 2)
                {
                    // U is byte 1 and V is byte 3 of each Y0 U Y1 V group.
                    U = src[1];
                    V = src[3];
                    a1 = ConvYUV2RBGtab_Fix_RV[V];
                    a2 = ConvYUV2RBGtab_Fix_GU[U];
                    a3 = ConvYUV2RBGtab_Fix_GV[V];
                    a4 = ConvYUV2RBGtab_Fix_BU[U];

                    temp = ConvYUV2RBGtab_Fix_Y[*src];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a4) >> FIX)]; //B
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - a2 - a3) >> FIX)]; //G
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a1) >> FIX)]; //R

                    temp = ConvYUV2RBGtab_Fix_Y[src[2]];
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a4) >> FIX)]; //B
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp - a2 - a3) >> FIX)]; //G
                    *dest++ = ConvYUV2RBGtab_Fix_Table[384 + ((temp + a1) >> FIX)]; //R

                    src += 4;
                }
            }
        }

        // Copy an RGB32 image into another buffer upside down
        public static unsafe void FlipRowsVertically(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            // 4 bytes per pixel, with no row padding in either buffer.
            int rowBytes = width * 4;
            byte* src = (byte*)pSrc;
            // dest starts at its last row and moves up while src moves down, so source row h lands
            // in destination row height-1-h.
            byte* dest = (byte*)pDest + rowBytes * (height - 1);

            for (int h = 0; h < height; h++)
            {
                CopyMemory(dest, src, rowBytes);
                src += rowBytes;
                dest -= rowBytes;
            }
        }

        // Vertical flip of an RGB32 image in place
        public static unsafe void FlipImageVertically(IntPtr pSrc, int width, int height)
        {
            byte* v1 = (byte*)pSrc;
            byte* v2 = (byte*)pSrc + (width * (height - 1) * 4);

            // A one-row scratch buffer in unmanaged memory for the three-copy swap; it is released
            // after the loop.
            IntPtr tempBuffer = Marshal.AllocHGlobal(width * 4);
            // Performs height/2 swaps; for odd height the middle row is never touched, e.g. height
            // 5 swaps rows 0 and 4, then rows 1 and 3.
            for (int h = 0; h < height / 2; h++)
            {
                CopyMemory((byte*)tempBuffer, v1, width * 4);
                CopyMemory(v1, v2, width * 4);
                CopyMemory(v2, (byte*)tempBuffer, width * 4);
                v1 += (width) * 4;
                v2 -= (width) * 4;
            }
            Marshal.FreeHGlobal(tempBuffer);
        }

        // RGB32 => RGB24
        public static unsafe void RemoveAlphaChannel(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // The two byte indices are kept separate because the source advances 4 bytes per pixel
            // and the destination 3. The fourth byte of each source pixel is dropped, and the
            // output rows are packed without padding.
            int iSrc = 0;
            int iDest = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    dest[iDest] = src[iSrc];
                    dest[iDest + 1] = src[iSrc + 1];
                    dest[iDest + 2] = src[iSrc + 2];
                    iSrc += 4;
                    iDest += 3;
                }
            }
        }

        // RGB32 => RGB24, upside down
        public static unsafe void RGB24Vertical2Horizontal(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // Reading starts at the first byte of the last source row.
            int iSrc = width * (height - 1) * 4;
            int iDest = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    dest[iDest] = src[iSrc];
                    dest[iDest + 1] = src[iSrc + 1];
                    dest[iDest + 2] = src[iSrc + 2];
                    iSrc += 4;
                    iDest += 3;
                }
                // Reading a row leaves iSrc at the start of the following row, so stepping back
                // two rows reaches the row above; e.g. with width 2 and height 2, iSrc goes 8, 16,
                // then back to 0.
                iSrc -= (width * 4 * 2);
            }
        }

        // 4 source bytes => 6 destination bytes
        public static unsafe void UpscaleRowsToRgb(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            for (int i = 0; i < height; i++)
            {
                // A 4-byte group s0 s1 s2 s3 becomes s0 s1 s3 s2 s1 s3: bytes 1 and 3 follow both
                // byte 0 and byte 2, giving two 3-byte triples. Each row takes (width+1)/2 groups.
                for (int j = 0; j < width; j += 2)
                {
                    *dest++ = src[0];
                    *dest++ = src[1];
                    *dest++ = src[3];
                    *dest++ = src[2];
                    *dest++ = src[1];
                    *dest++ = src[3];
                    src += 4;
                }
            }
        }

        // 6 source bytes => 4 destination bytes
        public static unsafe void ExtractBgrFromBgra(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            for (int i = 0; i < height; i++)
            {
                // Takes bytes 0, 1, 3, 2 of each 6-byte group. This exactly undoes
                // UpscaleRowsToRgb, mapping s0 s1 s3 s2 s1 s3 back to s0 s1 s2 s3.
                for (int j = 0; j < width; j += 2)
                {
                    *dest++ = src[0];
                    *dest++ = src[1];
                    *dest++ = src[3];
                    *dest++ = src[2];
                    src += 6;
                }
            }
        }

        // 4 source bytes => 8 destination bytes
        public static unsafe void ExpandPixelsX2(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            for (int i = 0; i < height; i++)
            {
                // Same byte pattern as UpscaleRowsToRgb, but spread over 8 bytes per group;
                // dest[3] and dest[7] are never written and keep whatever the destination held.
                for (int j = 0; j < width; j += 2)
                {
                    *dest = src[0];
                    dest[1] = src[1];
                    dest[2] = src[3];
                    dest[4] = src[2];
                    dest[5] = src[1];
                    dest[6] = src[3];
                    src += 4;
                    dest += 8;
                }
            }
        }

        // 8 source bytes => 4 destination bytes
        public static unsafe void DownscalePixelsX2(IntPtr pSrc, IntPtr pDest, int width, int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            for (int i = 0; i < height; i++)
            {
                // Takes bytes 0, 1, 4, 2 of each 8-byte group. This inverts ExpandPixelsX2,
                // turning s0 s1 s3 _ s2 s1 s3 _ back into s0 s1 s2 s3, and ignores the two
                // unwritten bytes.
                for (int j = 0; j < width; j += 2)
                {
                    *dest = src[0];
                    dest[1] = src[1];
                    dest[2] = src[4];
                    dest[3] = src[2];
                    src += 8;
                    dest += 4;
                }
            }
        }

        // half size, width and height are updated
        public static unsafe void Downsample2xBgra(IntPtr pSrc, IntPtr pDest, ref int width, ref int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // WidthBackup is the source row length in bytes, taken as 2 bytes per pixel.
            int WidthBackup = width * 2;

            for (int i = 0; i < height; i += 2)
            {
                // Each 8-byte span yields 4 output bytes, src[2] then src[5..7]; e.g. width 640
                // gives 160 spans and a 640-byte output row, which is 2 bytes per pixel at the new
                // width of 320.
                for (int j = 0; j < WidthBackup; j += 8)
                {
                    *dest = src[2];
                    dest[1] = src[5];
                    dest[2] = src[6];
                    dest[3] = src[7];
                    src += 8;
                    dest += 4;
                }
                // Skips the next source row, so only every other row is sampled.
                src += WidthBackup;
            }
            // Integer halving, so odd sizes round down.
            width = width / 2;
            height = height / 2;
        }

        // BGR32 => RGB32 1/2
        public static unsafe void Downsample2xCopy(IntPtr pSrc, IntPtr pDest, ref int width, ref int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // Source rows are width*4 bytes. From each pair of 4-byte pixels the first is copied
            // as is, keeping its byte order.
            int WidthBackup = width * 4;

            for (int i = 0; i < height; i += 2)
            {
                for (int j = 0; j < WidthBackup; j += 8)
                {
                    *dest = src[0];
                    dest[1] = src[1];
                    dest[2] = src[2];
                    dest[3] = src[3];
                    src += 8;
                    dest += 4;
                }
                // Skips every other row; with width 640 a source row is 2560 bytes and an output
                // row is 1280 bytes, 4 per pixel at width 320.
                src += WidthBackup;
            }
            width = width / 2;
            height = height / 2;
        }

        // quarter size, width and height are updated
        public static unsafe void Downsample4xBgra(IntPtr pSrc, IntPtr pDest, ref int width, ref int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            // Rows are taken as 2 bytes per pixel, and each 16-byte span yields src[6] and
            // src[13..15].
            int WidthBackup = width * 2;

            for (int i = 0; i < height; i += 4)
            {
                for (int j = 0; j < WidthBackup; j += 16)
                {
                    *dest = src[6];
                    dest[1] = src[13];
                    dest[2] = src[14];
                    dest[3] = src[15];
                    src += 16;
                    dest += 4;
                }
                // After each row, three more rows are skipped so every fourth row is sampled;
                // width 640 gives 80 spans and 320 output bytes per row, 2 per pixel at width 160.
                src += WidthBackup * 3;
            }
            width = width / 4;
            height = height / 4;
        }

        // RGB24 1/2
        public static unsafe void Downsample2xBgr(IntPtr pSrc, IntPtr pDest, ref int width, ref int height)
        {

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;

            int WidthBackup = width * 3;

            for (int i = 0; i < height; i += 2)
            {
                // Keeps the first 3-byte pixel of each pair and every other row; width 640 yields
                // 960 output bytes per row, 3 per pixel at width 320.
                for (int j = 0; j < WidthBackup; j += 6)
                {
                    *dest = src[0];
                    dest[1] = src[1];
                    dest[2] = src[2];
                    src += 6;
                    dest += 3;
                }
                src += WidthBackup;
            }
            width = width / 2;
            height = height / 2;
        }

        // YUV420 planar => YUV420 planar of half size, width and height are updated
        public static unsafe void DownsampleYuv420(IntPtr InBuffer, IntPtr OutBuffer, ref int width, ref int height)
        {
            // The output keeps the planar YUV420 layout at half size; e.g. 640x480 becomes 320x240
            // with 160x120 chroma planes, so dstBufferV sits subWidth*subHeight*5/4 bytes in.
            int subWidth = width / 2;
            int subHeight = height / 2;
            int WidthXHeigth = width * height;
            int subWidthXSubHeigth = subWidth * subHeight;
            byte* srcBufferLum = (byte*)InBuffer;
            byte* dstBufferLum = (byte*)OutBuffer;
            // Each pass reads source rows j and j+2 and writes two adjacent output rows, so luma
            // keeps the even rows.
            byte* srcBufferLum2 = (byte*)InBuffer + width + width;
            byte* dstBufferLum2 = (byte*)OutBuffer + subWidth;
            byte* srcBufferU = (byte*)InBuffer + WidthXHeigth;
            byte* dstBufferU = (byte*)OutBuffer + subWidthXSubHeigth;
            byte* srcBufferV = (byte*)InBuffer + WidthXHeigth + WidthXHeigth / 4;
            byte* dstBufferV = (byte*)OutBuffer + subWidthXSubHeigth + subWidthXSubHeigth / 4;

            for (int j = 0; j < height; j += 4)
            {
                for (int i = 0; i < width; i += 4)
                {
                    // Bytes 1 and 3 of every 4 luma bytes, which keeps every second pixel, from
                    // the odd columns.
                    dstBufferLum[0] = srcBufferLum[1];
                    dstBufferLum[1] = srcBufferLum[3];

                    dstBufferLum2[0] = srcBufferLum2[1];
                    dstBufferLum2[1] = srcBufferLum2[3];

                    // One chroma sample per 4x4 luma block: byte 1 of each chroma pair, taken on
                    // every other chroma row.
                    dstBufferU[0] = srcBufferU[1];

                    dstBufferV[0] = srcBufferV[1];

                    srcBufferLum += 4;
                    srcBufferLum2 += 4;
                    srcBufferU += 2;
                    srcBufferV += 2;

                    dstBufferLum += 2;
                    dstBufferLum2 += 2;
                    dstBufferU += 1;
                    dstBufferV += 1;
                }
                // The luma pointers moved one row during the pass, and three more rows make four,
                // so row j becomes j+4 and j+2 becomes j+6. The chroma pointers crossed one chroma
                // row of width/2 bytes and skip one more.
                srcBufferLum += width * 3;
                srcBufferLum2 += width * 3;
                srcBufferU += width / 2;
                srcBufferV += width / 2;
                // Each output luma pointer wrote subWidth bytes; skipping subWidth more steps over
                // the row written by the other pointer.
                dstBufferLum += subWidth;
                dstBufferLum2 += subWidth;
            }
            width = subWidth;
            height = subHeight;
        }

        // YUV420 planar => YUV420 planar of quarter size, width and height are updated
        public static unsafe void DownsampleYuv420By4(IntPtr InBuffer, IntPtr OutBuffer, ref int width, ref int height)
        {
            int subWidth = width / 4;
            int subHeight = height / 4;
            int WidthXHeigth = width * height;
            int subWidthXSubHeigth = subWidth * subHeight;
            byte* srcBufferLum = (byte*)InBuffer;
            byte* dstBufferLum = (byte*)OutBuffer;
            // Each pass reads rows j and j+4 and writes two adjacent output rows, so luma keeps
            // every fourth row and, through bytes 1 and 5 of each 8, every fourth column.
            byte* srcBufferLum2 = (byte*)InBuffer + 4 * width;
            byte* dstBufferLum2 = (byte*)OutBuffer + subWidth;
            byte* srcBufferU = (byte*)InBuffer + WidthXHeigth;
            byte* dstBufferU = (byte*)OutBuffer + subWidthXSubHeigth;
            byte* srcBufferV = (byte*)InBuffer + WidthXHeigth + WidthXHeigth / 4;
            byte* dstBufferV = (byte*)OutBuffer + subWidthXSubHeigth + subWidthXSubHeigth / 4;

            for (int j = 0; j < height; j += 8)
            {
                for (int i = 0; i < width; i += 8)
                {
                    dstBufferLum[0] = srcBufferLum[1];
                    dstBufferLum[1] = srcBufferLum[5];

                    dstBufferLum2[0] = srcBufferLum2[1];
                    dstBufferLum2[1] = srcBufferLum2[5];

                    // One chroma sample per 8x8 luma block.
                    dstBufferU[0] = srcBufferU[1];

                    dstBufferV[0] = srcBufferV[1];

                    srcBufferLum += 8;
                    srcBufferLum2 += 8;
                    srcBufferU += 4;
                    srcBufferV += 4;

                    dstBufferLum += 2;
                    dstBufferLum2 += 2;
                    dstBufferU += 1;
                    dstBufferV += 1;
                }
                // The luma pointers advance 8 rows per pass (1 in the loop plus 7). The chroma
                // pointers cross one chroma row in the loop and skip three more, four chroma rows
                // for eight luma rows; e.g. 640x480 becomes 160x120.
                srcBufferLum += width * 7;
                srcBufferLum2 += width * 7;
                srcBufferU += width * 3 / 2;
                srcBufferV += width * 3 / 2;
                dstBufferLum += subWidth;
                dstBufferLum2 += subWidth;
            }
            width = subWidth;
            height = subHeight;
        }

        // YUV420 planar => packed 4:2:2 (Y V Y U)
        public static unsafe void PackPlanarYuv420ToInt(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            // Packed output rows are 2*width bytes. dest and dest2 fill two rows at once from luma
            // rows y and y+1, which share one chroma row.
            int width2 = 2 * width;
            int lumaSize = width * height;
            byte* srcY = (byte*)pSrc;
            byte* srcY2 = srcY + width;
            byte* srcU = srcY + lumaSize;
            byte* srcV = srcU + lumaSize / 4;
            byte* dest = (byte*)pDest;
            byte* dest2 = dest + width2;

            for (int j = 0; j < height; j += 2)
            {
                // Each pass handles 4 pixels per row as two ints, each holding two luma samples
                // and one U/V pair. On a little-endian machine the low byte is stored first, so
                // memory reads Y0 V Y1 U.
                for (int i = 0; i < width; i += 4)
                {
                    *(int*)dest = *srcU << 24 | srcY[1] << 16 | *srcV << 8 | *srcY;
                    *(int*)dest2 = *srcU << 24 | srcY2[1] << 16 | *srcV << 8 | *srcY2;
                    *(int*)(dest + 4) = srcU[1] << 24 | srcY[3] << 16 | srcV[1] << 8 | srcY[2];
                    *(int*)(dest2 + 4) = srcU[1] << 24 | srcY2[3] << 16 | srcV[1] << 8 | srcY2[2];
                    srcY += 4;
                    srcY2 += 4;
                    srcV += 2;
                    srcU += 2;
                    dest += 8;
                    dest2 += 8;
                }
                // srcY2 now sits at row y+2, and each dest pointer skips the row written by the
                // other.
                srcY = srcY2;
                srcY2 += width;
                dest += width2;
                dest2 += width2;
            }
        }

        // YUV420 planar => packed 4:2:2 (Y U Y V)
        public static unsafe void PackPlanarYuv420ToIntAlt(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            int width2 = 2 * width;
            int lumaSize = width * height;
            byte* srcY = (byte*)pSrc;
            byte* srcY2 = srcY + width;
            byte* srcU = srcY + lumaSize;
            byte* srcV = srcU + lumaSize / 4;
            byte* dest = (byte*)pDest;
            byte* dest2 = dest + width2;

            for (int j = 0; j < height; j += 2)
            {
                // Same traversal as PackPlanarYuv420ToInt with U and V exchanged in the packed
                // word, giving Y0 U Y1 V in memory on little-endian machines.
                for (int i = 0; i < width; i += 4)
                {
                    *(int*)dest = *srcV << 24 | srcY[1] << 16 | *srcU << 8 | *srcY;
                    *(int*)dest2 = *srcV << 24 | srcY2[1] << 16 | *srcU << 8 | *srcY2;
                    *(int*)(dest + 4) = srcV[1] << 24 | srcY[3] << 16 | srcU[1] << 8 | srcY[2];
                    *(int*)(dest2 + 4) = srcV[1] << 24 | srcY2[3] << 16 | srcU[1] << 8 | srcY2[2];
                    srcY += 4;
                    srcY2 += 4;
                    srcU += 2;
                    srcV += 2;
                    dest += 8;
                    dest2 += 8;
                }
                srcY = srcY2;
                srcY2 += width;
                dest += width2;
                dest2 += width2;
            }
        }

        // packed YUYV 4:2:2 => YUV420 planar
        public static unsafe void YuyvToYuv420Planar(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            // Each pass reads two packed rows of 2*width bytes and writes two luma rows plus one
            // row in each chroma plane.
            int width2 = 2 * width;
            int lumaSize = width * height;
            byte* destY = (byte*)pDest;
            byte* destY2 = destY + width;
            byte* destU = destY + lumaSize;
            byte* destV = destU + lumaSize / 4;
            byte* src = (byte*)pSrc;
            byte* src2 = src + width2;

            for (int j = 0; j < height; j += 2)
            {
                // Per 4-byte group Y0 U Y1 V, both luma bytes go to the plane. The U and V for
                // each 2x2 block come from the second row only, and the first row's chroma is
                // skipped.
                for (int i = 0; i < width; i += 2)
                {
                    *destY = *src;
                    destY[1] = src[2];
                    *destY2 = *src2;
                    destY2[1] = src2[2];
                    *destU = src2[1];
                    *destV = src2[3];
                    destY += 2;
                    destY2 += 2;
                    destV++;
                    destU++;
                    src += 4;
                    src2 += 4;
                }
                // The upper pointers take over the rows reached by the lower ones, and the lower
                // ones move one row further.
                destY = destY2;
                destY2 += width;
                src = src2;
                src2 += width2;
            }
        }

        // Crop cropX columns and cropY rows from each side, size is updated
        public static unsafe void CropBgraImage(IntPtr pSrc, IntPtr pDest, int cropX, int cropY, ref Size size)
        {
            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            // srcIndex counts bytes and uses size.Width and cropX directly as byte counts, so a
            // source row is taken as size.Width bytes.
            int srcIndex = cropY * size.Width + cropX;
            int destIndex = 0;

            for (int row = cropY; row < size.Height - cropY; row++)
            {
                // col steps by 4 and each step copies 4 bytes; e.g. width 100 with cropX 10 copies
                // 80 bytes per row, then skips 20 to reach byte 10 of the next row.
                for (int col = cropX; col < size.Width - cropX; col += 4)
                {
                    dest[destIndex++] = src[srcIndex++];
                    dest[destIndex++] = src[srcIndex++];
                    dest[destIndex++] = src[srcIndex++];
                    dest[destIndex++] = src[srcIndex++];
                }
                srcIndex += cropX + cropX;
            }
            // The reported size shrinks by the crop on both sides.
            size.Width = size.Width - cropX - cropX;
            size.Height = size.Height - cropY - cropY;
        }

        // Crop a YUV420 planar image on each side, size is updated
        public static unsafe void CropYuv420Image(IntPtr pSrc, IntPtr pDest, int cropX, int cropY, ref Size size)
        {
            int lumaSize = size.Width * size.Height;
            int newWidth = size.Width - cropX - cropX;
            int newHeight = size.Height - cropY - cropY;
            int newLumaSize = newWidth * newHeight;
            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            // Start of the crop window in the luma plane, plus a second index one row below; each
            // pass copies two rows.
            int srcIndex = cropY * size.Width + cropX;
            int srcIndex2 = srcIndex + size.Width;
            // The chroma window starts at half the offsets in each direction; e.g. 640x480 with
            // cropX 16 and cropY 8 gives 4*320 + 8 = 1288 bytes into each chroma plane and a
            // 608x464 result.
            int chromaOffset = cropY / 2 * (size.Width / 2) + cropX / 2;
            int srcU = lumaSize + chromaOffset;
            int srcV = lumaSize + lumaSize / 4 + chromaOffset;
            int destIndex = 0;
            int destIndex2 = newWidth;
            int destU = destIndex + newLumaSize;
            int destV = destIndex + newLumaSize + newLumaSize / 4;

            for (int row = cropY; row < size.Height - cropY; row += 2)
            {
                // Each step copies a 2x2 luma block and one byte from each chroma plane.
                for (int col = cropX; col < size.Width - cropX; col += 2)
                {
                    dest[destIndex++] = src[srcIndex++];
                    dest[destIndex++] = src[srcIndex++];
                    dest[destIndex2++] = src[srcIndex2++];
                    dest[destIndex2++] = src[srcIndex2++];
                    dest[destU++] = src[srcU++];
                    dest[destV++] = src[srcV++];
                }
                // The lower luma row becomes the upper one, and the source index skips both side
                // margins to reach the crop window two rows down.
                destIndex = destIndex2;
                destIndex2 = destIndex + newWidth;
                srcIndex = srcIndex2 + cropX + cropX;
                srcIndex2 = srcIndex + size.Width;
                // For even sizes the chroma indices have moved newWidth/2 bytes, and skipping
                // cropX more completes a source chroma row of size.Width/2 bytes.
                srcU += (cropX + cropX) / 2;
                srcV += (cropX + cropX) / 2;
            }
            size.Width = newWidth;
            size.Height = newHeight;
        }

        // BGR24 => YUYV 4:2:2
        public static unsafe void BgrToYuyv(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            // The output is Y0 U Y1 V per pixel pair; V is taken from the first pixel of the pair
            // and U from the second.
            int yIndex = 0;
            int uIndex = yIndex + 1;
            int vIndex = yIndex + 3;
            // b, g and r step 3 bytes per pixel, so source rows are width*3 bytes with no padding.
            int b = 0;
            int g = 1;
            int r = 2;

            for (int row = 0; row < height; row++)
            {
                for (int col = 0; col < width; col += 2)
                {
                    // Y adds 16 to the weighted sum, and the byte cast truncates; e.g. white gives
                    // 219.045 + 16 = 235.045, stored as 235, and black gives 16.
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[vIndex] = (byte)(ConvRGB2YUV_Fix_VB[src[b]] + ConvRGB2YUV_Fix_VG[src[g]] + ConvRGB2YUV_Fix_VR[src[r]] + 128.0);
                    b += 3;
                    g += 3;
                    r += 3;
                    yIndex += 2;
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[uIndex] = (byte)(ConvRGB2YUV_Fix_UB[src[b]] + ConvRGB2YUV_Fix_UG[src[g]] + ConvRGB2YUV_Fix_UR[src[r]] + 128.0);
                    b += 3;
                    g += 3;
                    r += 3;
                    yIndex += 2;
                    vIndex += 4;
                    uIndex += 4;
                }
            }
        }

        // BGR32 => YUYV 4:2:2, bottom-up
        public static unsafe void BgrToYuyvFlipped(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            // yIndex starts at the last output row, (height-1)*width*2 bytes in, so source row 0
            // ends up at the bottom.
            int yIndex = height * width * 2 - width * 2;
            int uIndex = yIndex + 1;
            int vIndex = yIndex + 3;
            int b = 0;
            int g = 1;
            int r = 2;

            for (int row = 0; row < height; row++)
            {
                for (int col = 0; col < width; col += 2)
                {
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[vIndex] = (byte)(ConvRGB2YUV_Fix_VB[src[b]] + ConvRGB2YUV_Fix_VG[src[g]] + ConvRGB2YUV_Fix_VR[src[r]] + 128.0);
                    // Source pixels are 4 bytes apart, and the fourth byte is never read.
                    b += 4;
                    g += 4;
                    r += 4;
                    yIndex += 2;
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[uIndex] = (byte)(ConvRGB2YUV_Fix_UB[src[b]] + ConvRGB2YUV_Fix_UG[src[g]] + ConvRGB2YUV_Fix_UR[src[r]] + 128.0);
                    b += 4;
                    g += 4;
                    r += 4;
                    yIndex += 2;
                    vIndex += 4;
                    uIndex += 4;
                }
                // A row leaves yIndex at the start of the next row, so stepping back width*4 bytes
                // reaches the row above, with U and V re-based on it; e.g. width 4, height 2 goes
                // 8, 16, then 0.
                yIndex -= width * 4;
                uIndex = yIndex + 1;
                vIndex = yIndex + 3;
            }
        }

        // BGR24 => YUV420 planar (V plane first)
        public static unsafe void BgrToYuv420Planar(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            InitializeTables();

            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            int yIndex = 0;
            int yIndex2 = width;
            int lumaSize = width * height;
            // The first chroma plane written is V and the second is U, the reverse of the order
            // Yuv420ToRgb24 reads as U then V.
            int vIndex = yIndex + lumaSize;
            int uIndex = lumaSize + lumaSize / 4;
            int b = 0;
            int g = 1;
            int r = 2;
            int srcStride = width * 3;
            // b2, g2 and r2 index the source row below, so luma for a whole 2x2 block is computed
            // in one pass.
            int b2 = srcStride;
            int g2 = srcStride + 1;
            int r2 = srcStride + 2;

            for (int row = 0; row < height; row += 2)
            {
                for (int col = 0; col < width; col += 2)
                {
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[yIndex2] = (byte)(ConvRGB2YUV_Fix_YB[src[b2]] + ConvRGB2YUV_Fix_YG[src[g2]] + ConvRGB2YUV_Fix_YR[src[r2]] + 16.0);
                    // Chroma comes only from the top-left pixel of each 2x2 block; the other three
                    // pixels contribute luma only.
                    dest[vIndex] = (byte)(ConvRGB2YUV_Fix_VB[src[b]] + ConvRGB2YUV_Fix_VG[src[g]] + ConvRGB2YUV_Fix_VR[src[r]] + 128.0);
                    dest[uIndex] = (byte)(ConvRGB2YUV_Fix_UB[src[b]] + ConvRGB2YUV_Fix_UG[src[g]] + ConvRGB2YUV_Fix_UR[src[r]] + 128.0);
                    b += 3;
                    g += 3;
                    r += 3;
                    b2 += 3;
                    g2 += 3;
                    r2 += 3;
                    yIndex++;
                    yIndex2++;
                    dest[yIndex] = (byte)(ConvRGB2YUV_Fix_YB[src[b]] + ConvRGB2YUV_Fix_YG[src[g]] + ConvRGB2YUV_Fix_YR[src[r]] + 16.0);
                    dest[yIndex2] = (byte)(ConvRGB2YUV_Fix_YB[src[b2]] + ConvRGB2YUV_Fix_YG[src[g2]] + ConvRGB2YUV_Fix_YR[src[r2]] + 16.0);
                    b += 3;
                    g += 3;
                    r += 3;
                    b2 += 3;
                    g2 += 3;
                    r2 += 3;
                    yIndex++;
                    yIndex2++;
                    uIndex++;
                    vIndex++;
                }
                // The luma and source indices move two rows down: the lower row becomes the upper,
                // and the lower one moves one row further. The chroma indices just continue, since
                // each pass writes width/2 bytes, one chroma row.
                yIndex = yIndex2;
                yIndex2 += width;
                r = r2;
                b = b2;
                g = g2;
                r2 += srcStride;
                g2 += srcStride;
                b2 += srcStride;
            }
        }

        // Copy a BGR24 image into another buffer upside down
        public static unsafe void FlipBgrVertically(IntPtr pSrc, IntPtr pDest, int width, int height)
        {
            byte* src = (byte*)pSrc;
            byte* dest = (byte*)pDest;
            int rowBytes = width * 3;
            // srcRow starts at the last source row (3 bytes per pixel, no padding) and moves up
            // while dest moves down.
            byte* srcRow = src + width * height * 3 - rowBytes;

            for (int h = 0; h < height; h++)
            {
                CopyMemory(dest, srcRow, rowBytes);
                dest += rowBytes;
                srcRow -= rowBytes;
            }
        }
    }
}
