/*
 * Binding converter that picks a display image for a LocalArchivesMod: a folder icon, a 100 by 100
 * thumbnail of an existing picture file, a video icon, or a generic file icon. The icons are
 * looked up by key in the application resources, and any value that is not a LocalArchivesMod gets
 * the file icon. ConvertBack is not supported.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Soft.Utils;

namespace CaseAssistant
{
    public class ImageConvert : IValueConverter
    {
        private readonly string[] _imagefilter;
        private readonly string[] _videoFormat;

        public ImageConvert()
        {
            _imagefilter = new[] {".jpg", ".jpeg", ".png", ".gif"};
            _videoFormat = new[]
                           {".asx", ".asf", ".mpg", ".wmv", ".3gp", ".mp4", ".mov", ".avi", ".flv", ".rmvb",  ".rm", ".swf", ".wma", ".mp3", ".wav" };
            


        }
        #region IValueConverter 成员

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            var y = value as LocalArchivesMod;
            if ( y != null )
            {
                // FolderType 0, or a name without an extension such as "Notes", counts as a folder
                // before any extension check.
                if ( y.FolderType == 0 || Path.GetExtension( y.Name ) == "")
                {
                    return Application.Current.Resources[ "FolderIcon" ];
                }
                // The extension match is case-sensitive, so "a.JPG" misses both lists and ends on
                // FileIcon. A listed picture that does not exist on disk falls through to the next
                // checks.
                if ( _imagefilter.Contains( Path.GetExtension( y.Name ) ) )
                {
                    string src = string.Format( "{0}/{1}", y.FullPath, y.Name );
                    if ( File.Exists( src ) )
                    {
                        return GetImage( src );
                    }
                }

                if ( _videoFormat.Contains( Path.GetExtension( y.Name ) ) )
                {
                    return Application.Current.Resources[ "VideoIcon" ];
                }

            }
            return Application.Current.Resources[ "FileIcon" ];

        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException();
        }

        #endregion

        private BitmapSource GetImage( string filePath )
        {


            using ( Image img =
                PicUtil.GetImage( filePath ) )
            {
                
                using ( var thumb =
                    img.GetThumbnailImage( 100, 100, () => true ,
                                           IntPtr.Zero ) )
                {
                    MemoryStream ms = new MemoryStream();
                
                    thumb.Save( ms, ImageFormat.Png );
                    ms.Position = 0;
                    // OnLoad reads the whole stream now, which is why the stream can be disposed
                    // right after.
                    BitmapFrame image = BitmapFrame.Create( ms, BitmapCreateOptions.None, BitmapCacheOption.OnLoad );
                    ms.Dispose();
                    return image;
                }
            }


        }
    }
}
