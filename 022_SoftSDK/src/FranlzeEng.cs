using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class FranlzeEng
    {        
        const string DllName = "franlzeng.dll";

        [DllImport(DllName, EntryPoint = "FrAnlzEng_Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Init(ref IntPtr _hWnd);

        [DllImport(DllName, EntryPoint = "FrAnlzEng_Uninit", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Uninit(IntPtr _hWnd);

        [DllImport(DllName, EntryPoint = "FrAnlzEng_SetFdParam", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFdParam(IntPtr _hWnd, ref FdParam parm);

        [DllImport(DllName, EntryPoint = "FrAnlzEng_DoFd", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DoFd(IntPtr _hWnd, ref BITMAPINFOHEADER frameInfo,  IntPtr frameData, IntPtr res, ref int resCount);

        [DllImport(DllName, EntryPoint = "FrAnlzEng_DoFr", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DoFr(IntPtr _hWnd, IntPtr f1, int f1Len, IntPtr f2, int f2Len, ref int sim);

        

        /// <summary>
        /// Return value.
        /// </summary>
        enum FrAnlzEngError
        {
            /// <summary>
            /// Every native call returns one of these codes, with 0 for success and negative values
            /// for failures.
            /// </summary>
            FRANLZE_NOERROR                 =  0,   /// Face analyze successful.     
            FRANLZE_FAIL                    = -1,   /// Face analyze fail.     
            /// <summary>
            /// Returned when the protection key is absent, so the caller should report it as a
            /// licensing failure and not as a detection failure.
            /// </summary>
            FRANLZE_NOKEY                   = -2,   /// Software protection key disk not found or flash lamp is not lighting.     
            FRANLZE_NOLISENCE               = -3,   /// License file authorize fail.       
            FRANLZE_INVALID_PARAM           = -4,   /// Invalid parameter.       
            FRANLZE_NOT_ENOUGH_MEM          = -5,   /// Memory is not enough.    
            /// <summary>
            /// No faces found is a separate code from failure and should not be handled as an
            /// error.
            /// </summary>
            FRANLZE_NOFACE                  = -6,   /// No face is found.     
            
        }

        public struct RECT
        {
            /// <summary>
            /// Minimum horizontal point.
            /// </summary>
            public int left;

            /// <summary>
            /// Minimum vertical point.
            /// </summary>
            public int top;

            /// <summary>
            /// Maximum horizontal point.
            /// </summary>
            public int right;

            /// <summary>
            /// Maximum vertical point.
            /// </summary>
            public int bottom;
        }

        /// <summary>
        /// Caps DoFd at ten faces per call: a resCount of 10 with a buffer sized for FdResultsFace
        /// is the largest request that fits.
        /// </summary>
        public const int ARRAY_LEN = 10;
        [StructLayout(LayoutKind.Sequential)]
        public struct FdResultsFace
        {
            /// <summary>
            /// ByValArray writes the array inline, so the array must be allocated with exactly
            /// ARRAY_LEN entries through Init before marshalling, or marshalling fails.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public FdResult[] res;
            public void Init()
            {
                res = new FdResult[ARRAY_LEN];
            }
        }
        /// <summary>
        /// Face detect result struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FdResult
        {
            /// <summary>
            /// The feature bytes are inline, so each FdResult takes roughly 20,016 bytes and ten of
            /// them take about 200 KB of unmanaged memory.
            /// </summary>
            public const int SERIALNO_LEN = 20000;
            /// <summary>
            /// Face area.
            /// </summary>
            public RECT    faceBound;

            /// <summary>
            /// Face feature array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNO_LEN)]
            public Byte[]  serialNumber;

            /// <summary>
            /// Feature array length.
            /// </summary>
            public Int32   featureLen;

            /// <summary>
            /// Must be called before marshalling, because a null or short serialNumber array cannot
            /// be written into the fixed 20000-byte field.
            /// </summary>
            public void Init()
            {
                serialNumber = new Byte[SERIALNO_LEN];
            }
        }

        /// <summary>
        /// Information header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BITMAPINFOHEADER
        {
            /// <summary>
            /// Specifies the number of bytes required by the structure. This value does not include the size of the color table or the size of the color masks, if they are appended to the end of structure.
            /// </summary>
            public int biSize;

            /// <summary>
            /// Specifies the width of the bitmap, in pixels. 
            /// </summary>
            public int biWidth;

            /// <summary>
            /// Specifies the height of the bitmap, in pixels. 
            /// </summary>
            public int biHeight;

            /// <summary>
            /// Specifies the number of planes for the target device.
            /// </summary>
            public short biPlanes;

            /// <summary>
            /// Specifies the number of bits per pixel (bpp).  
            /// </summary>
            public short biBitCount;

            /// <summary>
            /// For compressed video and YUV formats, this member is a FOURCC code.   
            /// </summary>
            public int biCompression;

            /// <summary>
            /// Specifies the size, in bytes, of the image. This can be set to 0 for uncompressed RGB bitmaps.
            /// </summary>
            public int biSizeImage;

            /// <summary>
            /// Specifies the horizontal resolution, in pixels per meter, of the target device for the bitmap. 
            /// </summary>
            public int biXPelsPerMeter;

            /// <summary>
            /// Specifies the vertical resolution, in pixels per meter, of the target device for the bitmap.
            /// </summary>
            public int biYPelsPerMeter;

            /// <summary>
            /// Specifies the number of  color  indices  in the color table that are actually used by the bitmap. 
            /// </summary>
            public int biClrUsed;

            /// <summary>
            /// Specifies the number of color indices that are considered important for displaying the bitmap. If this value is zero, all colors are important.
            /// </summary>
            public int biClrImportant;
        }

        /// <summary>
        /// Face detect parameter.
        /// </summary>
        public struct FdParam
        {
            /// <summary>
            /// Face filter value, which can help filter faces whose size is lower than faceSizeMin.
            /// Set 0 to use default value (40).
            /// </summary>
            public int faceSizeMin;

            /// <summary>
            /// Working mode. Setting this item on will only uses tracking to do face detect, which will cause efficiency improve, but some new faces are not allowed to be detected.
            /// Set 0 for default value is off.
            /// </summary>
            public int staticMode;

            /// <summary>
            /// Move detect switch, which can help get higher efficiency. Setting on needs to get video information actively.
            /// Set 0 for default value is off.
            /// </summary>
            public int checkPos;

            /// <summary>
            /// Whether extracting face feature, which can be done in face detecting, so may decrease efficiency when setting on.
            /// Set 0 for default value is off.
            /// </summary>
            public int extractFeature;
        }
    }
}
