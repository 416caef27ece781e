using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Soft.Core;

namespace ScreenCaptureLib
{
    /// <summary>
    /// The recorder's settings and checks. The record folder and the show-hint switch are kept per product category in
    /// ScreenCapture.ini beside the program (a KeyValueConfig file, so a new run reads them back).
    /// </summary>
    public static class ScreenCaptureUtils
    {
        /// <summary>Less free space than this on the record folder's drive is not enough to start a recording.</summary>
        private const long MinFreeSpace = 1024L * 1024 * 1024;

        private static KeyValueConfig _Settings;

        [DllImport("gdi32.dll")]
        private static extern int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int x3, int y3);

        [DllImport("user32.dll")]
        private static extern int SetWindowRgn(IntPtr hwnd, int hRgn, bool bRedraw);

        /// <summary>The product whose recorder runs in this process.</summary>
        public static ScreenCaptureSoftCategory SoftName { get; set; }

        /// <summary>One instance for the process: every KeyValueConfig writes its own whole table on each set, over what another instance saved.</summary>
        private static KeyValueConfig Settings
        {
            get
            {
                if (_Settings == null)
                {
                    _Settings = new KeyValueConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScreenCapture.ini"));
                }
                return _Settings;
            }
        }

        /// <summary>The saved record folder, else ScreenCapture in the user's documents; it is created if it is missing.</summary>
        public static string GetScreenCaptureFolderPath(ScreenCaptureSoftCategory category)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ScreenCapture");
            folder = Settings[category + "_RecordPath", folder];
            CreateFolder(folder);
            return folder;
        }

        /// <summary>Saves the record folder and creates it.</summary>
        public static void SetScreenCaptureFolderPath(ScreenCaptureSoftCategory category, string path)
        {
            Settings[category + "_RecordPath"] = path;
            CreateFolder(path);
        }

        /// <summary>A folder that cannot be made (no such drive, no right) is left missing; IsEnoughDiskSpace tells it.</summary>
        private static void CreateFolder(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                LogPrinter.Write(ex.Message);
            }
        }

        /// <summary>Whether the count-down hint shows before a recording starts; on until it is switched off.</summary>
        public static bool GetScreenCaptureShowHint(ScreenCaptureSoftCategory category)
        {
            bool showHint;
            return !bool.TryParse(Settings[category + "_ShowHint", bool.TrueString], out showHint) || showHint;
        }

        public static void SetScreenCaptureShowHint(ScreenCaptureSoftCategory category, bool showHint)
        {
            Settings[category + "_ShowHint"] = showHint.ToString();
        }

        /// <summary>
        /// Whether the record folder exists and the drive that holds it has room for a recording.
        /// </summary>
        public static bool IsEnoughDiskSpace(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                {
                    return false;
                }
                var full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                DriveInfo drive = null;
                var driveRoot = string.Empty;
                // The drive is the one with the longest root that the folder lies under (a mount point, on Unix).
                foreach (var d in DriveInfo.GetDrives())
                {
                    var root = d.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (root.Length > driveRoot.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        drive = d;
                        driveRoot = root;
                    }
                }
                return drive != null && drive.IsReady && drive.AvailableFreeSpace >= MinFreeSpace;
            }
            catch (Exception ex)
            {
                LogPrinter.Write(ex.Message);
                return false;
            }
        }

        /// <summary>The share (0 to 1) of the picture's pixels that are not black.</summary>
        public static double NotBlackPixelPercent(Bitmap bitmap)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);
            try
            {
                var row = new byte[bitmap.Width * 3];
                long notBlack = 0;
                for (var y = 0; y < bitmap.Height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    for (var x = 0; x < row.Length; x += 3)
                    {
                        if (row[x] != 0 || row[x + 1] != 0 || row[x + 2] != 0)
                        {
                            notBlack++;
                        }
                    }
                }
                return (double)notBlack / ((long)bitmap.Width * bitmap.Height);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        /// <summary>Rounds the form's corners with the given radius (a window region).</summary>
        public static void SetFormRoundRectRgn(Form form, int radius)
        {
            SetWindowRgn(form.Handle, CreateRoundRectRgn(0, 0, form.Width + 1, form.Height + 1, radius, radius), true);
        }
    }
}
