using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// The enum values must match the native library's numbering, so new members go at the end and
    /// existing ones keep their position; inserting one shifts every later implicit value and
    /// silently changes the format sent to native code.
    /// </summary>
    [Obsolete]
    public class FFmpegScale
    {
        /// <summary>
        /// Every import here uses the Cdecl convention; an import declared with a different
        /// convention than the library exports will corrupt the stack on return.
        /// </summary>
        private const string libraryName = "FFmpegScale.dll";
        
        /************************************************************************
        * @brief Set properties
        * @param  srcFormat,  Source image format
        * @param  dstFormat,  Destination image format
        * @param  enAlogrithm,  Zoom algorithm
        * @return none
        * @note  Remention, Call this method before the Scale method!!!
        ***********************************************************************/
        [DllImport(libraryName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAttribute(PixelFormat srcFormat, PixelFormat dstFormat, SwsAlogrithm enAlogrithm = SwsAlogrithm.SWS_SA_BICUBIC);

        
        /************************************************************************
        * @brief  Picture zooming
        * @param  pSrc, Source image buffer
        * @param  nSrcW, Source image width
        * @param  nSrcH, Source image high
        * @param  nSrcPicth, Source image line span
        * @param  pDst, Destination image buffer
        * @param  nDstW, Destination image width
        * @param  nDstH, Destination image high
        * @param  nDstPicth, Destination image line span
        * @return Return result, true for success, false for failure
        ***********************************************************************/
        [DllImport(libraryName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Scale(IntPtr pSrc, int nSrcW, int nSrcH, int nSrcPicth, IntPtr pDst, int nDstW, int nDstH, int nDstPicth);
    
        
        /// <summary>
        /// Picture zooming algorithm
        /// </summary>
        public enum SwsAlogrithm
        {
            /// <summary>
            /// Fast conversion
            /// </summary>
            SWS_SA_FAST_BILINEAR = 0x0001,

            /// <summary>
            /// Conventional
            /// </summary>
            SWS_SA_BILINEAR = 0x0002,

            /// <summary>
            /// Cubic
            /// </summary>
            SWS_SA_BICUBIC = 0x0004,

            /// <summary>
            /// Experimental
            /// </summary>
            SWS_SA_X = 0x0008,

            /// <summary>
            /// point sampling
            /// </summary>
            SWS_SA_POINT = 0x0010,

            /// <summary>
            /// Area
            /// </summary>
            SWS_SA_AREA = 0x0020,


            /// <summary>
            /// Liner Cubic
            /// </summary>
            SWS_SA_BICUBLIN = 0x0040,

            /// <summary>
            /// Gauss
            /// </summary>
            SWS_SA_GAUSS = 0x0080,//default: 3.0

            /// <summary>
            /// SINC
            /// </summary>
            SWS_SA_SINC = 0x0100,

            /// <summary>
            /// LANCZOS
            /// </summary>
            SWS_SA_LANCZOS = 0x0200,//default: 3.0

            /// <summary>
            /// BICUBIC is affected by spline
            /// </summary>
            SWS_SA_SPLINE = 0x0400,
        }

        /// <summary>
        /// Pixel format
        /// </summary>
        public enum PixelFormat
        {
            /// <summary>
            /// Unknown pixel format
            /// </summary>
            PIX_FMT_NONE = -1,
            
            /// <summary>
            /// Planar YUV 4:2:0, 12bpp
            /// </summary>
            PIX_FMT_YUV420P,

            /// <summary>
            /// Packed YUV 4:2:2, 16bpp
            /// </summary>
            PIX_FMT_YUYV422,

            /// <summary>
            /// Packed RGB 8:8:8, 24bpp, RGBRGB...
            /// </summary>
            PIX_FMT_RGB24,

            /// <summary>
            /// Packed RGB 8:8:8, 24bpp, BGRBGR...
            /// </summary>
            PIX_FMT_BGR24,

            /// <summary>
            /// Planar YUV 4:2:2, 16bpp
            /// </summary>
            PIX_FMT_YUV422P,

            /// <summary>
            /// Planar YUV 4:4:4, 24bpp
            /// </summary>
            PIX_FMT_YUV444P,

            /// <summary>
            /// Planar YUV 4:1:0,  9bpp
            /// </summary>
            PIX_FMT_YUV410P,

            /// <summary>
            /// Planar YUV 4:1:1, 12bpp
            /// </summary>
            PIX_FMT_YUV411P,

            /// <summary>
            /// Y, 8bpp
            /// </summary>
            PIX_FMT_GRAY8,

            /// <summary>
            /// Y, 1bpp
            /// </summary>
            PIX_FMT_MONOWHITE,

            /// <summary>
            /// Packed YUV 4:2:2, 16bpp, Cb Y0 Cr Y1
            /// </summary>
            PIX_FMT_UYVY422,

            /// <summary>
            /// Packed YUV 4:1:1, 12bpp, Cb Y0 Y1 Cr Y2 Y3
            /// </summary>
            PIX_FMT_UYYVYY411,

            /// <summary>
            /// Packed RGB 3:3:2,  8bpp, (msb)2B 3G 3R(lsb)
            /// </summary>
            PIX_FMT_BGR8,

            /// <summary>
            /// Packed RGB 1:2:1,  4bpp, (msb)1B 2G 1R(lsb)
            /// </summary>
            PIX_FMT_BGR4,

            /// <summary>
            /// Packed RGB 1:2:1,  8bpp, (msb)1B 2G 1R(lsb)
            /// </summary>
            PIX_FMT_BGR4_BYTE,

            /// <summary>
            /// Packed RGB 3:3:2,  8bpp, (msb)2R 3G 3B(lsb)
            /// </summary>
            PIX_FMT_RGB8,

            /// <summary>
            /// Packed RGB 1:2:1,  4bpp, (msb)1R 2G 1B(lsb)
            /// </summary>
            PIX_FMT_RGB4,

            /// <summary>
            /// Packed RGB 1:2:1,  8bpp, (msb)1R 2G 1B(lsb)
            /// </summary>
            PIX_FMT_RGB4_BYTE,

            /// <summary>
            /// NV12 format
            /// </summary>
            PIX_FMT_NV12,

            /// <summary>
            /// NV21 format
            /// </summary>
            PIX_FMT_NV21,

            /// <summary>
            /// ARGB format
            /// </summary>
            PIX_FMT_ARGB,

            /// <summary>
            /// RGBA format
            /// </summary>
            PIX_FMT_RGBA,

            /// <summary>
            /// ABGR format
            /// </summary>
            PIX_FMT_ABGR,

            /// <summary>
            /// BGRA format
            /// </summary>
            PIX_FMT_BGRA,
        }
        
    }
}
