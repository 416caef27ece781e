/*
 * Binds a native media library's local-playback calls through P/Invoke and builds two helpers on
 * them. IsDecode opens a playback session with no window, accepts the file only when the reported
 * total play time is positive, and stops the session before returning. CheckSplitterFile derives a
 * sibling "_Splitter" path and returns it when IsDecode accepts it; otherwise it deletes that path
 * and returns the input unchanged. HikStreamPacket holds packet-type codes, packet size limits and
 * a 16-byte header made of four uint fields.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Soft.SDK
{
    public class HIKSDKV3
    {
        #region DLLImport


        /// <summary>
        /// EntryPoint names the native export, so the C# method name can change freely but the
        /// string must match the exported name exactly.
        /// </summary>
        [DllImport(HIKSDKV3.DllName, EntryPoint = "media_init")]
        public static extern int Init();

        [DllImport(HIKSDKV3.DllName, EntryPoint = "media_terminate")]
        public static extern void Terminate();


        /// <summary>
        /// filename is marshaled as an ANSI string by default. IsDecode treats a returned session
        /// id of 0 or more as success, and that id is what the other PlayLocal calls take.
        /// </summary>
        [DllImport(HIKSDKV3.DllName, EntryPoint = "playlocal_start")]
        public static extern int PlayLocal_Start(IntPtr hWnd, //  [in],播放窗口
            string filename,
            IntPtr pUserData);

        [DllImport(HIKSDKV3.DllName, EntryPoint = "playlocal_stop")]
        public static extern void PlayLocal_Stop(int iSessionId);
        //回调函数注册
        [DllImport(HIKSDKV3.DllName, EntryPoint = "set_videodatacbf")]
        public static extern int PlayLocal_SetDecCB(int iSessionId, //  [in]播放库句柄
            HikV3PlayDecCallBack pfnVideoDataOutput //  [in]用户定义的回调函数
            );

        //获取文件播放结束时间
        //返回为数据帧时间戳（单位ms）,失败返回-1
        [DllImport(HIKSDKV3.DllName, EntryPoint = "fileplaytotaltime_get")]
        public static extern int PlayLocal_GetFilePlayTotalTime(int iSessionId);

        //获取文件播放当前时间
        //返回为数据帧时间戳，失败返回-1
        [DllImport(HIKSDKV3.DllName, EntryPoint = "fileplaycurtime_get")]
        public static extern int PlayLocal_GetFilePlayCurrentTime(int iSessionId);

        //按文件播放时间设置文件播放进度
        //iTime    [in],播放需要到文件位置
        [DllImport(HIKSDKV3.DllName, EntryPoint = "fileplaycurtime_set")]
        public static extern int PlayLocal_SetFilePlayCurrentTime(int iSessionId, int iTime);



        //改变播放速度，本函数用于文件回放
        //speed    [in],速度枚举值
        [DllImport(HIKSDKV3.DllName, EntryPoint = "playspeed_set")]
        public static extern int PlayLocal_SetPlaySpeed(int iSessionId, PLAY_STATUS_SPEED speed);

        [DllImport(HIKSDKV3.DllName, EntryPoint = "play_pause")]
        public static extern int PlayLocal_PlayPause(int iSessionId);

        [DllImport(HIKSDKV3.DllName, EntryPoint = "play_resume")]
        public static extern int PlayLocal_PlayResume(int iSessionId);
        #endregion


        public static bool IsDecode(string fileName)
        {
            int hPlayerHandle = -1;

            // Both pointers are IntPtr.Zero, so the session is opened only to read the file's play
            // time, with no window to draw in.
            hPlayerHandle = PlayLocal_Start(IntPtr.Zero,
                 fileName,
                 IntPtr.Zero);
            if(hPlayerHandle>=0)
            {
                bool bResult = false;
                // A result of 0 or the failure value -1 leaves bResult false; a file reporting,
                // for example, 12000 ms makes it true.
                if(PlayLocal_GetFilePlayTotalTime(hPlayerHandle)>0)
                {
                    bResult = true;
                }

                // Runs whether or not the time check passed, so a session that started is stopped
                // before the method returns.
                PlayLocal_Stop(hPlayerHandle);

                return bResult;

            }
            return false;
        }

        public static string CheckSplitterFile(string filePath)
        {
            string folder = Path.GetDirectoryName(filePath);
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string fileNameExt = Path.GetExtension(filePath);

            // For D:\rec\cam1.mp4 this gives D:\rec\cam1_Splitter.mp4; the backslash separator is
            // written literally, so the result is a Windows-style path.
            string tmp = string.Format("{0}\\{1}_Splitter{2}",folder,fileName,fileNameExt);

            bool bResult = false;

            if(!string.IsNullOrEmpty(tmp)&&File.Exists(tmp))
            {
                bResult = IsDecode(tmp);               

            }
            if(bResult)
            {
                return tmp;
            }
            // Reached when the splitter file is missing as well as when it fails IsDecode;
            // File.Delete does not throw for a file that does not exist, so the missing case falls
            // through to return filePath.
            File.Delete(tmp);

            return filePath;

        }

        public HIKSDKV3()
        {
        }

        public static readonly int HIK_STREAM_TYPE_HEAD = 0x0000;
        public static readonly int HIK_STREAM_TYPE_VIDEO = 0x0001;
        public static readonly int HIK_STREAM_TYPE_AUDIO = 0x0002;
        public static readonly int HIK_STREAM_TYPE_END = 0x0064;

        /// <summary>
        /// playspeed_set receives the int value, so member order is the value sent: counting from
        /// 0, PLAY_STATUS_1_FORWARD is 9 and PLAY_STATUS_16_FORWARD is 13. Inserting or reordering
        /// members changes what the library receives.
        /// </summary>
        public enum PLAY_STATUS_SPEED
        {
            PLAY_STATUS_16_BACKWARD = 0,
            PLAY_STATUS_8_BACKWARD,
            PLAY_STATUS_4_BACKWARD,
            PLAY_STATUS_2_BACKWARD,
            PLAY_STATUS_1_BACKWARD,
            PLAY_STATUS_HALF_BACKWARD,
            PLAY_STATUS_QUARTER_BACKWARD,
            PLAY_STATUS_QUARTER_FORWARD,
            PLAY_STATUS_HALF_FORWARD,
            PLAY_STATUS_1_FORWARD,
            PLAY_STATUS_2_FORWARD,
            PLAY_STATUS_4_FORWARD,
            PLAY_STATUS_8_FORWARD,
            PLAY_STATUS_16_FORWARD

        };



        /// <summary>
        /// Default sequential layout: field order and types must line up with the native picture
        /// record, or every field after a change is read from the wrong offset.
        /// </summary>
        public struct PICTURE_DATA
        {
            public IntPtr  pDataBufY;    //y数据地址
            public IntPtr  pDataBufU;    //u数据地址
            public IntPtr  pDataBufV;    //v数据地址
            public IntPtr  pDataBuf;    //data　数据，仅RGB使用
            public uint lineSizeY;    //y数据行宽
            public uint lineSizeU;    //u数据行宽
            public uint lineSizeV;    //v数据行宽
            public uint lineSize;    //data　数据行宽，仅RGB使用
            public uint height;    //图像高度
            public uint width;    //图像宽度
            public uint renderTime;
            public uint reserverParam1;
            public uint reserverParam12;
        };
        /// <summary>
        /// Registered through PlayLocal_SetDecCB. The delegate instance must stay referenced on the
        /// managed side while registered, because the native function pointer does not keep it
        /// alive. pPictureData points into decoder memory, so copy what is needed before returning.
        /// </summary>
        public delegate void HikV3PlayDecCallBack(
            int iSessionId,//  [in]播放库句柄
            IntPtr pPictureData, //  [in]YUV数据块，解码器内存，请快速处理
            IntPtr pUsrData//用户定义数据
            );
        /// <summary>
        /// const because DllImport attributes need a compile-time constant; the relative path
        /// places the DLL in its own subfolder.
        /// </summary>
        private const String DllName = @"hikvision_v3\hikvision_v3.dll";
    }

    /// <summary>
    /// The name Soft.VideoBase's HikV3VideoDecoder and HikVisionModule call this SDK by.
    /// </summary>
    public class HikV3SDK : HIKSDKV3
    {
    }

    public class HikStreamPacket
    {

        //包类型


        public const uint PACKET_TYPE_UNKNOWN = 0x00000000;      //未知包类型
        public const uint PACKET_TYPE_4MSH_HEAD = 0x00000001;    //以4MSH开头的文件头
        public const uint PACKET_TYPE_4HKH_HEAD = 0x00000002;    //以4HKH开头的文件头
        public const uint PACKET_TYPE_IMKH_HEAD = 0x00000003;    //以IMKH开头的文件头
        public const uint PACKET_TYPE_UNKNOWN_HEAD = 0x00000004; //未知保留文件头
        public const uint PACKET_TYPE_DATA = 0x00000005;         //非文件头的码流数据

        public const uint PACKET_TYPE_ADD_NONE_HEAD = 0x00000006;    //添加的文件头，无任何意义
        public const uint PACKET_TYPE_ADD_4MSH_HEAD = 0x00000007;    //添加的以4MSH开头的文件头
        public const uint PACKET_TYPE_ADD_4HKH_HEAD = 0x00000008;    //添加的以4HKH开头的文件头
        public const uint PACKET_TYPE_ADD_IMKH_HEAD = 0x00000009;    //添加的以IMKH开头的文件头

        /// <summary>
        /// 262,144 bytes; MAX_PACKET_LEN is 10,485,760 and MIN_PACKET_LEN is 16,384.
        /// </summary>
        public const uint DEFAULT_PACKET_LEN = 1024 * 256; //默认包大小256K
        public const uint MAX_PACKET_LEN = 1024 * 1024 * 10;
        public const uint MIN_PACKET_LEN = 1024 * 16;
        /// <summary>
        /// 4 × 4 = 16 bytes, the size of the four uint fields of HikPackHead.
        /// </summary>
        public const uint HIK_PACKET_HEAD_LEN = sizeof(uint) * 4;
        public struct HikPackHead
        {
            public uint packType;
            public uint frameNum;
            public uint totalTime;
            public uint dataLenght;

        };
    }
}
