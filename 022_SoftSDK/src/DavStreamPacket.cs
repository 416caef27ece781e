using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Constants and the header layout for packets in the dav packing format. A data packet header
    /// carries a frame number and a time in milliseconds.
    /// </summary>
    public class DavStreamPacket
    {
        public const UInt32 PACKET_TYPE_UNKNOWN = 0;//数据包类型未知
        public const UInt32 PACKET_TYPE_DATA = 1;//音视频数据包
        public const UInt32 PACKET_TYPE_INDEX = 2;//索引数据包
        /// <summary>
        /// Default 256 KB packet, with bounds from 16 KB to 10 MB.
        /// </summary>
        public const UInt32 DEFAULT_PACKET_LEN = 256 * 1024;//默认dav打包格式的数据包大小
        public const UInt32 MAX_PACKET_LEN = 10 * 1024 * 1024;//最大的数据包大小
        public const UInt32 MIN_PACKET_LEN = 16 * 1024;//最小的数据包大小
        /// <summary>
        /// The header is 16 bytes: four consecutive UInt32 fields, which matches the sequential
        /// DavPackHead layout.
        /// </summary>
        public const UInt32 DAV_PACKET_HEAD_LEN = 16;//数据包头大小

        /**
         * @structure DavPackHead
         * @brief dav打包格式的数据包头的定义
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DavPackHead
        {
            /**打包类型，取值范围:
             *   PACKET_TYPE_DATA 音视频混合数据包
             *   PACKET_TYPE_INDEX 索引数据包
             *   PACKET_TYPE_UNKNOWN 未知类型
             */
            public UInt32 packType;
            /// <summary>
            /// 帧序号，仅类型为PACKET_TYPE_DATA的音视频数据包有效
            /// </summary>
            public UInt32 frameNum;
            /// <summary>
            /// 毫秒，仅类型为PACKET_TYPE_DATA的音视频数据包有效
            /// </summary>
            public UInt32 totalTime;
            /// <summary>
            /// 剩余数据包长度
            /// </summary>
            public UInt32 dataLenght;
        };
    }

}
