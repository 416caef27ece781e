using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using BraviVel.Model.Common;

namespace VideoEditCommon
{
    /// <summary>
    /// The editor's shared helpers: the branding in use (UseId, one of UserId) and, under the names the editor
    /// calls them by, the helpers that BraviVel.Model.Common holds.
    /// </summary>
    public class Common
    {
        /// <summary>品牌 (UserId): 0 QuabeFen's own look, 1 and 2 the other brandings; set before any window is built.</summary>
        public static int UseId;

        /// <summary>The text the shell shows for the program (TaskBarRegister).</summary>
        public static void UpdateMuiCache(string appExe, string appText)
        {
            TaskBarRegister.UpdateMuiCache(appExe, appText);
        }

        public static BitmapSource BitmapToBitmapSource(string bitPath)
        {
            return ImageCom.BitmapToBitmapSource(bitPath);
        }

        public static BitmapSource BitmapToBitmapSource(Bitmap bitmap)
        {
            return ImageCom.BitmapToBitmapSource(bitmap);
        }

        public static void SetWindowNoCoverToolbar(Window wnd)
        {
            SystemUtils.SetWindowNoCoverToolbar(wnd);
        }

        public static T FindVisualParent<T>(DependencyObject obj) where T : class
        {
            return VisualUtils.FindVisualParent<T>(obj);
        }

        /// <summary>A file size as B, KB, MB or GB (ConfigCom).</summary>
        public static string FileCountSize(long size)
        {
            return ConfigCom.FileCountSize(size);
        }
    }
}
