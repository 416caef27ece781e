using System.Windows.Media.Imaging;

namespace TalvaFen.Model
{
    /// <summary>
    /// 图片列表项: the older marker's list item (VideoCaptureData) with the picture loaded for the list.
    /// </summary>
    public class ImageDataBase : VideoCaptureData
    {
        public BitmapImage BitImage { get; set; }
    }
}
