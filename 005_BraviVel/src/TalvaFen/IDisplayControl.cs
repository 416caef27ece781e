using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalvaFen
{
    /// <summary>
    /// 显示控件: the picture box that MainWindowViewModel and ShapeCommandViewModel draw on and show the
    /// selected picture in (UCDisplayControl). Written from their calls.
    /// </summary>
    public interface IDisplayControl
    {
        /// <summary>Files dropped on the box.</summary>
        event EventHandler<VideoAddedEventArgs> VideoAdded;

        /// <summary>The box that Soft.Drawings draws the figures on.</summary>
        PictureBox PictureBox { get; }

        /// <summary>The shown picture; null shows none.</summary>
        Image DisplayImage { get; set; }

        /// <summary>Whether the background (no picture open) is shown.</summary>
        bool IsShowBackImage { get; set; }
    }
}
