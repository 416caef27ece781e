using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// vimsvac.dll SVAC编码器 
    /// </summary>
    public class SVACEncoder
    {
        /// <summary>
        /// SVAC编码器结果码
        /// </summary>
        public enum SvacEncRet
        {
            /// <summary>
            /// Non-negative results are progress states rather than errors. Only negative values
            /// signal failure.
            /// </summary>
            SVACENC_OK = 0,
            SVACENC_PROCESSED = 1,
            /// <summary>
            /// This result means encoded NAL units are ready to be read from SvacEncOutput.
            /// </summary>
            SVACENC_NALS_RDY = 2,
            SVACENC_BUFFER_EMPTY = 3,
            /// <summary>
            /// The values must match the native result codes exactly, because the return value is
            /// marshalled directly as this enum.
            /// </summary>
            SVACENC_PARAM_ERROR = -1,
            SVACENC_MEM_FAIL = -2,
            SVACENC_INIT_FAIL = -3,
            SVACENC_NOT_SUPPORT = -4,
            SVACENC_EFAIL = -256,
        };

        /// <summary>
        /// SVAC编码配置
        /// </summary>
        /// <remarks>Linux和Windows版本数据结构一致(VIM中需要根据操作系统选择引用C#实现SVAC编码类的接口)。</remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SvacEncCfg
        {
            /// <summary>
            /// The layout is sequential with four ints, and the order must match the native config
            /// struct field for field.
            /// </summary>
            public int i_width;		//编码宽
            public int i_height;	//编码高
            public int i_keyint;	//编码关键帧间隔
            public int i_bitrate;	//编码码率
        };

        /// <summary>
        /// SVAC编码器输入
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SvacEncInput
        {
            /// <summary>
            /// 图像宽
            /// </summary>
            public int i_width;
            /// <summary>
            /// 图像高
            /// </summary>
            public int i_height;
            /// <summary>
            /// 图像平面指针
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public IntPtr[] plane;
            /// <summary>
            /// 一行像素数据所占用的字节数
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] i_stride;
            /// <summary>
            /// 图像平面数量
            /// </summary>
            public int i_planes;
            /// <summary>
            /// 图像每像素比特数
            /// </summary>
            public int i_bit_width;
            /// <summary>
            /// 时间戳
            /// </summary>
            public Int64 i_pts;
            /// <summary>
            /// 码流输出类别控制
            /// </summary>
            public Int32 i_ps_flag;     //码流输出类别控制
        };

        /// <summary>
        /// SVAC编码器输出
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SvacEncOutput
        {
            /// <summary>
            /// This points into memory owned by the encoder. Copy out i_length bytes before the
            /// next encode or close call.
            /// </summary>
            public IntPtr stream;		//码流
            public UInt32 i_length;		//码流长度(字节)
            /// <summary>
            /// The time stamps are unsigned 64-bit here, whereas SvacEncInput.i_pts is signed.
            /// </summary>
            public UInt64 i_pts;		//码流时间戳
            public UInt64 i_dts;		//码流DTS,和PTS一样
        };
        
        //DLL名称
        const string DllName = "vimsvac.dll";

        /// <summary>
        /// 编码器初始化
        /// </summary>
        /// <returns>结果码</returns>
        [DllImport(DllName)]
        public static extern SvacEncRet VIM_SvacEncInit();

        /// <summary>
        /// 配置编码器
        /// </summary>
        /// <param name="pHandle">句柄指针</param>
        /// <param name="pConfig">编码配置</param>
        /// <returns>结果码</returns>
        [DllImport(DllName, CallingConvention=CallingConvention.Cdecl)]
        public static extern SvacEncRet VIM_SvacEncOpen2(out IntPtr pHandle, ref SvacEncCfg pConfig);

        /// <summary>
        /// 编码输入帧数据
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="pInput">输入数据</param>
        /// <param name="pOutput">输出数据</param>
        /// <returns>结果码</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SvacEncRet VIM_SvacEncFrame(IntPtr handle, ref SvacEncInput pInput, ref SvacEncOutput pOutput);

        /// <summary>
        /// 编码输入帧数据
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="pInput">输入数据指针</param>
        /// <param name="pOutput">输出数据</param>
        /// <returns>结果码</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SvacEncRet VIM_SvacEncFrame(IntPtr handle, IntPtr pInput, ref SvacEncOutput pOutput);

        /// <summary>
        /// 编码结束
        /// </summary>
        /// <param name="handle">句柄</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void VIM_SvacEncClose(IntPtr handle);
    }
}
