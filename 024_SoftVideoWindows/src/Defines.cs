using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// 显示比例定义
    /// </summary>
    public enum DisplayScale
    {
        /// <summary>
        /// 原始大小
        /// </summary>
        Original = 0,
        /// <summary>
        /// 16:9
        /// </summary>
        SixteenThanNine = 1,
        /// <summary>
        /// 4:3
        /// </summary>
        FourThanThree = 2,
        /// <summary>
        /// 铺满窗口
        /// </summary>
        FullWindow = 3,
        /// <summary>
        /// 倒置比例
        /// </summary>
        RatioReversal = 4
    }

    /// <summary>
    /// 媒体播放操作菜单条目类型
    /// </summary>
    public enum OVMediaPlayBarItemType
    {
        /// <summary>
        /// 自定义条目
        /// </summary>
        Custom = 0,
        /// <summary>
        /// 播放按钮条目
        /// </summary>
        ButtonPlay = 1,
        /// <summary>
        /// 暂停按钮条目
        /// </summary>
        ButtonPause = 2,
        /// <summary>
        /// 倒放按钮条目
        /// </summary>
        ButtonReversePlay = 3,
        /// <summary>
        /// 倒放暂停按钮条目
        /// </summary>
        ButtonReversePause = 4,
        /// <summary>
        /// 停止按钮条目
        /// </summary>
        ButtonStop = 5,
        /// <summary>
        /// 下一帧按钮条目
        /// </summary>
        ButtonNextFrame = 6,
        /// <summary>
        /// 上一帧按钮条目
        /// </summary>
        ButtonPreviousFrame = 7,
        /// <summary>
        /// 下一个按钮条目
        /// </summary>
        ButtonNext = 8,
        /// <summary>
        /// 上一个按钮条目
        /// </summary>
        ButtonPrevious = 9,
        /// <summary>
        /// 打开按钮条目
        /// </summary>
        ButtonOpen = 10,
        /// <summary>
        /// 全屏显示按钮条目
        /// </summary>
        ButtonFullScreen = 11,
        /// <summary>
        /// 退出全屏显示按钮条目
        /// </summary>
        ButtonExitFullScreen = 12,
        /// <summary>
        /// 进度条条目
        /// </summary>
        PositionBar = 13,
        /// <summary>
        /// 速度条条目
        /// </summary>
        SpeedBar = 14,
        /// <summary>
        /// 当前时间条目
        /// </summary>
        TimeLabel = 15,
        /// <summary>
        /// 循环按钮条目
        /// </summary>
        ButtonABLoop = 16,
        /// <summary>
        /// 全局管控按钮条目
        /// </summary>
        ButtonGlobalControl = 17,
        /// <summary>
        /// 窗口按钮条目
        /// </summary>
        ButtonWindowWnd = 18,
        /// <summary>
        /// 摘要按钮条目
        /// </summary>
        ButtonConcentratePlay = 19,
        /// <summary>
        /// 退出摘要按钮条目
        /// </summary>
        ButtonExitConcentratePlay = 20,
        /// <summary>
        /// 加速按钮条目
        /// </summary>
        ButtonFastPlay = 21,
        /// <summary>
        /// 减速按钮条目
        /// </summary>
        ButtonSlowPlay = 22,
        /// <summary>
        /// 截图按钮条目
        /// </summary>
        ButtonCapture = 23,
        /// <summary>
        /// 部分截取按钮条目
        /// </summary>
        ButtonCutVideo = 24,
        /// <summary>
        /// 画面调节按钮条目
        /// </summary>
        ButtonSetRender = 25,
        /// <summary>
        /// 播放状态标签条目
        /// </summary>
        LblPlayState = 26,
        /// <summary>
        /// 取消循环按钮条目
        /// </summary>
        ButtonUnABLoop = 27,
        /// <summary>
        /// 取消全局管控按钮条目
        /// </summary>
        ButtonUnGlobalControl = 28,
        /// <summary>
        /// 窗口标识
        /// </summary>
        WindowLabel = 29,
        /// <summary>
        /// 部分播放按钮
        /// </summary>
        ButtonSegment = 30
    }
    /// <summary>
    /// 媒体播放操作菜单按钮条目样式
    /// </summary>
    public enum OVMediaPlayControlBarButtonStyle
    {
        /// <summary>
        /// 一般按钮样式
        /// </summary>
        PushButton = 1,
        /// <summary>
        /// 切换按钮样式
        /// </summary>
        ToggleButton = 2,
        /// <summary>
        /// 下拉菜单按钮样式
        /// </summary>
        DropDownButton = 4
    }

    /// <summary>
    /// 系统来源类型
    /// </summary>
    public enum FromStyleType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 原始视频播放
        /// </summary>
        OriginalVideoPlay = 1,
        /// <summary>
        /// 摘要视频播放
        /// </summary>
        ConcentratePaly = 2,
        /// <summary>
        /// 搜索运动目标
        /// </summary>
        SearchMovingTarget = 3,
        /// <summary>
        /// 摘要查询控制
        /// </summary>
        SummaryQueryControl = 4,
        /// <summary>
        /// 视频预览
        /// </summary>
        VideoPreview = 5,
        /// <summary>
        /// 目标播放
        /// </summary>
        TargetVideoPlay = 6
    }

    /// <summary>
    /// Handler for a change of the selected media player window. It follows the standard (sender,
    /// e) event pattern, so it can be used with the usual event syntax; sender is the object
    /// raising the event.
    /// </summary>
    public delegate void MediaPlayerSelectedWindowChangedEventHandler(
        object sender, MediaPlayerSelectedWindowChangedEventArgs e);

    /// <summary>
    /// Handler for a click on a play-bar item. Items are typed by OVMediaPlayBarItemType, whose
    /// numeric values are set explicitly, so existing numbers should be kept when adding members.
    /// </summary>
    public delegate void OVMediaPlayBarItemClickedEventHandler(
        object sender, OVMediaPlayBarItemClickedEventArgs e);
}
