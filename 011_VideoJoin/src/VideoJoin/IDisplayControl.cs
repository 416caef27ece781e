/*
 * A WPF Image may only be touched on its own thread, so frame painters elsewhere go through the
 * exposed Dispatcher.
 */
namespace VideoJoin
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// 视频显示控件：播放的帧画到 Image 上，拖入的视频由 VideoAdded 交出
    /// </summary>
    public interface IDisplayControl
    {
        event Action<VideoAddedEventArgs> VideoAdded;

        Image Image { get; }

        Dispatcher Dispatcher { get; }

        void SetDisplayAspectRatio(double aspectRatio);
    }
}
