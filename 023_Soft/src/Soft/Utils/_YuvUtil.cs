/*
 * Converts raw video frames between packed YUY2, planar 4:2:0 with either chroma-plane order, 24-
 * and 32-bit RGB, and 3- and 4-byte-per-pixel YUV. It also flips frames vertically, decimates them
 * and crops them. Every method works through unsafe pointers into unmanaged buffers supplied by
 * the caller; none takes a buffer length, so each buffer must be at least as large as the layout
 * the method walks. The YUV-to-RGB paths use integer tables in 16.16 fixed point and a saturating
 * clip table, and the RGB-to-YUV paths use per-channel double tables. Each method that reads these
 * tables calls InitializeFormatTables first. The down-sampling and truncate methods report the new
 * frame size back through ref parameters.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Soft.Utils
{
    //***********************************

    /// <summary>
    /// YUV format conversions
    /// </summary>
    internal class _YuvUtil
    {

        #region Constant

        /// <summary>
        /// Number of fractional bits in the integer YUV-to-RGB tables: each entry is a coefficient
        /// scaled by 65536, so shifting a summed term right by 16 gives whole channel units; e.g.
        /// tab_76309[235] = 76309 * 219 = 16711671, and 16711671 &gt;&gt; 16 = 254.
        /// </summary>
        private const int SCALEBITS = 16;
        private const int ONE_HALF = 32768;

        #endregion

        #region Static method

        /// <summary>
        /// Binds to the kernel32 RtlMoveMemory export to copy length bytes between raw pointers;
        /// the row-flipping methods use it to move whole rows at once, so they need a platform
        /// where kernel32.dll exists.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe void CopyMemory(byte* destination, byte* source, int length);

        #endregion

        #region LUT Table

        /// <summary>
        /// Per-channel RGB-to-YUV contributions, indexed by the 0–255 channel value and holding
        /// coefficient times value as doubles. The converters add three entries plus 16 (Y) or 128
        /// (U, V) and truncate to byte. Over all inputs the sums stay between about 16 and 240, so
        /// the byte cast never wraps; white gives 65.535 + 128.52 + 24.99 + 16 = 235.045, stored as
        /// 235.
        /// </summary>
        private static double[] r2y_table = new double[256];
        private static double[] g2y_table = new double[256];
        private static double[] b2y_table = new double[256];

        /// <summary>
        /// The U and V coefficients each sum to zero across R, G and B, so gray inputs land near
        /// 128; the extremes, B = 255 alone for U or R = 255 alone for V, reach 0.439 * 255 + 128 ≈
        /// 239.9.
        /// </summary>
        private static double[] r2u_table = new double[256];
        private static double[] g2u_table = new double[256];
        private static double[] b2u_table = new double[256];

        private static double[] r2v_table = new double[256];
        private static double[] g2v_table = new double[256];
        private static double[] b2v_table = new double[256];

        /// <summary>
        /// Integer YUV-to-RGB terms in 16.16 fixed point, indexed by the raw byte. The four chroma
        /// tables hold (value - 128) times a coefficient and tab_76309 holds (value - 16) times its
        /// coefficient, so chroma 128 and luma 16 contribute exactly 0. Blue is luma plus cbu,
        /// green is luma minus cgu minus cgv, and red is luma plus crv.
        /// </summary>
        private static int[] crv_table = new int[256];
        private static int[] cbu_table = new int[256];
        private static int[] cgu_table = new int[256];
        private static int[] cgv_table = new int[256];
        private static int[] tab_76309 = new int[256];
        /// <summary>
        /// Saturating lookup: indexes 0–383 hold 0, 384–639 hold 0–255 and 640–1023 hold 255, so
        /// clp_value[384 + x] clamps any x from -384 to 639. With byte inputs the shifted sums run
        /// from -277 (luma 0, U 0, blue) to 534 (luma 255, U 255, blue), always inside that window;
        /// e.g. x = -20 reads index 364 → 0, and x = 300 reads index 684 → 255.
        /// </summary>
        private static byte[] clp_value = new byte[1024];

        /// <summary>
        /// Set once every table is filled; InitializeFormatTables tests it, so repeated calls from
        /// the converters cost only a flag check.
        /// </summary>
        private static bool g_initialized = false;

        #endregion

        #region Method

        /// <summary>
        /// Clamp an integer between 0 and 255, note that the parameter is passed by value.
        /// </summary>
        /// <param name="i">integer to be clmaped</param>
        /// <returns>type of byte value</returns>
        public byte clamp(int i)
        {
            // A bit above the low eight means i is negative or above 255. For such values ~i >> 31
            // is 0 when i is negative and -1 (all ones) when i is positive, and masking with 0xFF
            // turns that into 0 or 255; e.g. -5 → 0 and 300 → 255, while 0–255 pass through
            // unchanged.
            if ((i & unchecked((int)0xffffff00)) != 0)
            {
                i = (~i >> 31) & 0xFF;
            }
            return (byte)i;
        }


        //-------------------------------------------- 

        /// <summary>
        /// Initialize the fomat converstion lut's.
        /// </summary>
        public static void InitializeFormatTables()
        {
            // The early return makes the fill happen at most once per process; all tables are
            // static and shared by every converter.
            if (g_initialized)
            {
                return;
            }

            int i;

            for (i = 0; i < 256; i++)
            {
                // Chroma products are centred on 128 and luma on 16; e.g. crv_table[0] = -128 *
                // 104597 = -13388416, and tab_76309[16] = 0.
                crv_table[i] = (i - 128) * 104597;
                cbu_table[i] = (i - 128) * 132201;
                cgu_table[i] = (i - 128) * 25675;
                cgv_table[i] = (i - 128) * 53279;
                tab_76309[i] = 76309 * (i - 16);
            }

            // The clip table is built in three runs: 384 zeros for negative results, the identity
            // 0–255, then 384 copies of 255 for overflow. j carries the write position across the
            // last two loops and ends at 1024.
            for (i = 0; i < 384; i++)
            {
                clp_value[i] = 0;
            }

            int j = 384;

            for (i = 0; i < 256; i++)
            {
                clp_value[j++] = (byte)i;
            }

            for (i = 0; i < 384; i++)
            {
                clp_value[j++] = 255;
            }

            // Fills the double-precision RGB-to-YUV tables with one product per channel value.
            for (int k = 0; k < 256; k++)
            {
                r2y_table[k] = 0.257 * k;
                g2y_table[k] = 0.504 * k;
                b2y_table[k] = 0.098 * k;
                r2u_table[k] = -0.148 * k;
                g2u_table[k] = -0.291 * k;
                b2u_table[k] = 0.439 * k;
                r2v_table[k] = 0.439 * k;
                g2v_table[k] = -0.368 * k;
                b2v_table[k] = -0.071 * k;
            }

            // The flag is set only after every table is complete.
            g_initialized = true;

        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 to RGB 24
        /// </summary>
        /// <param name="yuy2Buf">YUY2 data</param>
        /// <param name="rgb24Buf">RGB24 data</param>
        /// <param name="width">frame width</param>
        /// <param name="height">frame height</param>
        public static unsafe void Yuy2ToRgb24(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            // The tables must be filled before the lookups below.
            InitializeFormatTables();

            // Output rows are width * 3 bytes with no padding; doubleW2 is two such rows and is
            // used to step back after each row.
            int w2 = width * 3;
            int doubleW2 = w2 * 2;

            int a0, a1;
            byte t0, t1;
            int r;
            int u, v, guv, bu, count;

            byte* src = (byte*)yuy2Buf;
            // Writing starts at the last output row, so the image comes out bottom-up: source row
            // 0 lands in output row height - 1.
            byte* dst = (byte*)rgb24Buf + (height - 1) * w2;

            for (count = 0; count < height; count++)
            {
                // Each step consumes one 4-byte Y0 U Y1 V group and writes two 3-byte pixels that
                // share its U and V.
                for (int i = 0; i < width; i += 2)
                {
                    a0 = src[0];		// Y1
                    t0 = src[1];		// U
                    a1 = src[2];		// Y2
                    t1 = src[3];		// V

                    // The shared chroma terms are looked up once per pair: U feeds blue and green,
                    // and V feeds red and green.
                    v = crv_table[t1];
                    u = cgu_table[t0];
                    guv = cgv_table[t1];
                    bu = cbu_table[t0];
                    r = tab_76309[a0];
                    // Output byte order is blue, green, red: byte 0 adds the U term and byte 2 the
                    // V term. With U = V = 128 each channel reduces to the luma term, so Y 235
                    // gives 254 in all three.
                    dst[0] = (byte)clp_value[384 + ((r + bu) >> SCALEBITS)];
                    dst[1] = (byte)clp_value[384 + ((r - u - guv) >> SCALEBITS)];
                    dst[2] = (byte)clp_value[384 + ((r + v) >> SCALEBITS)];

                    r = tab_76309[a1];
                    dst[3] = (byte)clp_value[384 + ((r + bu) >> SCALEBITS)];
                    dst[4] = (byte)clp_value[384 + ((r - u - guv) >> SCALEBITS)];
                    dst[5] = (byte)clp_value[384 + ((r + v) >> SCALEBITS)];

                    src += 4;
                    dst += 6;
                }

                // The row loop left dst one row past where the row started; subtracting two rows
                // lands at the start of the row above. For width 4 and height 2, dst starts at 12,
                // reaches 24, then drops to 0.
                dst -= doubleW2;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 to YUY
        /// </summary>
        /// <param name="yv12Buf">YV12 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12ToYv12UV(IntPtr yv12Buf, int width, int height)
        {

            byte* yv12 = (byte*)yv12Buf;
            int nView;
            byte* vPlanep, urPlanep;
            // Luma fills width * height bytes, and each of the two chroma planes after it is a
            // quarter of that; 640x480 gives 307200 luma bytes and planes of 76800 bytes at
            // offsets 307200 and 384000.
            int j = width * height;
            nView = j / 4;
            vPlanep = yv12 + j;
            urPlanep = vPlanep + nView;

            // Exchanges the two chroma planes in place, byte by byte, which reverses their order
            // and leaves luma untouched.
            for (int i = 0; i < nView; i++)
            {
                // Three XORs swap the pair without a temporary: a ^ b, then b ^ (a ^ b) = a, then
                // (a ^ b) ^ a = b. The two planes never overlap because they are nView bytes
                // apart.
                urPlanep[i] = (byte)(urPlanep[i] ^ vPlanep[i]);
                vPlanep[i] = (byte)(vPlanep[i] ^ urPlanep[i]);
                urPlanep[i] = (byte)(urPlanep[i] ^ vPlanep[i]);
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 to Yv12
        /// </summary>
        /// <param name="yv12Buf">YV12 data</param>
        /// <param name="yv12UVBuffer">YV12 Data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12ToYv12UV(IntPtr yv12Buf, IntPtr yv12UVBuffer, int width, int height)
        {

            byte* yv12 = (byte*)yv12Buf;
            byte* yv12UV = (byte*)yv12UVBuffer;

            byte* vPlanep, vPlanepout, urPlanep, urPlanepout;
            int j, nView;
            j = width * height;
            nView = j / 4;
            vPlanep = yv12 + j;
            urPlanep = vPlanep + nView;

            // The output uses the same plane offsets as the input, so both buffers have the same
            // dimensions and a total size of width * height * 3 / 2.
            vPlanepout = yv12UV + j;
            urPlanepout = vPlanepout + nView;

            // Luma is copied unchanged, then each source chroma plane is written into the other's
            // position; the source buffer is not modified.
            for (int i = 0; i < j; i++)
            {
                yv12UV[i] = yv12[i];
            }

            for (int i = 0; i < nView; i++)
            {
                vPlanepout[i] = urPlanep[i];
                urPlanepout[i] = vPlanep[i];
            }

        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 to Yuy2
        /// </summary>
        /// <param name="yuy2Buf">YUY2 data</param>
        /// <param name="yuy2UVBuffer">YUY2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2ToYuy2UV(IntPtr yuy2Buf, IntPtr yuy2UVBuffer, int width, int height)
        {

            byte* yuy2 = (byte*)yuy2Buf;
            byte* yuy2UV = (byte*)yuy2UVBuffer;

            // Both pointers advance four bytes per pixel pair with no row padding, so the row loop
            // simply repeats the pair walk height times.
            for (int i = 0; i < height; i++)
            {
                // Bytes 1 and 3 of every 4-byte group are swapped and bytes 0 and 2 copied as they
                // are; e.g. {10, 20, 30, 40} becomes {10, 40, 30, 20}. In the Y0 U Y1 V layout
                // used elsewhere in this class, that exchanges U and V and keeps both luma
                // samples.
                for (int j = 0; j < width; j += 2)
                {
                    yuy2UV[0] = yuy2[0];
                    yuy2UV[3] = yuy2[1];
                    yuy2UV[2] = yuy2[2];
                    yuy2UV[1] = yuy2[3];

                    yuy2 += 4;
                    yuy2UV += 4;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12UV to RGB24
        /// </summary>
        /// <param name="yv12Buf">Yv12 UV data</param>
        /// <param name="rgb24Buf">RGB24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12UVToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            InitializeFormatTables();

            // Output rows are padded to a multiple of four bytes: width 5 gives 15 bytes, mod 3,
            // so lineLength becomes 16, while width 640 stays at 1920.
            int lineLength = width * 3;

            int mod = lineLength % 4;
            if (mod != 0)
            {
                lineLength = lineLength + 4 - mod;
            }

            int frameSize = width * height;
            int current, line;

            byte u, v;
            int r, rv, gv, guv, ub;

            int halfModified = 0;

            byte* yv12 = (byte*)yv12Buf;

            // Two luma rows and two output rows are handled together because each chroma sample
            // covers a 2x2 pixel block.
            byte* yv12row = yv12 + width;
            byte* rgb24 = (byte*)rgb24Buf;
            byte* rgb24row = rgb24 + lineLength;
            // The first chroma plane after luma is read as U (through vsrc) and the second as V
            // (through usrc), the reverse of Yv12ToRgb24Downward.
            byte* vsrc = yv12 + frameSize;
            byte* usrc = yv12 + frameSize + frameSize / 4;

            // With an odd width, the pair loop reads one luma byte past each row; halfModified
            // lets the row-pair step pull the lower pointer back.
            if (width % 2 != 0)
            {
                halfModified = 1;
            }

            // An odd height drops the last row, and the second chroma plane's start moves back by
            // width / 4 to where it follows a first plane sized for the even rows. For 8x5,
            // frameSize 40 puts it at 40 + 10 = 50, and the adjustment gives 48 = 40 + 4 * 2.
            if (height % 2 != 0)
            {
                height -= height % 2;
                usrc -= width / 4;
            }

            for (line = 0; line < height; line += 2)
            {
                for (current = 0; current < width; current += 2)
                {
                    // u feeds blue and green and v feeds red and green, so the four pixels of the
                    // 2x2 block share these four terms.
                    u = *vsrc;
                    v = *usrc;

                    rv = crv_table[v];
                    guv = cgu_table[u];
                    gv = cgv_table[v];
                    ub = cbu_table[u];

                    // Two pixels from the upper luma row go to rgb24 and two from the lower row go
                    // to rgb24row, each in blue, green, red order.
                    r = tab_76309[*yv12];
                    rgb24[0] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24[1] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24[2] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*(yv12 + 1)];
                    rgb24[3] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24[4] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24[5] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*yv12row];
                    rgb24row[0] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24row[1] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24row[2] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*(yv12row + 1)];
                    rgb24row[3] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24row[4] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24row[5] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    yv12 += 2;
                    yv12row += 2;
                    rgb24 += 6;
                    rgb24row += 6;

                    // The chroma pointers advance one sample per pixel pair and are never rewound,
                    // so each chroma row is taken to follow the previous one directly.
                    vsrc++;
                    usrc++;
                }

                // With width 5, three pairs move yv12row from 5 to 11; stepping back one leaves it
                // at 10, the start of the next row pair.
                if (halfModified != 0)
                    yv12row--;
                // rgb24row now sits just past the last pixel pair written in the second output row.
                // Moving it to one full line past that row's start puts it at the next row pair.
                rgb24row += lineLength - 6 * ((width + 1) / 2);
                // The next upper output row starts where the adjusted rgb24row now points, and the
                // lower one follows it by one padded line.
                rgb24 = rgb24row;
                rgb24row += lineLength;
                // The upper luma pointer resumes where the lower one ended, at the start of the
                // next pair of rows, and the lower one moves one row past it.
                yv12 = yv12row;
                yv12row += width;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 to RGB24
        /// </summary>
        /// <param name="yv12Buf">Yv12 data</param>
        /// <param name="rgb24Buf">RGB24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12ToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            InitializeFormatTables();

            // Same stride rule as Yv12UVToRgb24Downward: width * 3 rounded up to a multiple of
            // four.
            int width3 = width * 3;
            int lineLength = width3;

            int mod = width3 % 4;
            if (mod != 0)
            {
                lineLength = width3 + 4 - mod;
            }

            int frameSize = width * height;

            int current, line;

            byte u, v;
            int r, rv, gv, guv, ub;

            int halfModified = 0;

            byte* yv12 = (byte*)yv12Buf;

            byte* yv12row = yv12 + width;
            byte* rgb24 = (byte*)rgb24Buf;
            byte* rgb24row = rgb24 + lineLength;
            // Here the first chroma plane is read as V and the second as U. Apart from that plane
            // order, the loop matches Yv12UVToRgb24Downward.
            byte* usrc = yv12 + frameSize;
            byte* vsrc = yv12 + frameSize + frameSize / 4;

            if (width % 2 != 0)
                halfModified = 1;
            // Dropping an odd last row moves the second plane back by width / 4; e.g. for 8x5 it
            // moves from 50 to 48.
            if (height % 2 != 0)
            {
                height -= height % 2;
                vsrc -= width / 4;
            }

            for (line = 0; line < height; line += 2)
            {
                for (current = 0; current < width; current += 2)
                {
                    // u is read from the second plane through vsrc, and v from the first plane
                    // through usrc.
                    u = *vsrc;
                    v = *usrc;

                    rv = crv_table[v];
                    guv = cgu_table[u];
                    gv = cgv_table[v];
                    ub = cbu_table[u];
                    
                    r = tab_76309[*yv12];
                    rgb24[0] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24[1] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24[2] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*(yv12 + 1)];
                    rgb24[3] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24[4] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24[5] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*yv12row];
                    rgb24row[0] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24row[1] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24row[2] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    r = tab_76309[*(yv12row + 1)];
                    rgb24row[3] = (byte)clp_value[384 + ((r + ub) >> SCALEBITS)];
                    rgb24row[4] = (byte)clp_value[384 + ((r - guv - gv) >> SCALEBITS)];
                    rgb24row[5] = (byte)clp_value[384 + ((r + rv) >> SCALEBITS)];

                    yv12 += 2;
                    yv12row += 2;
                    rgb24 += 6;
                    rgb24row += 6;

                    usrc++;
                    vsrc++;
                }

                // Takes back the one-byte overrun from walking an odd width in pairs, so the lower
                // row pointer lands on the start of the next row pair.
                if (halfModified != 0)
                    yv12row--;
                // Moves rgb24row from just past its last written pair to the start of the
                // following padded row, which becomes the next upper output row.
                rgb24row += lineLength - 6 * ((width + 1) / 2);
                rgb24 = rgb24row;
                rgb24row += lineLength;
                yv12 = yv12row;
                yv12row += width;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 to RGB24
        /// </summary>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="rgb24Buf">RGB24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2ToRgb24Downward(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            InitializeFormatTables();

            int current, line;
            byte a0, t0, a1, t1;
            int y, u, v, guv, bu;

            // Unlike Yuy2ToRgb24, output starts at row 0 and keeps the source row order. Rows are
            // unpadded width * 3 bytes, so both pointers run straight on with no per-row
            // adjustment.
            byte* src = (byte*)yuy2Buf;
            byte* dst = (byte*)rgb24Buf;


            for (line = 0; line < height; line++)
            {
                for (current = 0; current < width; current += 2)
                {

                    a0 = src[0];		// Y1
                    t0 = src[1];		// U
                    a1 = src[2];		// Y2
                    t1 = src[3];		// V

                    // Same fixed-point math and blue, green, red byte order as Yuy2ToRgb24.
                    v = crv_table[t1];
                    u = cgu_table[t0];
                    guv = cgv_table[t1];
                    bu = cbu_table[t0];
                    y = tab_76309[a0];
                    dst[0] = (byte)clp_value[384 + ((y + bu) >> SCALEBITS)];
                    dst[1] = (byte)clp_value[384 + ((y - u - guv) >> SCALEBITS)];
                    dst[2] = (byte)clp_value[384 + ((y + v) >> SCALEBITS)];

                    y = tab_76309[a1];
                    dst[3] = (byte)clp_value[384 + ((y + bu) >> SCALEBITS)];
                    dst[4] = (byte)clp_value[384 + ((y - u - guv) >> SCALEBITS)];
                    dst[5] = (byte)clp_value[384 + ((y + v) >> SCALEBITS)];

                    src += 4;
                    dst += 6;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb32 Data Downward
        /// </summary>
        /// <param name="rgb32Src">Rgb32 data</param>
        /// <param name="rgb32Dst">RGB32 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb32Downward(IntPtr rgb32Src, IntPtr rgb32Dst, int width, int height)
        {

            // Each row is width * 4 bytes. dst starts at the last row and moves up while src moves
            // down, so source row i becomes destination row height - 1 - i; this overload works
            // between two separate buffers.
            int line = width * 4;
            byte* src = (byte*)rgb32Src;
            byte* dst = (byte*)rgb32Dst + line * (height - 1);

            for (int i = 0; i < height; i++)
            {
                CopyMemory(dst, src, line);
                src += line;
                dst -= line;
            }

        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb32 Data Downward
        /// </summary>
        /// <param name="rgb32Src">Rgb32 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb32Downward(IntPtr rgb32Src, int width, int height)
        {

            byte* top = (byte*)rgb32Src;
            // bottom starts at the last row; the two pointers step toward each other and meet in
            // the middle.
            byte* bottom = top + width * (height - 1) * 4;
             
            // One row of unmanaged scratch memory holds the top row while the bottom row
            // overwrites it.
            IntPtr af = Marshal.AllocHGlobal( width * 4);
           
            // height / 2 swaps cover every row pair, and with an odd height the middle row stays
            // in place; height 5 swaps rows 0↔4 and 1↔3 and keeps row 2.
            for (int i = 0; i < height / 2; i++)
            {
                CopyMemory((byte*)af, top, width*4);
                CopyMemory(top, bottom, width * 4);
                CopyMemory(bottom, (byte*)af, width * 4);
                top += width *4;
                bottom -= width *4;
            }
            // The scratch row is released after all swaps.
            Marshal.FreeHGlobal(af);
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb32 to Rgb24
        /// </summary>
        /// <param name="rgb32Buffer">Rgb32 data</param>
        /// <param name="rgb24Buffer">Rgb24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb32ToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height)
        {
            byte* rgb32 = (byte*)rgb32Buffer;
            byte* rgb24 = (byte*)rgb24Buffer;

            int i32 = 0;
            int i24 = 0;

            // Copies the first three bytes of every 4-byte pixel in their original order and drops
            // the fourth. Rows are packed without padding on both sides, so one running index per
            // buffer covers the whole frame.
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {

                    rgb24[i24] = rgb32[i32];
                    rgb24[i24 + 1] = rgb32[i32 + 1];
                    rgb24[i24 + 2] = rgb32[i32 + 2];
                    i32 += 4;
                    i24 += 3;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb32 to Rgb24 Downward
        /// </summary>
        /// <param name="rgb32Buffer">Rgb32 data</param>
        /// <param name="rgb24Buffer">Rgb24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb32DownToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height)
        {
            byte* rgb32 = (byte*)rgb32Buffer;
            byte* rgb24 = (byte*)rgb24Buffer;

            // Reading starts at the last source row, so the output is flipped vertically while the
            // fourth byte of each pixel is dropped.
            int i32 = width * (height - 1) * 4;
            int i24 = 0;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {

                    rgb24[i24] = rgb32[i32];
                    rgb24[i24 + 1] = rgb32[i32 + 1];
                    rgb24[i24 + 2] = rgb32[i32 + 2];
                    i32 += 4;
                    i24 += 3;
                }

                // After a row, i32 sits at the start of the next source row; stepping back two
                // rows reaches the row above. For width 2 and height 2, i32 starts at 8, reaches
                // 16, then returns to 0.
                i32 -= (width * 4 * 2);
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 to Yuv24
        /// </summary>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="yuv24Buf">Yuv24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2ToYuv24(IntPtr yuy2Buf, IntPtr yuv24Buf, int width, int height)
        {
            byte* yuy2 = (byte*)yuy2Buf;
            byte* yuv24 = (byte*)yuv24Buf;

            for (int i = 0; i < height; i++)
            {
                // Each 4-byte Y0 U Y1 V group expands into two 3-byte pixels, Y0 U V then Y1 U V,
                // so both pixels carry the pair's shared chroma.
                for (int j = 0; j < width; j += 2)
                {

                    // yy, uu and vv are offsets 1, 2 and 3 from the current output pair, so yy[3]
                    // and uu[3] fall on output bytes 4 and 5.
                    byte* yy = yuv24 + 1;
                    byte* uu = yy + 1;
                    byte* vv = uu + 1;

                    // Output byte 0 gets Y0, bytes 1 and 4 get source byte 1, bytes 2 and 5 get
                    // source byte 3, and byte 3 gets Y1 from source byte 2.
                    yuv24[0] = yuy2[0];
                    yy[0] = yuy2[1];
                    yy[3] = yuy2[1];

                    uu[0] = yuy2[3];
                    uu[3] = yuy2[3];

                    vv[0] = yuy2[2];

                    yuy2 += 4;
                    yuv24 += 6;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuv24 to Yuy2
        /// </summary>
        /// <param name="yuv24Buf">Yuv24 data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuv24ToYuy2(IntPtr yuv24Buf, IntPtr yuy2Buf, int width, int height)
        {
            byte* yuv24 = (byte*)yuv24Buf;
            byte* yuy2 = (byte*)yuy2Buf;

            for (int i = 0; i < height; i++)
            {
                // Each pair of 3-byte pixels packs into one 4-byte group: the first pixel's bytes
                // 0 and 1 become bytes 0 and 1, the second pixel's byte 0 becomes byte 2, and the
                // first pixel's byte 2 becomes byte 3. The second pixel's last two bytes are never
                // read, and a round trip through Yuy2ToYuv24 and back restores the original bytes.
                for (int j = 0; j < width; j += 2)
                {

                    byte* yy = yuv24 + 1;
                    byte* uu = yy + 1;
                    byte* vv = uu + 1;

                    yuy2[0] = yuv24[0];
                    yuy2[1] = yy[0];
                    yuy2[2] = vv[0];
                    yuy2[3] = uu[0];

                    yuy2 += 4;
                    yuv24 += 6;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 to Yuv32
        /// </summary>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="yuv32Buf">Yuv32 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2ToYuv32(IntPtr yuy2Buf, IntPtr yuv32Buf, int width, int height)
        {
            byte* yuy2 = (byte*)yuy2Buf;
            byte* yuv32 = (byte*)yuv32Buf;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j += 2)
                {

                    // Each 4-byte group becomes two 4-byte pixels, with Y0 U V in bytes 0–2 and Y1
                    // U V in bytes 4–6. Bytes 3 and 7 are not written, so they keep whatever the
                    // destination already held.
                    yuv32[0] = yuy2[0];
                    yuv32[1] = yuy2[1];
                    yuv32[2] = yuy2[3];
                    yuv32[4] = yuy2[2];
                    yuv32[5] = yuy2[1];
                    yuv32[6] = yuy2[3];

                    yuy2 += 4;
                    yuv32 += 8;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuv32 to Yuy2
        /// </summary>
        /// <param name="yuv32Buf">Yuv32 data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuv32ToYuy2(IntPtr yuv32Buf, IntPtr yuy2Buf, int width, int height)
        {
            byte* yuv32 = (byte*)yuv32Buf;
            byte* yuy2 = (byte*)yuy2Buf;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j += 2)
                {

                    // Reverses Yuy2ToYuv32: luma comes from bytes 0 and 4 and chroma only from the
                    // first pixel's bytes 1 and 2, so a round trip through both methods restores
                    // the original YUY2 bytes.
                    yuy2[0] = yuv32[0];
                    yuy2[1] = yuv32[1];
                    yuy2[2] = yuv32[4];
                    yuy2[3] = yuv32[2];

                    yuv32 += 8;
                    yuy2 += 4;
                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 Down-Sampling
        /// </summary>
        /// <param name="buffer">Yuy2 data</param>
        /// <param name="cifBuffer">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            byte* source = (byte*)buffer;
            byte* dest = (byte*)cifBuffer;

            // widthBy2 is the source row length in bytes at two bytes per pixel.
            int widthBy2 = width * 2;

            for (int h = 0; h < height; h += 2)
            {
                // Each 8-byte source step covers four pixels, two Y U Y V groups, and keeps one
                // 4-byte group: luma bytes 2 and 6 (second and fourth pixels) and the second
                // group's chroma bytes 5 and 7. This halves the width.
                for (int w = 0; w < widthBy2; w += 8)
                {
                    dest[0] = source[2];
                    dest[1] = source[5];
                    dest[2] = source[6];
                    dest[3] = source[7];
                    source += 8;
                    dest += 4;
                }
                // The inner loop already walked one full row; skipping another keeps only the
                // even-numbered rows.
                source += widthBy2;
            }

            // The halved size goes back through the ref parameters, so 640x480 becomes 320x240;
            // the destination must hold the new frame.
            width /= 2;
            height /= 2;
        }

        //--------------------------------------------

        public static unsafe void Rgb32DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            byte* source = (byte*)buffer;
            byte* dest = (byte*)cifBuffer;

            // widthBy2 here is the source row length at four bytes per pixel.
            int widthBy2 = width * 4;

            for (int h = 0; h < height; h += 2)
            {
                // Keeps the first of every two 4-byte pixels, and after the row skips the next
                // one, halving both dimensions.
                for (int w = 0; w < widthBy2; w += 8)
                {
                    dest[0] = source[0];
                    dest[1] = source[1];
                    dest[2] = source[2];
                    dest[3] = source[3];
                    source += 8;
                    dest += 4;
                }
                source += widthBy2;
            }

            width /= 2;
            height /= 2;
        }

        //--------------------------------------------

        /// <summary>
        /// Yuy2 Down-Sampling
        /// </summary>
        /// <param name="buffer">Yuy2 data</param>
        /// <param name="cifBuffer">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2Down4Sampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            byte* source = (byte*)buffer;
            byte* dest = (byte*)cifBuffer;

            int widthBy2 = width * 2;

            for (int h = 0; h < height; h += 4)
            {
                // Each 16-byte step spans eight pixels (four groups) and keeps one group: luma
                // bytes 6 and 14 (fourth and eighth pixels) and the last group's chroma bytes 13
                // and 15. This cuts the width to a quarter.
                for (int w = 0; w < widthBy2; w += 16)
                {
                    dest[0] = source[6];
                    dest[1] = source[13];
                    dest[2] = source[14];
                    dest[3] = source[15];
                    source += 16;
                    dest += 4;
                }

                // The inner loop consumed one row; skipping three more keeps every fourth row.
                source += widthBy2 * 3;
            }

            // Both dimensions shrink by four, so 640x480 becomes 160x120.
            width /= 4;
            height /= 4;
        }

        //--------------------------------------------

        /// <summary>
        /// Yuv24 Down-Sampling
        /// </summary>
        /// <param name="buffer">Yuv24 data</param>
        /// <param name="cifBuffer">Yuv24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuv24DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            byte* source = (byte*)buffer;
            byte* dest = (byte*)cifBuffer;

            int width3 = width * 3;

            for (int h = 0; h < height; h += 2)
            {
                // Copies the first 3-byte pixel of each pair, skips the second, then skips every
                // other row. Bytes are copied as they are, so any 3-byte pixel layout is handled
                // the same way.
                for (int w = 0; w < width3; w += 6)
                {
                    dest[0] = source[0];
                    dest[1] = source[1];
                    dest[2] = source[2];
                    source += 6;
                    dest += 3;
                }

                source += width3;
            }

            width /= 2;
            height /= 2;
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 Down-Sampling2
        /// </summary>
        /// <param name="buffer">Yv12 data</param>
        /// <param name="cifBuffer">Yv12 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12DownSampling2(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            // uSize and uvHeight are the output width and height, half the input. uvFrameSize is
            // therefore the output luma size, and the output chroma planes follow it at a quarter
            // of that size each.
            int uSize = width / 2;
            int uvHeight = height / 2;

            int frameSize = width * height;
            int uvFrameSize = uSize * uvHeight;

            byte* src = (byte*)buffer;
            byte* dst = (byte*)cifBuffer;

            // Source rows two apart (0 and 2) feed two adjacent output rows (0 and 1) in each
            // pass, so one pass consumes four source rows and writes two.
            byte* src2 = ((byte*)buffer) + width + width;
            byte* dst2 = ((byte*)cifBuffer) + uSize;

            byte* usrc = ((byte*)buffer) + frameSize;
            byte* udst = ((byte*)cifBuffer) + uvFrameSize;

            // The chroma planes keep their order: the first input plane goes to the first output
            // plane and the second to the second.
            byte* vsrc = ((byte*)buffer) + frameSize + (frameSize / 4);
            byte* vdst = ((byte*)cifBuffer) + uvFrameSize + (uvFrameSize / 4);

            for (int h = 0; h < height; h += 4)
            {
                // Each step covers four source columns. It keeps columns 1 and 3 from both source
                // rows and the second of each two chroma samples.
                for (int w = 0; w < width; w += 4)
                {
                    dst[0] = src[1];
                    dst[1] = src[3];

                    dst2[0] = src2[1];
                    dst2[1] = src2[3];

                    udst[0] = usrc[1];
                    vdst[0] = vsrc[1];

                    dst += 2;
                    src += 4;
                    dst2 += 2;
                    src2 += 4;
                    udst += 1;
                    usrc += 2;
                    vdst += 1;
                    vsrc += 2;

                }//for w~

                // src and src2 ended one row below their start; adding three rows moves rows 0 and
                // 2 on to rows 4 and 6.
                src += (width * 3);
                src2 += (width * 3);

                // Chroma rows are width / 2 bytes; the inner loop consumed one row, so this skips
                // the next and keeps every other chroma row.
                usrc += (width / 2);
                vsrc += (width / 2);

                // Each output pointer wrote one row; skipping one more puts dst and dst2 on the
                // next pair of output rows.
                dst += uSize;
                dst2 += uSize;
            }


            // For 640x480 the new size is 320x240, with output chroma planes at 76800 and 96000.
            width = uSize;
            height = uvHeight;
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 Down-Sampling 4
        /// </summary>
        /// <param name="buffer">Yv12 data</param>
        /// <param name="desBuffer">Yv12 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12DownSampling4(IntPtr buffer, IntPtr desBuffer, ref int width, ref int height)
        {
            // The output is a quarter of the input in each direction; uvFrameSize is the output
            // luma size.
            int uWidth = width / 4;
            int uvHeight = height / 4;

            int frameSize = width * height;
            int uvFrameSize = uWidth * uvHeight;

            byte* src = (byte*)buffer;
            byte* dst = (byte*)desBuffer;

            // Source rows 0 and 4 feed output rows 0 and 1 in each pass, so a pass consumes eight
            // source rows.
            byte* src2 = ((byte*)buffer) + 4 * width;
            byte* dst2 = ((byte*)desBuffer) + uWidth;

            byte* usrc = ((byte*)buffer) + frameSize;
            byte* udst = ((byte*)desBuffer) + uvFrameSize;

            byte* vsrc = ((byte*)buffer) + frameSize + (frameSize / 4);
            byte* vdst = ((byte*)desBuffer) + uvFrameSize + (uvFrameSize / 4);

            for (int h = 0; h < height; h += 8)
            {
                // Each step spans eight source columns. It keeps columns 1 and 5 from both source
                // rows and the second of every four chroma samples.
                for (int w = 0; w < width; w += 8)
                {
                    dst[0] = src[1];
                    dst[1] = src[5];

                    dst2[0] = src2[1];
                    dst2[1] = src2[5];

                    udst[0] = usrc[1];
                    vdst[0] = vsrc[1];

                    dst += 2;
                    src += 8;
                    dst2 += 2;
                    src2 += 8;
                    udst += 1;
                    usrc += 4;
                    vdst += 1;
                    vsrc += 4;

                }//for w~

                // Moves from one row below the pass start to eight rows below it.
                src += (width * 7);
                src2 += (width * 7);

                // The inner loop consumed one chroma row of width / 2 bytes; skipping width * 3 /
                // 2 more keeps every fourth chroma row, one for each eight luma rows.
                usrc += (width * 3 / 2);
                vsrc += (width * 3 / 2);

                dst += uWidth;
                dst2 += uWidth;
            }


            // For 640x480 the new size is 160x120.
            width = uWidth;
            height = uvHeight;
        }

        //--------------------------------------------

        /// <summary>
        /// Yv12 to Yuy2
        /// </summary>
        /// <param name="yv12Buf">Yv12 data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12ToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            int width2 = 2 * width;
            int frameSize = width * height;

            byte* src = (byte*)yv12Buf;
            byte* src2 = src + width;

            // The first chroma plane after luma is read through vsrc into the V slot, and the
            // second through usrc into the U slot.
            byte* vsrc = ((byte*)yv12Buf) + frameSize;
            byte* usrc = vsrc + frameSize / 4;

            byte* dst = (byte*)yuy2Buf;
            // dst2 is one YUY2 row (width * 2 bytes) below dst, so each pass fills two output rows
            // from two luma rows that share one chroma row.
            byte* dst2 = dst + width2;

            for (int h = 0; h < height; h += 2)
            {
                // Each step handles four pixels. Each 32-bit store packs the first luma in the low
                // byte, then U, luma, V, so on a little-endian machine the bytes land as Y0 U Y1
                // V. Width is walked in fours, and each step uses two samples from each chroma
                // plane.
                for (int w = 0; w < width; w += 4)
                {
                    *(int*)(dst) = ((((*vsrc) << 24)) | ((src[1]) << 16) | ((*usrc) << 8) | (src[0]));
                    *(int*)(dst2) = ((((*vsrc) << 24)) | ((src2[1]) << 16) | ((*usrc) << 8) | (src2[0]));
                    *(int*)((dst) + 4) = (((vsrc[1]) << 24) | ((src[3]) << 16) | ((usrc[1]) << 8) | (src[2]));
                    *(int*)((dst2) + 4) = (((vsrc[1]) << 24) | ((src2[3]) << 16) | ((usrc[1]) << 8) | (src2[2]));

                    src += 4;
                    src2 += 4;
                    usrc += 2;
                    vsrc += 2;
                    dst += 8;
                    dst2 += 8;
                }

                // src takes over src2's position, the start of the next row pair, and src2 moves
                // one row past it.
                src = src2;
                src2 += width;

                // Each output pointer wrote one row; skipping one more reaches the next row pair.
                dst += width2;
                dst2 += width2;

            }//for h~
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12UV to Yuy2
        /// </summary>
        /// <param name="yv12Buf">Yv12 UV data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yv12UVToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            int width2 = 2 * width;
            int frameSize = width * height;

            byte* src = (byte*)yv12Buf;
            byte* src2 = src + width;

            // Here the first chroma plane (vsrc) goes into the U slot and the second (usrc) into
            // the V slot, the reverse of Yv12ToYuy2; traversal is otherwise identical.
            byte* vsrc = ((byte*)yv12Buf) + frameSize;
            byte* usrc = vsrc + frameSize / 4;

            byte* dst = (byte*)yuy2Buf;
            byte* dst2 = dst + width2;

            for (int h = 0; h < height; h += 2)
            {
                for (int w = 0; w < width; w += 4)
                {
                    *(int*)(dst) = (((*usrc) << 24) | (src[1] << 16) | ((*vsrc) << 8) | (src[0]));
                    *(int*)(dst2) = (((*usrc) << 24) | (src2[1] << 16) | ((*vsrc) << 8) | (src2[0]));
                    *(int*)((dst) + 4) = (((usrc[1]) << 24) | ((src[3]) << 16) | ((vsrc[1]) << 8) | ((src[2])));
                    *(int*)((dst2) + 4) = (((usrc[1]) << 24) | ((src2[3]) << 16) | ((vsrc[1]) << 8) | (src2[2]));

                    src += 4;
                    src2 += 4;
                    vsrc += 2;
                    usrc += 2;
                    dst += 8;
                    dst2 += 8;
                }

                src = src2;
                src2 += width;

                dst += width2;
                dst2 += width2;
            }//for h
        }

        //--------------------------------------------

        /// <summary>
        /// Yuy2 to Yv12
        /// </summary>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="yv12Buf">Yv12 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Yuy2ToYv12(IntPtr yuy2Buf, IntPtr yv12Buf, int width, int height)
        {
            int w2 = 2 * width;
            int frameSize = width * height;

            // dst and dst2 read the YUY2 input rows, while src, src2, vsrc and usrc write into the
            // planar yv12Buf output.
            byte* src = (byte*)yv12Buf;
            byte* src2 = src + width;

            // The output chroma order is V plane first (from the V slot), then U plane (from the U
            // slot).
            byte* vsrc = ((byte*)yv12Buf) + frameSize;
            byte* usrc = vsrc + frameSize / 4;

            byte* dst = (byte*)yuy2Buf;
            byte* dst2 = dst + w2;

            for (int h = 0; h < height; h += 2)
            {
                // Each step takes two pixels from each of two rows, using luma bytes 0 and 2 of
                // each group. Chroma comes only from the lower row's group (bytes 3 and 1); the
                // upper row's chroma is not read.
                for (int w = 0; w < width; w += 2)
                {
                    src[0] = dst[0];
                    src[1] = dst[2];
                    src2[0] = dst2[0];
                    src2[1] = dst2[2];
                    vsrc[0] = dst2[3];
                    usrc[0] = dst2[1];

                    src += 2;
                    src2 += 2;
                    usrc++;
                    vsrc++;
                    dst += 4;
                    dst2 += 4;

                }

                // The upper pointers jump to where the lower ones stopped, two rows below the pass
                // start, and the lower ones move one row further.
                src = src2;
                src2 += width;
                dst = dst2;
                dst2 += w2;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Yuy2 Truncate
        /// </summary>
        /// <param name="source">Yuy2 Buffer</param>
        /// <param name="destination">Yuy2 buffer</param>
        /// <param name="truncateWidth">Width to be truncated</param>
        /// <param name="truncateHeight">Height to be truncated</param>
        public static unsafe void Yuy2Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            byte* src = (byte*)source;
            byte* dst = (byte*)destination;

            // Offsets are in bytes with frameSz.Width as the row length: start truncateHeight rows
            // down and truncateWidth bytes in.
            int index1 = truncateHeight * frameSz.Width + truncateWidth;
            int index2 = 0;

            for (int i = truncateHeight; i < frameSz.Height - truncateHeight; i++)
            {
                // The kept span of Width - 2 * truncateWidth bytes is copied in whole 4-byte
                // groups.
                for (int j = truncateWidth; j < frameSz.Width - truncateWidth; j += 4)
                {
                    dst[index2++] = src[index1++];
                    dst[index2++] = src[index1++];
                    dst[index2++] = src[index1++];
                    dst[index2++] = src[index1++];
                }

                // Skips this row's right margin and the next row's left margin. With Width 16,
                // truncateWidth 4 and truncateHeight 1, index1 starts at 20, copies 8 bytes to 28,
                // and jumps to 36, which is row 2 plus 4.
                index1 += truncateWidth + truncateWidth;

            }
            // The caller's size shrinks by both margins in each direction.
            frameSz.Width = frameSz.Width - truncateWidth - truncateWidth;
            frameSz.Height = frameSz.Height - truncateHeight - truncateHeight;

        }

        //-------------------------------------------- 

        /// <summary>
        /// Yv12 Truncate
        /// </summary>
        /// <param name="source">Yv12 buffer</param>
        /// <param name="destination">Yv12 buffer</param>
        /// <param name="truncateWidth">Width to be truncated</param>
        /// <param name="truncateHeight">Height to be truncated</param>
        public static unsafe void Yv12Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            // The old dimensions are saved because the size is updated first. The loop bounds and
            // source strides need the original size, while the destination strides need the new
            // width.
            int frameSize = frameSz.Width * frameSz.Height;
            int oldWidth = frameSz.Width;
            int oldHeight = frameSz.Height;

            frameSz.Width = frameSz.Width - truncateWidth - truncateWidth;
            frameSz.Height = frameSz.Height - truncateHeight - truncateHeight;

            int newFrameSize = frameSz.Width * frameSz.Height;

            byte* src = (byte*)source;
            byte* dst = (byte*)destination;

            // index1 and index2 address the two source luma rows of a pass; index5 and index6
            // address the two destination rows.
            int index1 = truncateHeight * oldWidth + truncateWidth;
            int index2 = index1 + oldWidth;

            // Chroma offsets use half resolution: truncateHeight / 2 rows of oldWidth / 2 bytes
            // plus truncateWidth / 2. For a 16x8 frame cut by 2 on each side, uvOffset = 1 * 8 + 1
            // = 9, so reading starts at 137 and 169.
            int uvOffset = truncateHeight / 2 * (oldWidth / 2) + truncateWidth / 2;


            int index3 = frameSize + uvOffset;
            int index4 = frameSize + frameSize / 4 + uvOffset;

            int index5 = 0;
            int index6 = frameSz.Width;

            // The destination chroma planes follow the new luma in the same order; with the
            // example's new 12x4 size they start at 48 and 60.
            int index7 = index5 + newFrameSize;
            int index8 = index5 + newFrameSize + newFrameSize / 4;

            for (int i = truncateHeight; i < oldHeight - truncateHeight; i += 2)
            {
                // Each step copies a 2x2 luma block and one sample from each chroma plane.
                for (int j = truncateWidth; j < oldWidth - truncateWidth; j += 2)
                {
                    dst[index5++] = src[index1++];
                    dst[index5++] = src[index1++];

                    dst[index6++] = src[index2++];
                    dst[index6++] = src[index2++];

                    dst[index7++] = src[index3++];

                    dst[index8++] = src[index4++];

                }

                // Destination rows are packed at the new width, so the end of the lower row is the
                // start of the next upper row.
                index5 = index6;
                index6 = index5 + frameSz.Width;

                // index2 stopped oldWidth - truncateWidth into its row; adding both margins
                // reaches truncateWidth into the row below, two rows under index1's previous row.
                index1 = index2 + truncateWidth + truncateWidth;
                index2 = index1 + oldWidth;

                // Chroma rows lose truncateWidth / 2 on each side, so adding both margins halved
                // (truncateWidth) reaches the same column on the next chroma row.
                index3 += (truncateWidth + truncateWidth) / 2;
                index4 += (truncateWidth + truncateWidth) / 2;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb24 to Yuy2
        /// </summary>
        /// <param name="rgb24Buf">Rgb24 data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb24ToYuy2(IntPtr rgb24Buf, IntPtr yuy2Buf, int width, int height)
        {
            InitializeFormatTables();

            byte* src = (byte*)rgb24Buf;
            byte* dst = (byte*)yuy2Buf;

            // index1 walks the luma bytes (0, 2, 4, ...); index2 is the U slot at offset 1 and
            // index3 the V slot at offset 3 of each 4-byte group.
            int index1 = 0;
            int index2 = index1 + 1;
            int index3 = index1 + 3;

            // index4, index5 and index6 are bytes 0, 1 and 2 of the current source pixel, looked
            // up as blue, green and red.
            int index4 = 0;
            int index5 = 1;
            int index6 = 2;

            // No index resets between rows, so rows are taken as packed back to back in both
            // buffers and output keeps the source row order.
            for (int h = 0; h < height; h++)
            {
                for (int w = 0; w < width; w += 2)
                {
                    // The left pixel supplies Y0 and the group's V, and the right pixel supplies
                    // Y1 and U; chroma is not averaged. Black gives Y 16, and white gives 0.098 *
                    // 255 + 0.504 * 255 + 0.257 * 255 + 16 = 235.045, stored as 235.
                    dst[index1] = (byte)((b2y_table[src[index4]]) + (g2y_table[src[index5]]) + (r2y_table[src[index6]]) + 16d);
                    dst[index3] = (byte)((b2v_table[src[index4]]) + (g2v_table[src[index5]]) + (r2v_table[src[index6]]) + 128d);
                    index4 += 3;
                    index5 += 3;
                    index6 += 3;
                    index1 += 2;

                    dst[index1] = (byte)((b2y_table[src[index4]]) + (g2y_table[src[index5]]) + (r2y_table[src[index6]]) + 16d);
                    dst[index2] = (byte)((b2u_table[src[index4]]) + (g2u_table[src[index5]]) + (r2u_table[src[index6]]) + 128d);
                    index4 += 3;
                    index5 += 3;
                    index6 += 3;
                    index1 += 2;

                    // The chroma slots move to the next 4-byte group.
                    index3 += 4;
                    index2 += 4;

                }
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb32 to Yuy2DownWard
        /// </summary>
        /// <param name="rgb32Buf">Rgb32 data</param>
        /// <param name="yuy2Buf">Yuy2 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb32ToYuy2DownWard(IntPtr rgb32Buf, IntPtr yuy2Buf, int width, int height)
        {
            InitializeFormatTables();

            byte* src = (byte*)rgb32Buf;
            byte* dst = (byte*)yuy2Buf;

            // Output is written bottom-up: index1 starts at the last YUY2 row, (height - 1) *
            // width * 2, which is 16 for width 4 and height 3.
            int index1 = height * width * 2 - width * 2;
            int index2 = index1 + 1;
            int index3 = index1 + 3;

            int index4 = 0;
            int index5 = 1;
            int index6 = 2;

            for (int h = 0; h < height; h++)
            {
                for (int w = 0; w < width; w += 2)
                {
                    dst[index1] = (byte)((b2y_table[src[index4]]) + (g2y_table[src[index5]]) + (r2y_table[src[index6]]) + 16d);
                    dst[index3] = (byte)((b2v_table[src[index4]]) + (g2v_table[src[index5]]) + (r2v_table[src[index6]]) + 128d);
                    // Source pixels are 4 bytes each, and the fourth byte is skipped.
                    index4 += 4;
                    index5 += 4;
                    index6 += 4;
                    index1 += 2;

                    dst[index1] = (byte)((b2y_table[src[index4]]) + (g2y_table[src[index5]]) + (r2y_table[src[index6]]) + 16d);
                    dst[index2] = (byte)((b2u_table[src[index4]]) + (g2u_table[src[index5]]) + (r2u_table[src[index6]]) + 128d);
                    index4 += 4;
                    index5 += 4;
                    index6 += 4;
                    index1 += 2;

                    index3 += 4;
                    index2 += 4;
                }

                // The row moved index1 forward by width * 2; stepping back width * 4 reaches the
                // row above (16 → 24 → 8 in the example), and the chroma slots are rebuilt from
                // it.
                index1 -= width * 4;
                index2 = index1 + 1;
                index3 = index1 + 3;
            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb24 to Yv12
        /// </summary>
        /// <param name="rgb24Buf">Rgb24 data</param>
        /// <param name="yv12Buf">Yv12 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb24ToYv12(IntPtr rgb24Buf, IntPtr yv12Buf, int width, int height)
        {
            InitializeFormatTables();

            byte* src = (byte*)rgb24Buf;
            byte* dst = (byte*)yv12Buf;

            int frameWidth = width;
            int frameSize = width * height;
            // frameJump is one source row in bytes: 3 per pixel, no padding.
            int frameJump = frameWidth * 3;

            // index1 and index2 are the two luma rows of a pass. index3 points into the first
            // chroma plane, filled from the V tables, and index4 into the second, filled from the
            // U tables.
            int index1 = 0;
            int index2 = frameWidth;
            int index3 = index1 + frameSize;
            int index4 = frameSize + frameSize / 4;

            int index5 = 0;
            int index6 = 1;
            int index7 = 2;

            // index8–index10 address the same pixel one source row below index5–index7.
            int index8 = frameJump;
            int index9 = index8 + 1;
            int index10 = index8 + 2;

            for (int h = 0; h < height; h += 2)
            {
                for (int w = 0; w < width; w += 2)
                {
                    dst[index1] = (byte)((b2y_table[src[index5]]) + (g2y_table[src[index6]]) + (r2y_table[src[index7]]) + 16d);
                    dst[index2] = (byte)((b2y_table[src[index8]]) + (g2y_table[src[index9]]) + (r2y_table[src[index10]]) + 16d);
                    // Chroma for each 2x2 block comes from its top-left pixel only.
                    dst[index3] = (byte)((b2v_table[src[index5]]) + (g2v_table[src[index6]]) + (r2v_table[src[index7]]) + 128d);
                    dst[index4] = (byte)((b2u_table[src[index5]]) + (g2u_table[src[index6]]) + (r2u_table[src[index7]]) + 128d);

                    index5 += 3;
                    index6 += 3;
                    index7 += 3;

                    index8 += 3;
                    index9 += 3;
                    index10 += 3;

                    index1++;
                    index2++;

                    dst[index1] = (byte)((b2y_table[src[index5]]) + (g2y_table[src[index6]]) + (r2y_table[src[index7]]) + 16d);
                    dst[index2] = (byte)((b2y_table[src[index8]]) + (g2y_table[src[index9]]) + (r2y_table[src[index10]]) + 16d);

                    index5 += 3;
                    index6 += 3;
                    index7 += 3;

                    index8 += 3;
                    index9 += 3;
                    index10 += 3;

                    // There is one chroma sample per two columns, so the chroma indexes advance
                    // once per step.
                    index1++;
                    index2++;
                    index4++;
                    index3++;

                }

                // Each luma index moved one row; the upper one takes the lower's place, two rows
                // down, and the lower moves one row further. The source indexes do the same, and
                // the upper ones are assigned before the lower ones advance.
                index1 = index2;
                index2 += width;
                index7 = index10;
                index5 = index8;
                index6 = index9;
                index10 += frameJump;
                index9 += frameJump;
                index8 += frameJump;

            }
        }

        //-------------------------------------------- 

        /// <summary>
        /// Rgb24 Down-ward
        /// </summary>
        /// <param name="rgb24Buf">Rgb24 data</param>
        /// <param name="rgb24DownBuf">Rgb24 data</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        public static unsafe void Rgb24ToDownward(IntPtr rgb24Buf, IntPtr rgb24DownBuf, int width, int height)
        {
            byte* src = (byte*)rgb24Buf;
            byte* dst = (byte*)rgb24DownBuf;

            int lineLength = width * 3;
            // src2 starts at the last source row and moves up while dst moves down, flipping
            // packed 3-byte-per-pixel rows vertically.
            byte* src2 = src + width * height * 3 - lineLength;

            for (int i = 0; i < height; i++)
            {
                CopyMemory(dst, src2, lineLength);
                dst += lineLength;
                src2 -= lineLength;

            }
        }

        #endregion
    }
}
