namespace Soft.VideoBase
{
    // The network-address patterns of StreamingMediaDecoder, in their own part: the player windows test addresses with
    // them while the decoder itself is out of the build (it needs an RTSP client that no part holds).
    public partial class StreamingMediaDecoder
    {
        /// <summary>媒体地址正则模式</summary>
        public static readonly string NetAddrPatternX = "rtsp://\\d{1,3}.\\d{1,3}.\\d{1,3}.\\d{1,3}/";
        /// <summary>媒体地址正则模式</summary>
        public static readonly string NetAddrPatternY = "rtsp://\\d{1,3}.\\d{1,3}.\\d{1,3}.\\d{1,3}:\\d+/";
    }
}
