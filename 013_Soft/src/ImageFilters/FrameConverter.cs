/*
 * Converts raw video frame buffers between three layouts: packed YUV with two pixels in four
 * bytes, planar 4:2:0 with a full-size luma plane followed by two quarter-size chroma planes, and
 * RGB with three or four bytes per pixel. It also flips rows, crops, reorders channels and
 * downscales by dropping pixels. Every routine walks caller-owned unmanaged memory through raw
 * pointers with no bounds checks, so the caller must size both buffers for the given width and
 * height. The YUV/RGB converters share static lookup tables that InitializeTables fills once, and
 * each such converter calls it before reading them. Routines that take ref sizes overwrite them
 * with the output dimensions, so the result can be passed straight to the next step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ImageFilters
{
    /// <summary>
    /// Apart from ClampToByte and the empty constructor, every member is static, so the conversions
    /// need no instance.
    /// </summary>
    internal class FrameConverter
    {
        /// <summary>
        /// Binds the Windows kernel routine RtlMoveMemory, which copies length bytes from source to
        /// destination; the row-flip routines use it to move whole rows at once.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CallingConvention = CallingConvention.StdCall)]
        public static unsafe extern void CopyMemory(byte* destination, byte* source, int length);

        /// <summary>
        /// Clamps an int to 0..255 without a separate branch per side: a value in range is returned
        /// unchanged, otherwise its sign bit decides between 0 and 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte ClampToByte(int value)
        {
            // Any bit above the low eight means the value is negative or above 255.
            if ((value & ~255) != 0)
            {
                // Inverting the bits and shifting right by 31 gives 0 for a negative input and -1
                // for a positive one; masking with 255 turns these into 0 and 255, so 300 becomes
                // 255 and -5 becomes 0.
                value = (~value >> 31) & 255;
            }
            return (byte)value;
        }

        /// <summary>
        /// The YUV-to-RGB table entries are scaled by 65536, and shifting a sum right by this
        /// amount drops the fraction. The same value also serves as a plain 16 in lumaScale, as the
        /// 16-byte step in DownsampleQuarter and as the bit position of byte 2 in the int packers,
        /// so changing it changes all of those.
        /// </summary>
        private const int FixedPointShift = 16;
        private const int RoundingBias = 32768;
        /// <summary>
        /// Per-channel products for the floating RGB-to-YUV formulas, each indexed by a 0..255
        /// channel value: Y sums the three y tables plus 16, and U and V each sum their own tables
        /// plus 128.
        /// </summary>
        private static double[] yFromRed;
        private static double[] yFromGreen;
        private static double[] yFromBlue;
        private static double[] uFromRed;
        private static double[] uFromGreen;
        private static double[] uFromBlue;
        private static double[] vFromRed;
        private static double[] vFromGreen;
        private static double[] vFromBlue;
        /// <summary>
        /// Chroma contributions in 16.16 fixed point, indexed by the raw chroma byte and centred on
        /// 128: crToRed is about 1.596, cbToBlue about 2.017, cbToGreen about 0.392 and crToGreen
        /// about 0.813 times the distance from 128.
        /// </summary>
        private static int[] crToRed;
        private static int[] cbToBlue;
        private static int[] cbToGreen;
        private static int[] crToGreen;
        /// <summary>
        /// Luma term in 16.16 fixed point, about 1.164 times (Y − 16).
        /// </summary>
        private static int[] lumaScale;
        /// <summary>
        /// Saturating lookup read at 384 plus a value: entries 0..383 are 0, 384..639 hold 0..255
        /// and 640..1023 are 255. Any value from −384 to 639 therefore maps to a clamped byte
        /// without a comparison.
        /// </summary>
        private static byte[] clampTable;
        /// <summary>
        /// Set once InitializeTables has filled the tables; until then every array above holds
        /// zeros.
        /// </summary>
        private static bool tablesInitialized;

        /// <summary>
        /// Only allocates the tables at their fixed sizes; the values come from InitializeTables.
        /// </summary>
        static FrameConverter()
        {
            yFromRed = new double[256];
            yFromGreen = new double[256];
            yFromBlue = new double[256];
            uFromRed = new double[256];
            uFromGreen = new double[256];
            uFromBlue = new double[256];
            vFromRed = new double[256];
            vFromGreen = new double[256];
            vFromBlue = new double[256];
            crToRed = new int[256];
            cbToBlue = new int[256];
            cbToGreen = new int[256];
            crToGreen = new int[256];
            lumaScale = new int[256];
            clampTable = new byte[1024];
            tablesInitialized = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameConverter()
        {
        }

        /// <summary>
        /// Fills every lookup table on the first call and returns at once on later calls. Every
        /// converter here that reads the tables calls it first, and a new converter must do the
        /// same or it will read zeros.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void InitializeTables()
        {
            // Keeps the cost of repeated calls, one per frame conversion, down to a single flag
            // check.
            if (tablesInitialized)
            {
                return;
            }
            int i = 0;
            for (; i < 256; i++)
            {
                // Example: crToRed[255] = 127 × 104597 = 13283819, about 202.7 once shifted right
                // by 16, while crToRed[0] is −128 × 104597.
                crToRed[i] = (i - 128) * 104597;
                cbToBlue[i] = (i - 128) * 132201;
                cbToGreen[i] = (i - 128) * 25675;
                crToGreen[i] = (i - 128) * 53279;
                // The 16 subtracted here is the luma black level, written with the constant whose
                // value is also 16. lumaScale[16] is 0 and lumaScale[235] = 219 × 76309 =
                // 16711671, which shifts down to 254; inputs below 16 give negative entries, which
                // the clamp table absorbs.
                lumaScale[i] = 76309 * (i - FixedPointShift);
            }
            i = 0;
            // Builds clampTable in three runs: 384 zeros, the identity 0..255, then 384 copies of
            // 255. Across all byte inputs the converters' sums shift down to values between −277
            // (blue with Y=0, U=0) and 534 (blue with Y=255, U=255), which lies inside the covered
            // range.
            for (; i < 384; i++)
            {
                clampTable[i] = 0;
            }
            int clampIndex = 384;
            i = 0;
            for (; i < 256; i++)
            {
                clampTable[clampIndex++] = (byte)i;
            }
            i = 0;
            for (; i < 384; i++)
            {
                clampTable[clampIndex++] = 255;
            }
            // With the +16 and +128 offsets the callers add, Y stays within 16..235 and U and V
            // within 16..239 for any byte input, so the later byte casts never wrap. For example,
            // black (0,0,0) gives Y = 16 with U = V = 128, and white gives Y = 219.045 + 16,
            // stored as 235.
            for (int j = 0; j < 256; j++)
            {
                yFromRed[j] = 0.257 * j;
                yFromGreen[j] = 0.504 * j;
                yFromBlue[j] = 0.098 * j;
                uFromRed[j] = -0.148 * j;
                uFromGreen[j] = -0.291 * j;
                uFromBlue[j] = 0.439 * j;
                vFromRed[j] = 0.439 * j;
                vFromGreen[j] = -0.368 * j;
                vFromBlue[j] = -0.071 * j;
            }
            // Set last, after every table is filled.
            tablesInitialized = true;
        }

        /// <summary>
        /// Converts packed YUV, four bytes per pixel pair laid out as Y0, U, Y1, V, into 3-byte
        /// pixels written as blue, green, red. The first source row goes into the last destination
        /// row, so the image comes out bottom-up. Destination rows are tightly packed at width × 3
        /// bytes, and pixels are consumed two at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void YuyvToRgbFlipped(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            int rowBytes = width * 3;
            int rewind = rowBytes * 2;
            byte* src = (byte*)(void*)source;
            // Starts at the beginning of the last destination row.
            byte* dst = (byte*)(void*)destination + (height - 1) * rowBytes;
            int row = 0;
            for (; row < height; row++)
            {
                int col = 0;
                for (; col < width; col += 2)
                {
                    // Both pixels of the pair share one U and one V sample, so the chroma terms
                    // are looked up once and applied to each luma.
                    byte u = *(src + 1);
                    byte v = *(src + 3);
                    int redFromV = crToRed[v];
                    int greenFromU = cbToGreen[u];
                    int greenFromV = crToGreen[v];
                    int blueFromU = cbToBlue[u];
                    // Each channel is luma plus its chroma terms, shifted out of fixed point and
                    // clamped through clampTable. Y=16 with U=V=128 makes every term 0, so all
                    // three bytes read index 384 and come out 0. Y=235 with V=255 gives red
                    // (16711671 + 13283819) >> 16 = 457, which clamps to 255.
                    int luma = lumaScale[*src];
                    *(dst++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    luma = lumaScale[*(src + 2)];
                    *(dst++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    src = src + 4;
                }
                // Writing a row advances dst by one row, so stepping back two rows lands at the
                // start of the row above.
                dst = dst - rewind;
            }
        }

        /// <summary>
        /// Swaps, in place, the two equal-size chroma planes that follow a width × height luma
        /// plane, turning one 4:2:0 plane order into the other. For 640 × 480 the planes start at
        /// bytes 307200 and 384000 and each holds 76800 bytes; the luma plane is untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void XorSwapBlocks(IntPtr buffer, int width, int height)
        {
            byte* data = (byte*)(void*)buffer;
            byte* firstBlock;
            byte* secondBlock;
            int lumaSize = width * height;
            int chromaSize = lumaSize / 4;
            firstBlock = data + lumaSize;
            secondBlock = firstBlock + chromaSize;
            for (int i = 0; i < chromaSize; i++)
            {
                // Three XORs swap the two bytes without a temporary; the planes never overlap, so
                // no byte is XORed with itself.
                secondBlock[i] ^= firstBlock[i];
                firstBlock[i] ^= secondBlock[i];
                secondBlock[i] ^= firstBlock[i];
            }
        }

        /// <summary>
        /// Copies a planar 4:2:0 frame into a second buffer with the luma unchanged and the two
        /// chroma planes exchanged, the same reorder XorSwapBlocks does in place. Source and
        /// destination must be separate buffers: with one buffer, the first write in each chroma
        /// step would overwrite the byte the second write still has to read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void CopyPlanes(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            byte* srcFirstChroma;
            byte* srcSecondChroma;
            byte* dstFirstChroma;
            byte* dstSecondChroma;
            int lumaSize = width * height;
            int chromaSize = lumaSize / 4;
            srcFirstChroma = src + lumaSize;
            srcSecondChroma = srcFirstChroma + chromaSize;
            dstFirstChroma = dst + lumaSize;
            dstSecondChroma = dstFirstChroma + chromaSize;
            for (int i = 0; i < lumaSize; i++)
            {
                dst[i] = src[i];
            }
            for (int i = 0; i < chromaSize; i++)
            {
                dstFirstChroma[i] = srcSecondChroma[i];
                dstSecondChroma[i] = srcFirstChroma[i];
            }
        }

        /// <summary>
        /// Exchanges bytes 1 and 3 in every 4-byte group and leaves bytes 0 and 2 in place, so in
        /// packed YUV pairs the two chroma samples trade places (Y0 U Y1 V becomes Y0 V Y1 U). Each
        /// group covers two pixels, so a row spans width × 2 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void ReorderPixelChannels(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i += 2)
                {
                    *dst = *src;
                    *(dst + 3) = *(src + 1);
                    *(dst + 2) = *(src + 2);
                    *(dst + 1) = *(src + 3);
                    src = src + 4;
                    dst = dst + 4;
                }
            }
        }

        /// <summary>
        /// Converts a planar 4:2:0 frame whose U plane precedes its V plane into 3-byte blue,
        /// green, red pixels, top row first. Two source rows are converted per pass, and each
        /// chroma sample colours a 2 × 2 block of output pixels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void I420ToRgb(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            // Output rows are padded to a multiple of 4 bytes: width 5 gives 15 bytes, padded to
            // 16, while width 640 gives 1920, already aligned.
            int stride = width * 3;
            int remainder = stride % 4;
            if (remainder != 0)
            {
                stride = stride + 4 - remainder;
            }
            int lumaSize = width * height;
            byte* yRow1 = (byte*)(void*)source;
            byte* yRow2 = yRow1 + width;
            byte* dstRow1 = (byte*)(void*)destination;
            byte* dstRow2 = dstRow1 + stride;
            // The U plane begins right after the width × height luma plane, and the V plane starts
            // a quarter of that size later.
            byte* uPlane = yRow1 + lumaSize;
            byte* vPlane = yRow1 + lumaSize + lumaSize / 4;
            // With an odd width the last pair in each row has only one pixel, which the i + 1 <
            // width checks below skip.
            int oddWidth = 0;
            if ((width % 2) != 0)
            {
                oddWidth = 1;
            }
            // An odd final row is not converted: the loop height is rounded down to even and the V
            // start is moved back by width / 4 bytes.
            if ((height % 2) != 0)
            {
                height -= height % 2;
                vPlane -= width / 4;
            }
            for (int j = 0; j < height; j += 2)
            {
                int i = 0;
                for (; i < width; i += 2)
                {
                    byte u = *uPlane;
                    byte v = *vPlane;
                    int redFromV = crToRed[v];
                    int greenFromU = cbToGreen[u];
                    int greenFromV = crToGreen[v];
                    int blueFromU = cbToBlue[u];
                    int luma = lumaScale[*yRow1];
                    *(dstRow1++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dstRow1++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dstRow1++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    // For an odd width the last pair writes only its first pixel, so each output
                    // row still holds exactly width × 3 bytes before its padding.
                    if (i + 1 < width)
                    {
                        luma = lumaScale[*(yRow1 + 1)];
                        *(dstRow1++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                        *(dstRow1++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                        *(dstRow1++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    }
                    luma = lumaScale[*yRow2];
                    *(dstRow2++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dstRow2++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dstRow2++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    if (i + 1 < width)
                    {
                        luma = lumaScale[*(yRow2 + 1)];
                        *(dstRow2++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                        *(dstRow2++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                        *(dstRow2++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    }
                    // The luma pointers advance two pixels and the chroma pointers one sample per
                    // pass, matching the 2:1 horizontal subsampling.
                    yRow1 = yRow1 + 2;
                    yRow2 = yRow2 + 2;
                    uPlane = uPlane + 1;
                    vPlane = vPlane + 1;
                }
                // For an odd width the inner loop moved the luma pointers one byte past the row
                // end, and stepping yRow2 back puts it at the next unconverted row. Example: with
                // width 5, yRow2 starts at byte 5, advances 6 to 11 and steps back to 10, the
                // start of row 2.
                if (oddWidth != 0)
                {
                    yRow2 = yRow2 - 1;
                }
                // Skips the padding at the end of the second output row. That position is the
                // start of the next row pair, so dstRow1 takes it and dstRow2 moves one padded
                // stride further, while the luma pointers advance the same way with unpadded
                // width.
                dstRow2 = dstRow2 + (stride - width * 3);
                dstRow1 = dstRow2;
                dstRow2 = dstRow2 + stride;
                yRow1 = yRow2;
                yRow2 = yRow2 + width;
            }
        }

        /// <summary>
        /// Same conversion as I420ToRgb for a planar frame whose V plane comes first and U plane
        /// second; only the plane start addresses differ, along with which start moves back for an
        /// odd height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void Yv12ToRgb(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            int stride = width * 3;
            int remainder = stride % 4;
            if (remainder != 0)
            {
                stride = stride + 4 - remainder;
            }
            int lumaSize = width * height;
            byte* yRow1 = (byte*)(void*)source;
            byte* yRow2 = yRow1 + width;
            byte* dstRow1 = (byte*)(void*)destination;
            byte* dstRow2 = dstRow1 + stride;
            byte* vPlane = yRow1 + lumaSize;
            byte* uPlane = yRow1 + lumaSize + lumaSize / 4;
            int oddWidth = 0;
            if ((width % 2) != 0)
            {
                oddWidth = 1;
            }
            if ((height % 2) != 0)
            {
                height -= height % 2;
                uPlane -= width / 4;
            }
            for (int j = 0; j < height; j += 2)
            {
                int i = 0;
                for (; i < width; i += 2)
                {
                    byte u = *uPlane;
                    byte v = *vPlane;
                    int redFromV = crToRed[v];
                    int greenFromU = cbToGreen[u];
                    int greenFromV = crToGreen[v];
                    int blueFromU = cbToBlue[u];
                    int luma = lumaScale[*yRow1];
                    *(dstRow1++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dstRow1++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dstRow1++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    if (i + 1 < width)
                    {
                        luma = lumaScale[*(yRow1 + 1)];
                        *(dstRow1++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                        *(dstRow1++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                        *(dstRow1++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    }
                    luma = lumaScale[*yRow2];
                    *(dstRow2++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dstRow2++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dstRow2++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    if (i + 1 < width)
                    {
                        luma = lumaScale[*(yRow2 + 1)];
                        *(dstRow2++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                        *(dstRow2++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                        *(dstRow2++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    }
                    yRow1 = yRow1 + 2;
                    yRow2 = yRow2 + 2;
                    uPlane = uPlane + 1;
                    vPlane = vPlane + 1;
                }
                if (oddWidth != 0)
                {
                    yRow2 = yRow2 - 1;
                }
                dstRow2 = dstRow2 + (stride - width * 3);
                dstRow1 = dstRow2;
                dstRow2 = dstRow2 + stride;
                yRow1 = yRow2;
                yRow2 = yRow2 + width;
            }
        }

        /// <summary>
        /// Same packed-to-BGR conversion as YuyvToRgbFlipped, but written top-down: destination
        /// rows follow source order, with no flip and no row padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void PackedYuvToRgb(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            int rowBytes = width * 3;
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int j;
            int i;
            byte u;
            byte v;
            int redFromV;
            int greenFromU;
            int greenFromV;
            int blueFromU;
            int luma;
            for (j = 0; j < height; j++)
            {
                for (i = 0; i < width; i += 2)
                {
                    u = *(src + 1);
                    v = *(src + 3);
                    redFromV = crToRed[v];
                    greenFromU = cbToGreen[u];
                    greenFromV = crToGreen[v];
                    blueFromU = cbToBlue[u];
                    luma = lumaScale[*src];
                    *(dst++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    luma = lumaScale[*(src + 2)];
                    *(dst++) = clampTable[384 + ((luma + blueFromU) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma - greenFromU - greenFromV) >> FixedPointShift)];
                    *(dst++) = clampTable[384 + ((luma + redFromV) >> FixedPointShift)];
                    src = src + 4;
                }
            }
        }

        /// <summary>
        /// Copies a 4-byte-per-pixel image into another buffer upside down, one whole-row copy at a
        /// time: source row k goes to destination row height − 1 − k.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void FlipRowsVertically(IntPtr source, IntPtr destination, int width, int height)
        {
            int rowBytes = width * 4;
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination + rowBytes * (height - 1);
            int row = 0;
            for (; row < height; row++)
            {
                CopyMemory(dst, src, rowBytes);
                src += rowBytes;
                dst -= rowBytes;
            }
        }

        /// <summary>
        /// Flips a 4-byte-per-pixel image within its own buffer by swapping top and bottom rows
        /// through a temporary unmanaged row, moving inwards. For an odd height the middle row is
        /// left as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void FlipRowsInPlace(IntPtr buffer, int width, int height)
        {
            byte* top = (byte*)(void*)buffer;
            // Arithmetic on int* counts in 4-byte pixels, so this lands on the first byte of the
            // last row.
            byte* bottom = (byte*)((int*)top + width * (height - 1));
            // The temporary row is allocated once per call and freed after the last swap.
            IntPtr rowBuffer = Marshal.AllocHGlobal(width * 4);
            for (int i = 0; i < height / 2; i++)
            {
                CopyMemory((byte*)((void*)rowBuffer), top, width * 4);
                CopyMemory(top, bottom, width * 4);
                CopyMemory(bottom, (byte*)((void*)rowBuffer), width * 4);
                top += width * 4;
                bottom -= width * 4;
            }
            Marshal.FreeHGlobal(rowBuffer);
        }

        /// <summary>
        /// Converts 4-byte pixels to 3-byte pixels by copying the first three bytes of each and
        /// dropping the fourth; neither side has row padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DropAlphaChannel(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int srcIndex = 0;
            int dstIndex = 0;
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    dst[dstIndex] = src[srcIndex];
                    dst[dstIndex + 1] = src[srcIndex + 1];
                    dst[dstIndex + 2] = src[srcIndex + 2];
                    srcIndex += 4;
                    dstIndex += 3;
                }
            }
        }

        /// <summary>
        /// Same 4-to-3-byte reduction as DropAlphaChannel, but source rows are read from the bottom
        /// up, so the output is also vertically flipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DropAlphaFlipped(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int srcIndex = width * (height - 1) * 4;
            int dstIndex = 0;
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    dst[dstIndex] = src[srcIndex];
                    dst[dstIndex + 1] = src[srcIndex + 1];
                    dst[dstIndex + 2] = src[srcIndex + 2];
                    srcIndex += 4;
                    dstIndex += 3;
                }
                // Reading a row moved srcIndex one row forward, so subtracting two rows lands at
                // the start of the row above.
                srcIndex -= width * 4 * 2;
            }
        }

        /// <summary>
        /// Expands each 4-byte pixel pair into two 3-byte pixels that each carry their own copy of
        /// the shared bytes. From source bytes 0..3 it writes 0, 1, 3 and then 2, 1, 3, so Y0 U Y1
        /// V input becomes Y0 U V followed by Y1 U V.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void UnpackPixelPairs(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int j = 0;
            while (j < height)
            {
                int i = 0;
                while (i < width)
                {
                    *(dst++) = *src;
                    *(dst++) = *(src + 1);
                    *(dst++) = *(src + 3);
                    *(dst++) = *(src + 2);
                    *(dst++) = *(src + 1);
                    *(dst++) = *(src + 3);
                    src = src + 4;
                    i += 2;
                }
                j++;
            }
        }

        /// <summary>
        /// Reverses UnpackPixelPairs: from two 3-byte pixels it writes bytes 0, 1, 3, 2, turning Y0
        /// U V Y1 U V into Y0 U Y1 V. The shared bytes come from the first pixel only; bytes 4 and
        /// 5 of each 6-byte group are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void PackPixelPairs(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int j = 0;
            while (j < height)
            {
                int i = 0;
                while (i < width)
                {
                    *(dst++) = *src;
                    *(dst++) = *(src + 1);
                    *(dst++) = *(src + 3);
                    *(dst++) = *(src + 2);
                    src = src + 6;
                    i += 2;
                }
                j++;
            }
        }

        /// <summary>
        /// Works like UnpackPixelPairs but with 4-byte output pixels: each pair fills bytes 0–2 and
        /// 4–6 of an 8-byte block, and bytes 3 and 7 keep whatever the destination held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void SpreadPixelPairs(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int j = 0;
            while (j < height)
            {
                int i = 0;
                while (i < width)
                {
                    *dst = *src;
                    *(dst + 1) = *(src + 1);
                    *(dst + 2) = *(src + 3);
                    *(dst + 4) = *(src + 2);
                    *(dst + 5) = *(src + 1);
                    *(dst + 6) = *(src + 3);
                    src = src + 4;
                    dst = dst + 8;
                    i += 2;
                }
                j++;
            }
        }

        /// <summary>
        /// Reverses SpreadPixelPairs: from each 8-byte block it writes bytes 0, 1, 4, 2, keeping
        /// the second pixel's first byte but only the first pixel's other channels. Bytes 3, 5, 6
        /// and 7 are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void CompactPixelPairs(IntPtr source, IntPtr destination, int width, int height)
        {
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int j = 0;
            while (j < height)
            {
                int i = 0;
                while (i < width)
                {
                    *dst = *src;
                    *(dst + 1) = *(src + 1);
                    *(dst + 2) = *(src + 4);
                    *(dst + 3) = *(src + 2);
                    src = src + 8;
                    dst = dst + 4;
                    i += 2;
                }
                j++;
            }
        }

        /// <summary>
        /// Halves a packed two-bytes-per-pixel image in both directions. Each group of four source
        /// pixels (8 bytes) yields one output pair from source bytes 2, 5, 6 and 7: the second
        /// pixel of each source pair plus the chroma bytes of the second pair. Every second row is
        /// skipped, and oW and oH are halved on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DownsampleTopLeft(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            byte* src = (byte*)(void*)originalByteArray;
            byte* dst = (byte*)(void*)transformedByteArray;
            int rowBytes = oW * 2;
            int i = 0;
            for (; i < oH; i += 2)
            {
                int j = 0;
                for (; j < rowBytes; j += 8)
                {
                    *dst = *(src + 2);
                    *(dst + 1) = *(src + 5);
                    *(dst + 2) = *(src + 6);
                    *(dst + 3) = *(src + 7);
                    src = src + 8;
                    dst = dst + 4;
                }
                // Once a row's bytes have been read, skipping rowBytes more drops the next row, so
                // only rows 0, 2, 4 and so on are sampled.
                src += rowBytes;
            }
            oW = oW / 2;
            oH = oH / 2;
        }

        /// <summary>
        /// Halves a 4-byte-per-pixel image by keeping the first pixel of every horizontal pair on
        /// every second row; oW and oH are halved on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DownsampleByteSelect(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            byte* src = (byte*)(void*)originalByteArray;
            byte* dst = (byte*)(void*)transformedByteArray;
            int rowBytes = oW * 4;
            int i = 0;
            for (; i < oH; i += 2)
            {
                int j = 0;
                for (; j < rowBytes; j += 8)
                {
                    *dst = *src;
                    *(dst + 1) = *(src + 1);
                    *(dst + 2) = *(src + 2);
                    *(dst + 3) = *(src + 3);
                    src = src + 8;
                    dst = dst + 4;
                }
                src += rowBytes;
            }
            oW = oW / 2;
            oH = oH / 2;
        }

        /// <summary>
        /// Quarters a packed two-bytes-per-pixel image in both directions: from each 16-byte run of
        /// eight pixels it keeps source bytes 6, 13, 14 and 15, and it reads one row in four. For
        /// 640 × 480 input the output is 160 × 120, at 320 bytes per row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DownsampleQuarter(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            byte* src = (byte*)(void*)originalByteArray;
            byte* dst = (byte*)(void*)transformedByteArray;
            int rowBytes = oW * 2;
            int i = 0;
            for (; i < oH; i += 4)
            {
                int j = 0;
                for (; j < rowBytes; j += FixedPointShift)
                {
                    *dst = *(src + 6);
                    *(dst + 1) = *(src + 13);
                    *(dst + 2) = *(src + 14);
                    *(dst + 3) = *(src + 15);
                    src = src + FixedPointShift;
                    dst = dst + 4;
                }
                // One row has been read, so three more are skipped to reach the next sampled row.
                src = src + rowBytes * 3;
            }
            oW = oW / 4;
            oH = oH / 4;
        }

        /// <summary>
        /// Halves a 3-byte-per-pixel image by keeping the first pixel of every horizontal pair on
        /// every second row; oW and oH are halved on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void DownsamplePacked(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            byte* src = (byte*)(void*)originalByteArray;
            byte* dst = (byte*)(void*)transformedByteArray;
            int rowBytes = oW * 3;
            int i = 0;
            for (; i < oH; i += 2)
            {
                int j = 0;
                for (; j < rowBytes; j += 6)
                {
                    *dst = *src;
                    *(dst + 1) = *(src + 1);
                    *(dst + 2) = *(src + 2);
                    src = src + 6;
                    dst = dst + 3;
                }
                src += rowBytes;
            }
            oW = oW / 2;
            oH = oH / 2;
        }

        /// <summary>
        /// Halves a planar 4:2:0 frame in both directions into a new planar frame with the same
        /// plane order. Each 4 × 4 luma block yields a 2 × 2 output block from columns 1 and 3 of
        /// rows 0 and 2. Each chroma plane gives one sample per block, taken from odd columns on
        /// every second chroma row. For 640 × 480 the output is 320 × 240, with chroma planes at
        /// offsets 76800 and 96000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void SplitPlanesQuarter(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            int halfWidth = oW / 2;
            int halfHeight = oH / 2;
            int lumaSize = oW * oH;
            int halfSize = halfWidth * halfHeight;
            byte* srcRow1 = (byte*)(void*)originalByteArray;
            byte* dstRow1 = (byte*)(void*)transformedByteArray;
            // The second sampled luma row is two rows down, and its output goes to the next output
            // row, halfWidth bytes in.
            byte* srcRow2 = (byte*)(void*)originalByteArray + oW + oW;
            byte* dstRow2 = (byte*)(void*)transformedByteArray + halfWidth;
            byte* srcU = (byte*)(void*)originalByteArray + lumaSize;
            byte* dstU = (byte*)(void*)transformedByteArray + halfSize;
            byte* srcV = (byte*)(void*)originalByteArray + lumaSize + lumaSize / 4;
            byte* dstV = (byte*)(void*)transformedByteArray + halfSize + halfSize / 4;
            int i = 0;
            for (; i < oH; i += 4)
            {
                int j = 0;
                for (; j < oW; j += 4)
                {
                    *dstRow1 = *(srcRow1 + 1);
                    *(dstRow1 + 1) = *(srcRow1 + 3);
                    *dstRow2 = *(srcRow2 + 1);
                    *(dstRow2 + 1) = *(srcRow2 + 3);
                    *dstU = *(srcU + 1);
                    *dstV = *(srcV + 1);
                    srcRow1 = srcRow1 + 4;
                    srcRow2 = srcRow2 + 4;
                    srcU = srcU + 2;
                    srcV = srcV + 2;
                    dstRow1 = dstRow1 + 2;
                    dstRow2 = dstRow2 + 2;
                    dstU = dstU + 1;
                    dstV = dstV + 1;
                }
                // The inner loop moved each luma pointer one row, so three more rows reach the
                // next block of four. Each chroma pointer crossed one chroma row of oW / 2 bytes
                // and now skips one more. Each output row pointer skips the row the other one
                // filled.
                srcRow1 = srcRow1 + oW * 3;
                srcRow2 = srcRow2 + oW * 3;
                srcU = srcU + (oW / 2);
                srcV = srcV + (oW / 2);
                dstRow1 = dstRow1 + halfWidth;
                dstRow2 = dstRow2 + halfWidth;
            }
            oW = halfWidth;
            oH = halfHeight;
        }

        /// <summary>
        /// Quarters a planar 4:2:0 frame in both directions. Each 8 × 8 luma block yields a 2 × 2
        /// output block from columns 1 and 5 of rows 0 and 4. Each chroma plane gives one sample
        /// from column 1 of every four chroma columns on every fourth chroma row. For 640 × 480 the
        /// output is 160 × 120, with chroma planes at offsets 19200 and 24000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void SplitPlanesEighth(IntPtr originalByteArray, IntPtr transformedByteArray, ref int oW, ref int oH)
        {
            int quarterWidth = oW / 4;
            int quarterHeight = oH / 4;
            int lumaSize = oW * oH;
            int quarterSize = quarterWidth * quarterHeight;
            byte* srcRow1 = (byte*)(void*)originalByteArray;
            byte* dstRow1 = (byte*)(void*)transformedByteArray;
            byte* srcRow2 = (byte*)(void*)originalByteArray + 4 * oW;
            byte* dstRow2 = (byte*)(void*)transformedByteArray + quarterWidth;
            byte* srcU = (byte*)(void*)originalByteArray + lumaSize;
            byte* dstU = (byte*)(void*)transformedByteArray + quarterSize;
            byte* srcV = (byte*)(void*)originalByteArray + lumaSize + lumaSize / 4;
            byte* dstV = (byte*)(void*)transformedByteArray + quarterSize + quarterSize / 4;
            int i = 0;
            for (; i < oH; i += 8)
            {
                int j = 0;
                for (;
                    j < oW;
                    j += 8)
                {
                    *dstRow1 = *(srcRow1 + 1);
                    *(dstRow1 + 1) = *(srcRow1 + 5);
                    *dstRow2 = *(srcRow2 + 1);
                    *(dstRow2 + 1) = *(srcRow2 + 5);
                    *dstU = *(srcU + 1);
                    *dstV = *(srcV + 1);
                    srcRow1 = srcRow1 + 8;
                    srcRow2 = srcRow2 + 8;
                    srcU = srcU + 4;
                    srcV = srcV + 4;
                    dstRow1 = dstRow1 + 2;
                    dstRow2 = dstRow2 + 2;
                    dstU = dstU + 1;
                    dstV = dstV + 1;
                }
                // Each luma pointer has crossed one row, so seven more reach the next 8-row block.
                // Each chroma pointer has crossed one chroma row of oW / 2 bytes and skips three
                // more. Each output row pointer skips the row the other one filled.
                srcRow1 = srcRow1 + oW * 7;
                srcRow2 = srcRow2 + oW * 7;
                srcU = srcU + (oW * 3 / 2);
                srcV = srcV + (oW * 3 / 2);
                dstRow1 = dstRow1 + quarterWidth;
                dstRow2 = dstRow2 + quarterWidth;
            }
            oW = quarterWidth;
            oH = quarterHeight;
        }

        /// <summary>
        /// Packs a planar 4:2:0 frame into two bytes per pixel, four pixels per pass on each of two
        /// rows. Each int is Y0 | second-plane chroma &lt;&lt; 8 | Y1 &lt;&lt; 16 | first-plane
        /// chroma &lt;&lt; 24, which a little-endian machine stores as Y0, second-plane sample, Y1,
        /// first-plane sample. Both rows of a pair receive the same chroma. The loops assume a
        /// width that is a multiple of 4 and an even height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void PackYuv420ToInts(IntPtr origB, IntPtr destB, int ImgW, int ImgH)
        {
            int packedStride = 2 * ImgW;
            int lumaSize = ImgW * ImgH;
            byte* yRow1 = (byte*)(void*)origB;
            byte* yRow2 = yRow1 + ImgW;
            byte* firstChroma = yRow1 + lumaSize;
            byte* secondChroma = firstChroma + lumaSize / 4;
            byte* dstRow1 = (byte*)(void*)destB;
            byte* dstRow2 = dstRow1 + packedStride;
            for (int j = 0; j < ImgH; j += 2)
            {
                int i = 0;
                for (; i < ImgW; i += 4)
                {
                    *(int*)dstRow1 = *firstChroma << 24 | *(yRow1 + 1) << FixedPointShift | *secondChroma << 8 | *yRow1;
                    *(int*)dstRow2 = *firstChroma << 24 | *(yRow2 + 1) << FixedPointShift | *secondChroma << 8 | *yRow2;
                    *(int*)(dstRow1 + 4) = *(firstChroma + 1) << 24 | *(yRow1 + 3) << FixedPointShift | *(secondChroma + 1) << 8 | *(yRow1 + 2);
                    *(int*)(dstRow2 + 4) = *(firstChroma + 1) << 24 | *(yRow2 + 3) << FixedPointShift | *(secondChroma + 1) << 8 | *(yRow2 + 2);
                    yRow1 = yRow1 + 4;
                    yRow2 = yRow2 + 4;
                    secondChroma += 2;
                    firstChroma = firstChroma + 2;
                    dstRow1 += 8;
                    dstRow2 += 8;
                }
                // yRow2 has already advanced a full row, so it marks the start of the next pair;
                // each output pointer skips the row the other one filled.
                yRow1 = yRow2;
                yRow2 += ImgW;
                dstRow1 += packedStride;
                dstRow2 += packedStride;
            }
        }

        /// <summary>
        /// Same packing as PackYuv420ToInts with the chroma planes in swapped roles, so memory
        /// order is Y0, first-plane sample, Y1, second-plane sample.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void PackYvu420ToInts(IntPtr origB, IntPtr destB, int ImgW, int ImgH)
        {
            int packedStride = 2 * ImgW;
            int lumaSize = ImgW * ImgH;
            byte* yRow1 = (byte*)(void*)origB;
            byte* yRow2 = yRow1 + ImgW;
            byte* firstChroma = yRow1 + lumaSize;
            byte* secondChroma = firstChroma + lumaSize / 4;
            byte* dstRow1 = (byte*)(void*)destB;
            byte* dstRow2 = dstRow1 + packedStride;
            for (int j = 0; j < ImgH; j += 2)
            {
                int i = 0;
                for (; i < ImgW; i += 4)
                {
                    *(int*)dstRow1 = *secondChroma << 24 | *(yRow1 + 1) << FixedPointShift | *firstChroma << 8 | *yRow1;
                    *(int*)dstRow2 = *secondChroma << 24 | *(yRow2 + 1) << FixedPointShift | *firstChroma << 8 | *yRow2;
                    *(int*)(dstRow1 + 4) = *(secondChroma + 1) << 24 | *(yRow1 + 3) << FixedPointShift | *(firstChroma + 1) << 8 | *(yRow1 + 2);
                    *(int*)(dstRow2 + 4) = *(secondChroma + 1) << 24 | *(yRow2 + 3) << FixedPointShift | *(firstChroma + 1) << 8 | *(yRow2 + 2);
                    yRow1 = yRow1 + 4;
                    yRow2 = yRow2 + 4;
                    firstChroma += 2;
                    secondChroma = secondChroma + 2;
                    dstRow1 += 8;
                    dstRow2 += 8;
                }
                yRow1 = yRow2;
                yRow2 += ImgW;
                dstRow1 += packedStride;
                dstRow2 += packedStride;
            }
        }

        /// <summary>
        /// Unpacks two-bytes-per-pixel packed rows into a planar 4:2:0 frame. Luma comes from bytes
        /// 0 and 2 of each group, the first chroma plane from byte 3 and the second from byte 1,
        /// which is the order PackYuv420ToInts writes them in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void SplitPackedYuv(IntPtr origB, IntPtr destB, int ImgW, int ImgH)
        {
            int packedStride = 2 * ImgW;
            int lumaSize = ImgW * ImgH;
            byte* yRow1 = (byte*)(void*)destB;
            byte* yRow2 = yRow1 + ImgW;
            byte* firstChroma = yRow1 + lumaSize;
            byte* secondChroma = firstChroma + lumaSize / 4;
            byte* srcRow1 = (byte*)(void*)origB;
            byte* srcRow2 = srcRow1 + packedStride;
            for (int j = 0; j < ImgH; j += 2)
            {
                int i = 0;
                for (; i < ImgW; i += 2)
                {
                    *yRow1 = *srcRow1;
                    *(yRow1 + 1) = *(srcRow1 + 2);
                    *yRow2 = *srcRow2;
                    *(yRow2 + 1) = *(srcRow2 + 2);
                    *firstChroma = *(srcRow2 + 3);
                    *secondChroma = *(srcRow2 + 1);
                    yRow1 = yRow1 + 2;
                    yRow2 = yRow2 + 2;
                    secondChroma += 1;
                    firstChroma = firstChroma + 1;
                    srcRow1 += 4;
                    srcRow2 += 4;
                }
                // The second-row pointers have advanced one full row, so they mark the start of
                // the next pair.
                yRow1 = yRow2;
                yRow2 += ImgW;
                srcRow1 = srcRow2;
                srcRow2 += packedStride;
            }
        }

        /// <summary>
        /// Crops borderPixelWidth columns from each side and borderPixelHeight rows from top and
        /// bottom of a one-byte-per-pixel plane, then shrinks imageSize to match. Example: 640 ×
        /// 480 with borders 16 and 8 starts reading at 8 × 640 + 16 = 5136, copies 608 bytes from
        /// each of 464 rows and leaves imageSize at 608 × 464.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void CropPlane(IntPtr sourceByteArray, IntPtr destByteArray, int borderPixelWidth, int borderPixelHeight, ref Size imageSize)
        {
            byte* src = (byte*)(void*)sourceByteArray;
            byte* dst = (byte*)(void*)destByteArray;
            int srcIndex = borderPixelHeight * imageSize.Width + borderPixelWidth;
            int dstIndex = 0;
            for (int i = borderPixelHeight; i < imageSize.Height - borderPixelHeight; i++)
            {
                // Copies four bytes per step, so the cropped width is consumed in steps of 4.
                for (int j = borderPixelWidth; j < imageSize.Width - borderPixelWidth; j += 4)
                {
                    dst[dstIndex++] = src[srcIndex++];
                    dst[dstIndex++] = src[srcIndex++];
                    dst[dstIndex++] = src[srcIndex++];
                    dst[dstIndex++] = src[srcIndex++];
                }
                // After a row's kept bytes, skipping both side borders reaches the first kept byte
                // of the next row.
                srcIndex += borderPixelWidth + borderPixelWidth;
            }
            imageSize.Width = imageSize.Width - borderPixelWidth - borderPixelWidth;
            imageSize.Height = imageSize.Height - borderPixelHeight - borderPixelHeight;
        }

        /// <summary>
        /// Crops a planar 4:2:0 frame: the luma plane loses the given borders and each chroma plane
        /// loses half of them. The result is written as a new planar frame of the cropped size with
        /// the same plane order, and imageSize is updated to match. Rows are taken two at a time
        /// with one chroma sample per 2 × 2 block, and the chroma offsets halve the borders with
        /// integer division.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void CropAndSplitPlanes(IntPtr sourceByteArray, IntPtr destByteArray, int borderPixelWidth, int borderPixelHeight, ref Size imageSize)
        {
            int lumaSize = imageSize.Width * imageSize.Height;
            int croppedWidth = imageSize.Width - borderPixelWidth - borderPixelWidth;
            int croppedHeight = imageSize.Height - borderPixelHeight - borderPixelHeight;
            int croppedSize = croppedWidth * croppedHeight;
            byte* src = (byte*)(void*)sourceByteArray;
            byte* dst = (byte*)(void*)destByteArray;
            int lumaOffset = borderPixelHeight * imageSize.Width + borderPixelWidth;
            int srcRow1 = lumaOffset;
            int srcRow2 = lumaOffset + imageSize.Width;
            // The chroma planes are half the width and height of luma, so the crop origin halves
            // too. For 640 × 480 with borders 16 and 8 this is 4 × 320 + 8 = 1288 bytes into each
            // chroma plane, against 5136 into luma.
            int chromaOffset = borderPixelHeight / 2 * (imageSize.Width / 2) + borderPixelWidth / 2;
            int srcFirstChroma = lumaSize + chromaOffset;
            int srcSecondChroma = lumaSize + lumaSize / 4 + chromaOffset;
            int dstRow1 = 0;
            int dstRow2 = croppedWidth;
            int dstFirstChroma = dstRow1 + croppedSize;
            int dstSecondChroma = dstRow1 + croppedSize + croppedSize / 4;
            for (int k = borderPixelHeight; k < imageSize.Height - borderPixelHeight; k += 2)
            {
                for (int i = borderPixelWidth; i < imageSize.Width - borderPixelWidth; i += 2)
                {
                    dst[dstRow1++] = src[srcRow1++];
                    dst[dstRow1++] = src[srcRow1++];
                    dst[dstRow2++] = src[srcRow2++];
                    dst[dstRow2++] = src[srcRow2++];
                    dst[dstFirstChroma++] = src[srcFirstChroma++];
                    dst[dstSecondChroma++] = src[srcSecondChroma++];
                }
                // srcRow2 has reached the right border of its row, so adding both side borders
                // gives the first kept byte of the next pair. The chroma pointers moved half the
                // cropped width and now skip one chroma row's borders, a full chroma row of width
                // / 2 bytes in total.
                dstRow1 = dstRow2;
                dstRow2 = dstRow1 + croppedWidth;
                srcRow1 = srcRow2 + borderPixelWidth + borderPixelWidth;
                srcRow2 = srcRow1 + imageSize.Width;
                srcFirstChroma += (borderPixelWidth + borderPixelWidth) / 2;
                srcSecondChroma += (borderPixelWidth + borderPixelWidth) / 2;
            }
            imageSize.Width = croppedWidth;
            imageSize.Height = croppedHeight;
        }

        /// <summary>
        /// Converts 3-byte blue, green, red pixels into four bytes per pixel pair: the first
        /// pixel's Y at +0, the second pixel's Y at +2, the u-table value of the second pixel at +1
        /// and the v-table value of the first pixel at +3. Source and output are tightly packed, so
        /// rows need no separate step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void RgbToYuvPlanar(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int yIndex = 0;
            int uIndex = yIndex + 1;
            int vIndex = yIndex + 3;
            int blueIndex = 0;
            int greenIndex = 1;
            int redIndex = 2;
            int i = 0;
            for (; i < height; i++)
            {
                for (int j = 0; j < width; j += 2)
                {
                    // The double sum is truncated to a byte, and the table ranges keep it within
                    // 16..239, so it never wraps.
                    dst[yIndex] = (byte)(yFromBlue[(int)src[blueIndex]] + yFromGreen[(int)src[greenIndex]] + yFromRed[(int)src[redIndex]] + 16.0);
                    dst[vIndex] = (byte)(vFromBlue[(int)src[blueIndex]] + vFromGreen[(int)src[greenIndex]] + vFromRed[(int)src[redIndex]] + 128.0);
                    blueIndex += 3;
                    greenIndex += 3;
                    redIndex += 3;
                    yIndex += 2;
                    dst[yIndex] = (byte)(yFromBlue[(int)src[blueIndex]] + yFromGreen[(int)src[greenIndex]] + yFromRed[(int)src[redIndex]] + 16.0);
                    dst[uIndex] = (byte)(uFromBlue[(int)src[blueIndex]] + uFromGreen[(int)src[greenIndex]] + uFromRed[(int)src[redIndex]] + 128.0);
                    blueIndex += 3;
                    greenIndex += 3;
                    redIndex += 3;
                    yIndex += 2;
                    // Both chroma indices step four bytes, one pixel-pair group.
                    vIndex += 4;
                    uIndex += 4;
                }
            }
        }

        /// <summary>
        /// Produces the same packed output as RgbToYuvPlanar, but from 4-byte source pixels whose
        /// fourth byte is ignored. Output rows are written bottom-up, so the first source row fills
        /// the last output row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void RgbToYuvPlanarFlipped(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            // Start of the last output row, each row being width × 2 bytes.
            int yIndex = height * width * 2 - width * 2;
            int uIndex = yIndex + 1;
            int vIndex = yIndex + 3;
            int blueIndex = 0;
            int greenIndex = 1;
            int redIndex = 2;
            int i = 0;
            for (; i < height; i++)
            {
                for (int j = 0; j < width; j += 2)
                {
                    dst[yIndex] = (byte)(yFromBlue[(int)src[blueIndex]] + yFromGreen[(int)src[greenIndex]] + yFromRed[(int)src[redIndex]] + 16.0);
                    dst[vIndex] = (byte)(vFromBlue[(int)src[blueIndex]] + vFromGreen[(int)src[greenIndex]] + vFromRed[(int)src[redIndex]] + 128.0);
                    blueIndex += 4;
                    greenIndex += 4;
                    redIndex += 4;
                    yIndex += 2;
                    dst[yIndex] = (byte)(yFromBlue[(int)src[blueIndex]] + yFromGreen[(int)src[greenIndex]] + yFromRed[(int)src[redIndex]] + 16.0);
                    dst[uIndex] = (byte)(uFromBlue[(int)src[blueIndex]] + uFromGreen[(int)src[greenIndex]] + uFromRed[(int)src[redIndex]] + 128.0);
                    blueIndex += 4;
                    greenIndex += 4;
                    redIndex += 4;
                    yIndex += 2;
                    vIndex += 4;
                    uIndex += 4;
                }
                // Writing a row advanced yIndex one row, so subtracting two rows reaches the start
                // of the row above; the chroma indices are re-derived from it.
                yIndex -= width * 4;
                uIndex = yIndex + 1;
                vIndex = yIndex + 3;
            }
        }

        /// <summary>
        /// Converts 3-byte blue, green, red pixels into a planar 4:2:0 frame, two source rows per
        /// pass. Every pixel gets its own Y, while each 2 × 2 block contributes one V and one U
        /// computed from its top-left pixel only. The V plane follows luma directly and the U plane
        /// comes a quarter-size plane later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void RgbToYuv420Quad(IntPtr source, IntPtr destination, int width, int height)
        {
            InitializeTables();
            byte* src = (byte*)(void*)source;
            byte* dst = (byte*)(void*)destination;
            int yRow1 = 0;
            int yRow2 = width;
            int lumaSize = width * height;
            // vIndex starts immediately after the width × height luma plane, and uIndex a quarter
            // of that size further on.
            int vIndex = yRow1 + lumaSize;
            int uIndex = lumaSize + lumaSize / 4;
            int blue1 = 0;
            int green1 = 1;
            int red1 = 2;
            int rowBytes = width * 3;
            int blue2 = rowBytes;
            int green2 = rowBytes + 1;
            int red2 = rowBytes + 2;
            int i = 0;
            for (; i < height; i += 2)
            {
                for (int j = 0; j < width; j += 2)
                {
                    dst[yRow1] = (byte)(yFromBlue[(int)src[blue1]] + yFromGreen[(int)src[green1]] + yFromRed[(int)src[red1]] + 16.0);
                    dst[yRow2] = (byte)(yFromBlue[(int)src[blue2]] + yFromGreen[(int)src[green2]] + yFromRed[(int)src[red2]] + 16.0);
                    dst[vIndex] = (byte)(vFromBlue[(int)src[blue1]] + vFromGreen[(int)src[green1]] + vFromRed[(int)src[red1]] + 128.0);
                    dst[uIndex] = (byte)(uFromBlue[(int)src[blue1]] + uFromGreen[(int)src[green1]] + uFromRed[(int)src[red1]] + 128.0);
                    blue1 += 3;
                    green1 += 3;
                    red1 += 3;
                    blue2 += 3;
                    green2 += 3;
                    red2 += 3;
                    yRow1++;
                    yRow2++;
                    dst[yRow1] = (byte)(yFromBlue[(int)src[blue1]] + yFromGreen[(int)src[green1]] + yFromRed[(int)src[red1]] + 16.0);
                    dst[yRow2] = (byte)(yFromBlue[(int)src[blue2]] + yFromGreen[(int)src[green2]] + yFromRed[(int)src[red2]] + 16.0);
                    blue1 += 3;
                    green1 += 3;
                    red1 += 3;
                    blue2 += 3;
                    green2 += 3;
                    red2 += 3;
                    yRow1++;
                    yRow2++;
                    uIndex++;
                    vIndex++;
                }
                // yRow2 and the second-row source indices have advanced one full row, so they
                // become the first row of the next pair, and the second-row indices move one more
                // row on.
                yRow1 = yRow2;
                yRow2 += width;
                red1 = red2;
                blue1 = blue2;
                green1 = green2;
                red2 += rowBytes;
                green2 += rowBytes;
                blue2 += rowBytes;
            }
        }

        /// <summary>
        /// Copies a 3-byte-per-pixel image into another buffer upside down, last source row first,
        /// using whole-row copies with no padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void FlipRowsCopy(IntPtr origRGB, IntPtr destRGB, int ImgW, int ImgH)
        {
            byte* src = (byte*)(void*)origRGB;
            byte* dst = (byte*)(void*)destRGB;
            int rowBytes = ImgW * 3;
            // Start of the last source row.
            byte* source = src + ImgW * ImgH * 3 - rowBytes;
            for (int i = 0; i < ImgH; i++)
            {
                CopyMemory(dst, source, rowBytes);
                dst += rowBytes;
                source -= rowBytes;
            }
        }
    }
}
