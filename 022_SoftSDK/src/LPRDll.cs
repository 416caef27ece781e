using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// The nChannel and nChIndex arguments pick an independent recognition context, so parameters
    /// set on one channel do not carry over to another.
    /// </summary>
    public class LPRDll
    {
        /// <summary>
        /// Pass these values as nColorOrder to set how the pixel bytes are ordered.
        /// </summary>
        public const int ImageFormatRGB = 0;  // r-g-b
        public const int ImageFormatBGR = 1;
        public const int ImageFormatYUV422 = 2;
        public const int ImageFormatYUV420 = 3;

        // Color index of vehicle plate
        public const int LT_UNKNOWN = 0;  // Unknown
        public const int LT_BLUE = 1;  // Normal blue vehicle plate
        public const int LT_BLACK = 2;  // Black vehicle plate
        public const int LT_YELLOW = 3;  // Single-row Yellow vehicle plate
        public const int LT_YELLOW2 = 4;  // Double-row Yellow vehicle plate
        public const int LT_POLICE = 5;  // Police cars vehicle plate
        public const int LT_ARMPOL = 6;  // Armed police vehicle plate
        public const int LT_INDIVI = 7;  // Individualized plates
        public const int LT_ARMY = 8;  // Army plate
        public const int LT_ARMY2 = 9;  // Armed Police 
        public const int LT_EMBASSY = 10; // Embassy plate
        public const int LT_HONGKONG = 11; // HK Macau plate
        public const int LT_TRACTOR = 12;  // Tractor plate

        // Return the result
        [StructLayout(LayoutKind.Sequential)]
        public struct TH_PlateResult
        {
            // Vehicle plate
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public char[] license;

            /// <summary>
            /// Without a CharSet the chars marshal as single ANSI bytes, so these arrays match
            /// native char fields of 16 and 8 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public char[] color;
            /// <summary>
            /// nColor holds one of the LT_ constants defined above.
            /// </summary>
            public Int32 nColor;
            public Int32 nType;
            // Recognition confidence
            public Int32 nConfidence;
            // The average brightness of the license plate
            public Int32 nBright;
            // Direction of vehicle driving
            public Int32 nDirection;
            // Coordinates of the license plate
            public TH_RECT rcLocation;
            // Time
            public Int32 nTime;
            // Vehicle brightness
            public Byte nCarBright;
            // Vehicle color
            public Byte nCarColor;
            // reserved
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public Int32[] dwReserved;
        }

        // Coordinates of the license plate
        [StructLayout(LayoutKind.Explicit)]
        public struct TH_RECT
        {
            /// <summary>
            /// Explicit offsets fix the rectangle at 16 bytes, matching the native four-int layout.
            /// </summary>
            [FieldOffset(0)]
            public Int32 left;

            [FieldOffset(4)]
            public Int32 top;

            [FieldOffset(8)]
            public Int32 right;

            [FieldOffset(12)]
            public Int32 bottom;
        }

        /// <summary>
        /// The imports name the library literally and do not use this constant, so renaming the
        /// library means editing each attribute.
        /// </summary>
        const string dllName = "LPKernelEx.dll";

        //Plate type
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_SetPlateType(Boolean bYellow2, Boolean bIndivi, Boolean bArmPol, Boolean bArmy2, Boolean bTractor, Int32 nChannel);

        //Initialize the context environment
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_InitEx(UInt32 dwReserved);


        //New video frame recognition parameter settings interface //2010/5/22
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_SetImageFormat(Boolean bMovingImage, Boolean bFlipVertical, Int32 nColorOrder, Boolean bVertCompress, Int32 nMinPlateWidth, Int32 nMaxPlateWidth, Boolean bDwordAligned, Boolean bInputHalfHeightImage, Boolean OutputSingleFrame, Int32 nChannel);


        // Set parameters
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_SetParameters(Boolean bMovingImage, Boolean bFlipVertical, Int32 nColorOrder, Boolean bVertCompress, Int32 nMinPlateWidth, Int32 nMaxPlateWidth, Boolean bDwordAligned, Boolean bInputHalfHeightImage, Boolean OutputSingleFrame, Int32 nChannel);


        // Set deep parameter
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_SetSpecialParameters(Boolean bNight, Int32 nImageplateThr, Int32 nImageRecogThr, Int32 nPlatesNum, String LocalProvince, Int32 nChannel);


        // Read file
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_FileEx(
            char[] lpszFileName,
            char[] lpszPlateFile,
            ref TH_PlateResult pResult,
            ref Int32 RecogNum,
            ref TH_RECT rcRange,
            Int32 nChIndex);

        // Read the rgb image buffer address
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_RGB888Ex(
            IntPtr pImg,
            Int32 nWidth,
            Int32 nHight,
            ref TH_PlateResult pResult,
            ref Int32 recongNum,
            ref TH_RECT rcRange,
            Int32 nChIndex);

        //Access to an instance of the internal image display buffer
        [DllImport("LPKernelEx.dll")]
        public static extern Boolean LPR_GetImageBuf(
            ref IntPtr imageBuf, ref Int32 nWidth, ref Int32 nHight, ref Int32 nSize, Int32 nChannel);

        //Clear the context
        [DllImport("LPKernelEx.dll")]
        public static extern void LPR_UninitEx(UInt32 dwReserved);


    }
}
