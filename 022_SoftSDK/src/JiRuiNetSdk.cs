/*
 * Wraps a native device SDK for managed callers. SYSTEMTIME carries date and time values and
 * converts them to DateTime, and the enums name device kinds and download states. The private
 * constants name result and message codes, and the delegate fixes the native message-callback
 * signature. The one P/Invoke binding sends a JSON command string and writes the reply into a
 * caller-allocated byte buffer, whose size the caller passes in nOutLen.
 */
using System;
using System.Runtime.InteropServices;              //引用动态链接库所需的命名空间

namespace Soft.SDK
{
    public class JiRuiNetSdk
    {
        /// <summary>
        /// Eight 16-bit fields in sequential layout, in the same order as the Win32 SYSTEMTIME
        /// struct.
        /// </summary>
        public struct SYSTEMTIME
        {
            public UInt16 wYear;
            public UInt16 wMonth;
            public UInt16 wDayOfWeek;
            public UInt16 wDay;
            public UInt16 wHour;
            public UInt16 wMinute;
            public UInt16 wSecond;
            public UInt16 wMilliseconds;
            /// <summary>
            /// Leaves wDayOfWeek and wMilliseconds unchanged, and each cast silently wraps
            /// out-of-range input; for example, a year of 70000 is stored as 4464.
            /// </summary>
            public void init(int tyear, int tmonth, int tday, int thour, int tminute, int tsecond)
            {
                wYear = (ushort)tyear;
                wMonth = (ushort)tmonth;
                wDay = (ushort)tday;
                wHour = (ushort)thour;
                wMinute = (ushort)tminute;
                wSecond = (ushort)tsecond;
            }
            /// <summary>
            /// Ignores wDayOfWeek and wMilliseconds.
            /// </summary>
            public DateTime Convert()
            {
                DateTime a = new DateTime();
                // An invalid combination, such as wMonth 0 or an all-default struct, makes the
                // constructor throw. The empty catch then returns default(DateTime), 0001-01-01
                // 00:00:00, instead of an error.
                try
                {
                    a = new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond);
                }
                catch
                {
                }
                return a;
            }

        };

        public enum DeviceType
        {
            /// <summary>
            /// Explicit values pin each member's integer, so reordering the members does not change
            /// what they convert to.
            /// </summary>
            N9TCPStraight = 0,
            AgreeX11 = 1,
            Agree808 = 2,
            N9TCPAnti = 3,
            N9NAT = 4
        }

        public enum DownStateType
        {
            Waiting,
            Running,
            Failed,
            Finish
        };

        /// <summary>
        /// Private, so code outside this class must compare pulRet against these raw values.
        /// </summary>
        private const int ER_SUCCESS = 0x00000000;			//成功
        private const int ER_FAILED = 0x00000001;			//失败
        private const int ER_PARAM_ERROR = 0x00000002;		//参数错误
        private const int ER_PARSE_FAILED = 0x00000003;		//数据解析失败
        private const int ER_BUF_NOT_ENOUGH = 0x00000004;	//用户缓冲区不足
        private const int ER_TIME_OUT = 0x00000005;			//操作超时
        private const int ER_DEV_OFFLINE = 0x00000006;		//设备不在线
        private const int ER_DEV_CODE = 0x00000007;			//设备识别号错误
        private const int ER_CREATE_SOCKET = 0x00000008;   //创建套接字失败
        private const int ER_RW_FILE = 0x00000009;		   //文件读写失败

        private const int NMSG_VIDEO_STREAM = 0x00000001;	//数据包类型:码流
        private const int NMSG_JSON = 0x00000002;			//数据包类型:JSON
        private const int NMSG_DEV_OFFLINE = 0x00000003;	//数据包类型:设备不在线（注册服务器专用）
        private const int NMSG_DEV_CODE = 0x00000004;		//数据包类型:设备识别号错误（注册服务器专用）
        private const int NMSG_FILE_HEAD = 0x00000005;		//数据包类型:下载功能中，将下载到的数据包传过来
        private const int NMSG_DISCONNECT = 0x00000006;      //服务中断信号
        private const int NMSG_PLAY_END = 0x00000007;		 //回放结束标志
        private const int NMSG_KILL = 0x00000008;			//释放信号
        private const int NMSG_SWITCH_STREAM = 0x00000009;	//切换码流

        private const int NMSG_DEV_ONLINE = 0x0000000A;	//设备在线
        private const int NMSG_BUFFERING = 0x0000000B;		//缓冲
        private const int NMSG_PLAYING = 0x0000000C;		//重新播放
        private const int NMSG_REG_ONLINE = 0x0000000D;	//注册成功
        private const int NMSG_REG_OFFLINE = 0x0000000E;	//注册失败
        private const int NMSG_TASK_STOP = 0x0000000F;		//录像下载任务完成
        private const int NMSG_YUV_DATA = 0x00000010;		//YUV视频数据

        /// <summary>
        /// Any delegate instance handed to native code must stay referenced on the managed side
        /// while native code may still invoke it. Otherwise the garbage collector can reclaim it.
        /// </summary>
        public delegate int fMsgCallback(Int32 nMsg, IntPtr pUserData, String pBuf, Int32 nLen, Int32 nParam);

        /// <summary>
        /// A relative path, resolved when the first call into the DLL is made rather than when this
        /// class loads.
        /// </summary>
        private const String DllName = "JiRuiSdk\\napi.dll";

        //[in]pInBuf:传入参数字符串
        //[out]pulRet:出错说明（ER_SUCCESS:正确执行，ER_PARAM_ERROR:入参错，ER_PARSE_FAILED:解析设备返回JSON类型失败)
        //[out]pOutBuf:返回字符串
        //[in]nOutLen:缓冲大小
        //[out]pulDevCode:出错时返回
        [DllImport(JiRuiNetSdk.DllName, EntryPoint = "NAPI_JsonCommand", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 NAPI_JsonCommand(String pInBuf, ref Int32 pulRet, byte[] pOutBuf, Int32 nOutLen, ref Int32 pulDevCode);

    }
}
