using System.Drawing;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// IMediaPip
    /// </summary>
    public interface IMediaPip
    {
        /// <summary>
        /// MediaPipShow
        /// </summary>
        /// <param name="player">IVideoPlayer对象</param>
        /// <param name="pos">Position值</param>
        /// <param name="width">width</param>
        /// <param name="actualFrameNum">图片宽度对应显示的帧数</param>
        void MediaPipShow(IVideoPlayer player, Point pos, int width, out int actualFrameNum);


        /// <summary>
        /// MediaPipClose
        /// </summary>
        void MediaPipClose();
    }
}
