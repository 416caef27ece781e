using System.IO;

namespace Soft.VideoBase
{
    /// <summary>
    /// 解码设置（程序启动时设置）
    /// </summary>
    public static class VideoBaseConfig
    {
        static VideoBaseConfig()
        {
            RefFilePath = Path.GetTempPath();
        }

        /// <summary>解码标志（FileDetailCapture 等）</summary>
        public static int DecodeFlag { get; set; }

        /// <summary>播放时的解码标志</summary>
        public static int PlayDecodeFlag { get; set; }

        /// <summary>解码时是否打开音频</summary>
        public static bool IsOpenAudio { get; set; }

        /// <summary>播放时是否打开音频</summary>
        public static bool IsOpenPlayAudio { get; set; }

        /// <summary>是否检查视频渲染</summary>
        public static bool IsVidoRenderInspect { get; set; }

        /// <summary>播放器设置 VIDEO_DISPLAY 注册表项下，索引超时的值名</summary>
        public const string ISREFTIMEOUT_KEY_NAME = "ISREFTIMEOUT";

        /// <summary>索引文件所在的文件夹</summary>
        public static string RefFilePath { get; set; }

        /// <summary>
        /// 视频文件的索引文件全路径
        /// </summary>
        public static string GetRefFullPath(string fileName)
        {
            return Path.Combine(RefFilePath ?? "", Path.GetFileName(fileName) + ".ref");
        }
    }
}
