using System;
using System.Collections;
using System.Collections.Generic;

namespace TalvaFen.Model
{
    /// <summary>
    /// 图片列表: the opened pictures (UcImagesViewer), as MainWindowViewModel uses them.
    /// </summary>
    public interface IImagesViewer
    {
        /// <summary>A picture is to be shown (added, or picked in the list).</summary>
        event EventHandler<PictureInfoEventArgs> ImageChanged;

        /// <summary>The last picture was removed from the list.</summary>
        event EventHandler ImageClear;

        /// <summary>The pictures in the list.</summary>
        ICollection Sources { get; }

        /// <summary>Adds pictures to the list and shows the first of them.</summary>
        void AddImage(List<ImageDataBase> images);
    }
}
