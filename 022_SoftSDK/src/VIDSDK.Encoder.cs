/*
 * Extends VIDSDK with the encoder side of the native library: layout-matched structs and enums for
 * audio, video and watermark parameters, and imports for two encoding paths plus a colour
 * converter. The handle path creates an encoder with VID_EncoderMov_Make and opens a file with a
 * VID_ENC_MOV_PARAM whose fields point to separately marshalled parameter structs. It then writes
 * frames through VID_EncoderMov_WriteFrame and finishes with CloseFile and Release; its OpenFile
 * alone is declared Cdecl. The port path gets a port from VID_EncoderSdk_GetPort, opens a file
 * with an OpenFile variant, writes raw audio and video buffers, then closes and frees the port.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK {
    public partial class VIDSDK {


        /// <summary>
        /// The three members are raw pointers, not embedded structs. Each parameter struct must be
        /// placed in unmanaged memory (for example with Marshal.AllocHGlobal and
        /// Marshal.StructureToPtr) and stay allocated at least for the duration of
        /// VID_EncoderMov_OpenFile.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_ENC_MOV_PARAM {
            public IntPtr audioParam;
            public IntPtr videoParam;
            public IntPtr watermark;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_AV_AudioParam {
            public int channels;
            public int sampleRate;
            /// <summary>
            /// Enum fields marshal as their underlying int, so the explicit numbers in the enums
            /// below are exactly what the library receives.
            /// </summary>
            public VID_AUDIO_SAMPLE_FORMAT sampleFormat;
            public VID_AUDIO_TYPE type;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_AV_AudioEncodeParam {
            public VID_AV_AudioParam input;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_AV_VideoEncodeParam {
            public VID_VIDEO_ENCODE_TYPE videoEncodeType;
            /// <summary>
            /// MovFileWriter sets it from FFmpegEncodeParam.FfEncodeQuality (same values as VID_FFEncodeQuality).
            /// </summary>
            public FFmpegEncoder.FFEncodeQuality qualityType;
            public int width;
            public int height;
            public int qmin;
            public int qmax;
            public int max_qdiff;
            public int bitRate;
            /// <summary>
            /// The frame rate is a fraction split into two fields, with the denominator stored
            /// first: 25 fps is numerator 25 over denominator 1, and 29.97 fps is 30000 over 1001.
            /// </summary>
            public int frameRateDen;
            public int frameRateNum;
            public int gopSize;
            public int format;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_AV_WatermarkParam {
            /// <summary>
            /// type selects a picture or text watermark; param describes a picture by width, height
            /// and a pointer to its Y data.
            /// </summary>
            public VidWatermarkType type;
            public VidWatermark param;
        };
        public enum VID_VIDEO_SAMPLE_FORMAT {
            VID_VSF_UNKNOWN = -1,
            VID_VSF_P420 = 0,//平面YYY...UUUU...VVVV...
            VID_VSF_I420 = 1,//平面YYY...UUUU...VVVV...
        };
        public enum VID_AUDIO_SAMPLE_FORMAT {
            VID_ASF_UNKNOWN = -1,
            /// <summary>
            /// Values 0 to 4 are interleaved formats and 5 to 9 their planar counterparts, so the
            /// planar form of value v is v + 5; for example S16 (1) becomes S16P (6).
            /// </summary>
            VID_ASF_U8 = 0,          ///< unsigned 8 bits
            /// <summary>
            /// VID_SAMPLE_FMT_16 at the end of the enum has this same value, 1; the two names
            /// compare equal, and Enum.ToString may return either one.
            /// </summary>
            VID_ASF_S16 = 1,         ///< signed 16 bits
            VID_ASF_S32 = 2,         ///< signed 32 bits
            VID_ASF_FLT = 3,         ///< float
            VID_ASF_DBL = 4,         ///< double

            VID_ASF_U8P = 5,         ///< unsigned 8 bits, planar
            VID_ASF_S16P = 6,        ///< signed 16 bits, planar
            VID_ASF_S32P = 7,        ///< signed 32 bits, planar
            VID_ASF_FLTP = 8,        ///< float, planar
            VID_ASF_DBLP = 9,        ///< double, planar

            /// <summary>
            /// Counts the ten formats above and is not itself a valid format.
            /// </summary>
            VID_ASF_NB = 10,           ///< Number of sample formats.

            /// <summary>16-bit samples, the name MovFileWriter uses.</summary>
            VID_SAMPLE_FMT_16 = VID_ASF_S16
        };
        /// <summary>
        /// VID_AUDIO_PCM is an alias with value 0, so a switch on this enum cannot have case labels
        /// for both VID_AT_PCM and VID_AUDIO_PCM.
        /// </summary>
        public enum VID_AUDIO_TYPE {
            VID_AT_UNKNOWN = -1,
            VID_AT_PCM = 0,
            VID_AT_AAC = 1,
            /// <summary>The name MovFileWriter uses.</summary>
            VID_AUDIO_PCM = VID_AT_PCM
        };
        /// <summary>
        /// Numbered differently from VID_FFEncodeType: here H264 is 0 and MPEG4 is 1, while there
        /// MPEG4 is 0 and H264 is 1, so a value of one enum must not be cast to the other.
        /// </summary>
        public enum VID_VIDEO_ENCODE_TYPE {
            VID_VET_UNKNOWN = -1,
            VID_VET_H264 = 0,
            VID_VET_MPEG4 = 1,
            /// <summary>The codec that FFmpeg picks for the output container (MovFileWriter).</summary>
            VIDEO_ENCODE_FFMPEG = 2
        }
        /// <summary>设置水印枚举</summary>
        public enum VidWatermarkType {
            VID_WMT_UMKNOWN = -1,     //未知  
            VID_WMT_PIC = 0,     //图片水印
            VID_WMT_STR = 1      //文字水印
        };
        /// <summary>设置图片水印结构体</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VidWatermark {
            public Int32 width;
            public Int32 height;
            public IntPtr dataY;
        };

        /// <summary>
        /// The last two names equal 0 and 1 like the ones above them; this enum is the type of the
        /// mediaType field in VID_ENC_DATA_PARAM.
        /// </summary>
        public enum VID_MediaType {
            VID_MT_UNKNOWN = -1,
            VID_MT_AUDIO = 0,
            VID_MT_VIDEO = 1,
            /// <summary>The names MovFileWriter uses.</summary>
            VID_MEDIA_AUDIO = VID_MT_AUDIO,
            VID_MEDIA_VIDEO = VID_MT_VIDEO
        }
        /// <summary>目前支持H264编码高质量编码不够精确</summary>
        public enum VID_FFEncodeType {
            UNKNOWN = -1,
            MPEG4 = 0,
            H264 = 1,
        };

        /// <summary> 压缩/编码质量 </summary>
        public enum VID_FFEncodeQuality {
            /// <summary>
            /// Because UnKnown is -1, the implicitly numbered BitRate gets 0 and PicQuality gets 1;
            /// these are the numbers passed as eqType to VID_EncoderSdk_OpenFileNew.
            /// </summary>
            UnKnown = -1,
            BitRate,  //码流控制
            PicQuality,  //质量 (0~10)
        };

        /// <summary>目前支持AVI MOV</summary>
        public enum VID_FFOutFileType {
            UNKNOWN = -1,
            AVI = 0,         /// AVI    (*.avi)
            MP4 = 1,         /// MP4    (*.mp4)
            MOV = 2,          /// MOV    (*.mov)
            /// <summary>A local file whose container follows its name (MovFileWriter).</summary>
            LOCAL_FILE = 3
        };


        /// <summary>
        /// Describes one frame for the native encoder. mediaType distinguishes audio from video,
        /// width and height sit beside samplesCount, and data and linesize are fixed 8-entry arrays
        /// of pointers and ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_ENC_DATA_PARAM {
            public VID_MediaType mediaType;
            /// <summary>
            /// ByValArray embeds the eight entries inline in the struct, so data and linesize must
            /// each be allocated with 8 elements before marshalling; a shorter array makes
            /// marshalling fail.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public IntPtr[] data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] linesize;
            /// <summary>
            /// C# long is 64-bit on every platform, so pts and duration match a native 64-bit
            /// integer on both 32- and 64-bit processes.
            /// </summary>
            public long pts;
            public long duration;
            public int width;
            public int height;
            public int samplesCount;
        };

        /// <summary>编码</summary>
        ///// <summary>实例化编码器句柄</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_EncoderMov_Make(ref IntPtr pEncoderHD);
        ///// <summary>释放编码句柄</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_EncoderMov_Release(IntPtr hEncoderHD);
        ///// <summary>打开文件</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VID_EncoderMov_OpenFile(IntPtr hEncoderHD, String sFileName, VID_FFOutFileType fileType, VID_ENC_MOV_PARAM encParam);
        ///// <summary>关闭文件</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_EncoderMov_CloseFile(IntPtr hEncoderHD);
        ///// <summary>写入一帧数据</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_EncoderMov_WriteFrame(IntPtr hEncoderHD, IntPtr data);
        ///// <summary>获取编码通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_GetPort(ref int nPort);
        ///// <summary>释放编码通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_FreePort(int nPort);
        ///// <summary>关闭文件</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_CloseFile(int nPort);
        ///// <summary>一个默认的实现,H264-4000k</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_OpenFile(int nPort, String fileName, int width, int height, int frameRate, int bitrate);
        ///// <summary>打开文件，文件格式暂时支持AVI和MOV两种文件格式，H264编码</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_OpenFileEx(int nPort, String fileName, VID_FFOutFileType fileType, VID_FFEncodeType encodeType, int width, int height, int frameRate, int bitrate);

        /// <summary>
        /// Adds an eqType argument to the OpenFileEx parameter list, choosing bit-rate control (0)
        /// or picture quality (1); fileType, encodeType and eqType all cross as ints.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_OpenFileNew(int nPort, String fileName, VID_FFOutFileType fileType, VID_FFEncodeType encodeType, VID_FFEncodeQuality eqType, int width, int height, int frameRate, int bitrate);

        ///// <summary>写入音频数据</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_SetAudioData(int nPort, int sampaleRate, int chanels);


        /// <summary>
        /// srcData is a raw pointer with an explicit byte length, so the buffer must be pinned or
        /// in unmanaged memory for the call. VID_EncoderSdk_SetAudioData supplies this port's
        /// sample rate and channel count.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_WriteAudioFrame(int nPort, IntPtr srcData, int srcDataLength);



        /// <summary>
        /// Takes no dimensions, unlike VID_EncoderSdk_WriteVideoFrameWH, which passes srcWidth and
        /// srcHeight for each YV12 frame; a tightly packed YV12 frame is width*height*3/2 bytes,
        /// e.g. 1280x720 gives 1382400.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_WriteVideoFrame(int nPort, IntPtr data, int length, bool switchUV);

        ///// <summary>写入一帧YV12图像数据</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_EncoderSdk_WriteVideoFrameWH(int nPort, int srcWidth, int srcHeight, IntPtr srcData, int srcDataLength, bool switchUV);

        /// <summary>创建实时流转码器</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_YUVConvert_Make(ref IntPtr converHd);
        /// <summary>释放实时流转码器</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_YUVConvert_Release(IntPtr converHd);
        /// <summary>YV12/UV交换 YV12(u,v交换)->(u,v交换)RGB24</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_YV12UVToRGB24_FFmpeg(IntPtr converHd, IntPtr pYV12, IntPtr pRGB24, int iWidth, int iHeight);
    }
}
