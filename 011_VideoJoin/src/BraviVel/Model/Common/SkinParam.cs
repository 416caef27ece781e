/*
 * Holds process-wide skin and display settings. The static constructor measures the screen DPI
 * into SystemDpiRatio and flags primary screens larger than 1920 by 1080. GetResolution then
 * combines these values with SkinId to pick a window size that is capped per skin and scaled by
 * DPI on such screens.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BraviVel.Model.Common
{
    public class SkinParam
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public static int SkinId = 3;

        /// <summary>
        /// 第一次使用新皮肤
        /// </summary>
        public static bool IsFirstUseNewSkin = true;

        public static double SystemDpiRatio = 1.0;

        public static bool IsHighResolution;

        /// <summary>
        /// 程序运行目录, ending in a separator
        /// </summary>
        public static string AppRun = AppDomain.CurrentDomain.BaseDirectory;

        static SkinParam()
        {
            // The desktop context's DpiX reflects the system scaling, with 96 DPI as the 100%
            // baseline.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpix = g.DpiX;

                // The cast truncates the float DPI before comparing; for example 120.0 maps to
                // 1.25 and 144.0 maps to 1.5.
                if ((int)(dpix) == 120)
                {
                    // 125%缩放
                    SystemDpiRatio = 1.25;
                }
                else if ((int)dpix == 144)
                {
                    SystemDpiRatio = 1.5;
                }
                else
                {
                    // 其他缩放按比例计算
                    SystemDpiRatio = dpix / 96;
                }
                Console.WriteLine("dpix=" + dpix.ToString() + ",scale=" + SystemDpiRatio);
            }

            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            // Both dimensions must exceed 1080p; a 2560 by 1080 screen stays false.
            if (width > 1920 && height > 1080)
            {
                IsHighResolution = true;
            }

            Console.WriteLine("Height=" + height + ",Width=" + width);
        }

        /// <summary>
        /// 获取主显示器分辨率
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void GetResolution(ref int width, ref int height)
        {
            int _width = Screen.PrimaryScreen.Bounds.Width;
            // Height comes from the working area, which excludes the taskbar, while width comes
            // from the full screen bounds.
            int _height = Screen.PrimaryScreen.WorkingArea.Height;

            if (SkinId == 5)
            {
                // For skin 5, a screen at least 1280 wide gives a width of 1178; for example, a
                // 1366 by 728 working area gives 1178 by 720.
                width = _width >= 1280 ? 1178 : _width;
                height = _height >= 720 ? 720 : _height;
            }
            else
            {
                width = _width >= 1080 ? 1080 : _width;
                height = _height >= 660 ? 660 : _height;
            }

            if (IsHighResolution)
            {
                // For example, 1080 by 660 at a ratio of 1.5 on a high-resolution screen becomes
                // 1620 by 990.
                width = (int)(width * SystemDpiRatio);
                height = (int)(height * SystemDpiRatio);
            }
        }

    }
}
