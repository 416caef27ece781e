using TalvaFen.Model;

namespace TalvaFen
{
#if OTHER_VERSION
    // Declared again in DelegateClass.cs, beside its user; one copy is built.
    public delegate void FigureInfoEventHandler(FigureInfo figureInfo);
#endif

    public delegate void LoadCurrentImageEventHandler(PictureInfo pictureInfo);

    public delegate void ResetPictureboxEventHandler();

    /// <summary>
    /// 窗口命中测试结果
    /// </summary>
    public enum HitTest
    {
        /// <summary>
        /// Values follow the Win32 WM_NCHITTEST codes. Aliases share a value: HTSIZE equals
        /// HTGROWBOX, HTREDUCE equals HTMINBUTTON, HTZOOM equals HTMAXBUTTON.
        /// </summary>
        HTERROR = -2,
        HTTRANSPARENT = -1,
        HTNOWHERE = 0,
        HTCLIENT = 1,
        HTCAPTION = 2,
        HTSYSMENU = 3,
        HTGROWBOX = 4,
        HTSIZE = 4,
        HTMENU = 5,
        HTHSCROLL = 6,
        HTVSCROLL = 7,
        HTMINBUTTON = 8,
        HTMAXBUTTON = 9,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17,
        HTBORDER = 18,
        HTREDUCE = 8,
        HTZOOM = 9,
        /// <summary>
        /// HTSIZEFIRST to HTSIZELAST, 10 to 17, cover every border and corner sizing code.
        /// </summary>
        HTSIZEFIRST = 10,
        HTSIZELAST = 17,
        HTOBJECT = 19,
        HTCLOSE = 20,
        HTHELP = 21,
    }

    /// <summary>
    /// 标注图形类型
    /// </summary>
    public enum ImageType
    {
        /// <summary>
        /// Empty (0) means no drawing tool is selected.
        /// </summary>
        Empty = 0,
        Point = 1,
        Line = 2,
        Path = 3,
        Eraser = 4,
        Text = 5,
        ArrowLine = 6,
        ArrowMiddleLine = 7,
        MoveBox = 8,
        Ellipse = 9,
        Rectangle = 10,
        FillRectangle = 11,
        FillEllipse = 12,
        People = 13,
        CaseSite = 14,
        Compass = 15,
        Mosaic = 16,
    }

    /// <summary>
    /// 用户控件类型
    /// </summary>
    public enum UserControlType
    {
        /// <summary>
        /// Identifies the option panel to show for the chosen tool.
        /// </summary>
        ucLine = 0,
        ucEllipse = 1,
        ucRectangle = 2,
        ucLineWidth = 3,
    }
}
