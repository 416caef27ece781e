using System;
using System.Collections;
using System.Collections.Generic;
using TalvaFen.Model;

namespace TalvaFen
{
    /// <summary>
    /// 图片列表 of the main window: the older marker's MarkImageList (thumbnails with a remove button, the
    /// picked one is shown) behind the IImagesViewer that MainWindowViewModel uses.
    /// </summary>
    public class UcImagesViewer : MarkImageList, IImagesViewer
    {
        public event EventHandler<PictureInfoEventArgs> ImageChanged;

        public event EventHandler ImageClear;

        public UcImagesViewer()
        {
            LoadCurrentImageEvent += p => ImageChanged?.Invoke(this, (PictureInfoEventArgs)p);
            ResetPictureboxEvent += () => ImageClear?.Invoke(this, EventArgs.Empty);
        }

        public ICollection Sources
        {
            get { return listImage.Items; }
        }

        public void AddImage(List<ImageDataBase> images)
        {
            AddImage(images.ConvertAll(i => (VideoCaptureData)i));
        }
    }
}
