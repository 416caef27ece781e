namespace TalvaFen.Model
{
    /// <summary>
    /// 图片信息: one opened picture (path, place in the list, its figures and its sample), handed on when it is
    /// shown. The older marker's PictureInfo with a constructor that reads the picture's saved sample, if any.
    /// </summary>
    public class PictureInfoEventArgs : PictureInfo
    {
        public PictureInfoEventArgs(string picturePath)
        {
            PicturePath = picturePath;
            SampleInfoOperator = new SampleInfoOperator(picturePath);
        }
    }
}
