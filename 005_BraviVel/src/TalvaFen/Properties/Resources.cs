using System.Drawing;

namespace TalvaFen.Properties
{
    /// <summary>
    /// TalvaFen's resources (its Resources.resx is not in the repo), written from their callers. The file
    /// dialog's type names are captions that no file holds: they are empty, so the dialog names its types by
    /// the language text alone. No background picture is in the repo either: the picture box shows its back
    /// colour when no picture is open.
    /// </summary>
    internal static class Resources
    {
        internal static string Filter_ImageFiles
        {
            get { return ""; }
        }

        internal static string Filter_JPGFiles
        {
            get { return ""; }
        }

        internal static string Filter_BMPFiles
        {
            get { return ""; }
        }

        internal static string Filter_PNGFiles
        {
            get { return ""; }
        }

        /// <summary>The CustomConfig key of the folder the open dialog starts in, as the older marker names it.</summary>
        internal static string Folder_SelectFiles
        {
            get { return "DefultDataDir"; }
        }

        internal static Bitmap ImageMarkBG
        {
            get { return null; }
        }

        internal static Bitmap ImageMarkBG_En
        {
            get { return null; }
        }
    }
}
