using System;
using System.Drawing.Imaging;
using System.IO;
using Soft.VideoBase;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// The preview picture of a video: its first frame, saved once as a JPEG in the reference folder under the MD5 of
    /// the video's path (the name Record deletes it by).
    /// </summary>
    public static class GetViodeInfo
    {
        /// <summary>
        /// Returns the picture's path, or "" when no frame could be read.
        /// </summary>
        public static string GetVideoThumbFirstBitmap(string videoPath)
        {
            try
            {
                var path = Path.Combine(VideoBaseConfig.RefFilePath, SecureMd5.StringToMd5(videoPath) + ".jpg");
                if (File.Exists(path)) return path;
                using (var bmp = new FirstFrameCapturer().GetFirstFrame(videoPath))
                {
                    if (bmp == null) return "";
                    bmp.Save(path, ImageFormat.Jpeg);
                }
                return path;
            }
            catch (Exception ex)
            {
                Soft.Logging.SoftLogger.Logger.Info(ex.Message);
                return "";
            }
        }
    }
}
