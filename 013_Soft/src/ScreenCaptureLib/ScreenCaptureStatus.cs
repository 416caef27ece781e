/*
 * Each status carries display text in a Description attribute that code must read by reflection;
 * ToString still returns the member name, such as Caputuring.
 */
using System.ComponentModel;

namespace ScreenCaptureLib
{
    public enum ScreenCaptureStatus
    {
        [Description("等待中")]
        Waiting = 0,
         [Description("初始化中，请稍候..")]
        Initializing = 1,
         [Description("正在录制")]
        Caputuring = 2,
         [Description("录制视频异常，请勾选上勾选框并重启播放器重新录制")]
        Warning = 3
    }
}
