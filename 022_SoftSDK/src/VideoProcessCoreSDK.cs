/*
 * Binds cdecl exports of the native VideoProcessCore.dll. VA_Init and VA_UnInit take an int port,
 * and VA_SetOption passes its name and value as UTF-16 strings. VA_Create returns an IntPtr handle
 * built from a VideoAnalyzeParam, and VA_PutFrame and VA_Stop take that handle as their port
 * argument.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class VideoProcessCoreSDK
    {
        /// <summary>
        /// The leading backslash makes Windows resolve the path from the root of the current drive
        /// rather than through the DLL search order.
        /// </summary>
        const string DllName = "\\VASDK\\VideoProcessCore.dll";

        //初始化检索SDK
        [DllImport(DllName, EntryPoint = "NP_APE_Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VA_Init(string ip, int port);

        //卸载SDK
        [DllImport(DllName, EntryPoint = "NP_APE_UnInit", CallingConvention = CallingConvention.Cdecl)]
        public static extern void VA_UnInit(int port);

        //检索SDK参数设置
        [DllImport(DllName, EntryPoint = "NP_APE_SetOption", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VA_SetOption([MarshalAs(UnmanagedType.LPWStr)]string param, [MarshalAs(UnmanagedType.LPWStr)] string value);

        /// <summary>
        /// 260 matches the Windows MAX_PATH length.
        /// </summary>
        public const int FILE_NAMElENGTH = 260;
        //检索SDK视频参数
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoAnalyzeParam
        {
            public int M_Width;
            public int M_Height;
            public int M_Step;
            public int M_DataType;
            /// <summary>
            /// With CharSet.Unicode, each path is stored inline as 260 UTF-16 characters. Longer
            /// strings are truncated to leave room for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = FILE_NAMElENGTH)]
            public string ResultFileDir;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = FILE_NAMElENGTH)]
            public string VIDFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = FILE_NAMElENGTH)]
            public string BigImagePath;
        }

        public struct Rect
        {
            /// <summary>
            /// The edges are 16-bit signed values, so coordinates above 32767 do not fit.
            /// </summary>
            public short M_Left;
            public short M_Top;
            public short M_Right;
            public short M_Bottom;
        }
        public struct Size
        {
            public int M_Width;
            public int M_Height;
        }

        //创建检索SDK资源分析
        [DllImport(DllName, EntryPoint = "NP_APE_Create", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VA_Create(ref VideoAnalyzeParam param);

        //添加VA资源片段
        [DllImport(DllName, EntryPoint = "NP_APE_PutFrame", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VA_PutFrame(IntPtr port, IntPtr buffer, uint frameNo);

        //停止VA分析资源
        [DllImport(DllName, EntryPoint = "NP_APE_Stop", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VA_Stop(IntPtr port);
    }
}
