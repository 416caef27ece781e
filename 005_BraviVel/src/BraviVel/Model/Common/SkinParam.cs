/*
 * Holds static skin and display parameters, which the static constructor sets once before first
 * use. It sets the skin id to 0, works out the DPI scale of the primary display, and flags high
 * resolution when the primary screen is larger than 1920×1080 in both width and height.
 * GetResolution then reads SkinId, IsHighResolution and SystemDpiRatio to size the window.
 */
using BraviVel.Model.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 皮肤参数
    /// </summary>
    public class SkinParam
    {
        /// <summary>
        /// 静态构造函数
        /// 设置皮肤ID、是否第一次初始化皮肤、获取系统DPI缩放比、是否为高清背景
        /// </summary>
        static SkinParam()
        {
            SkinParam.SkinId = 0;

            SkinParam.IsFirstUseNewSkin = false;

            //判断DPI缩放比，DPI为120和144时，缩放比分别为1.25和1.5
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The Graphics is built for the desktop through a zero window handle, so DpiX is
                // the system DPI.
                float dpiX = g.DpiX;

                // The DPI is truncated to int; 120 and 144 map exactly to 1.25 and 1.5.
                if ((int)dpiX == 120)
                {
                    SystemDpiRatio = 1.25;
                }
                else if ((int)dpiX == 144)
                {
                    SystemDpiRatio = 1.5;
                }
                else
                {
                    // Any other DPI scales linearly from 96: for example, 96 gives 1.0 and 192
                    // gives 2.0.
                    SystemDpiRatio = dpiX / 96.0f;
                }

                Console.WriteLine("initial dpiX:" + dpiX.ToString() + "  SystemDpiRatio:" + SystemDpiRatio);
            }

            //设置是否为高清背景
            SkinParam.IsHighResolution = false;

            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;

            // Both dimensions must exceed 1080p: 2560×1440 sets the flag, while 2560×1080 does
            // not.
            if (width > 1920 && height > 1080)
            {
                SkinParam.IsHighResolution = true;
            }

            Console.WriteLine("Width" + height + "      height:" + width);
        }

        /// <summary>
        /// 获取窗口显示大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void GetResolution(ref int width, ref int height)
        {
            int primaryWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            // Height is taken from the working area, which leaves out the taskbar, while width
            // uses the full screen bounds.
            int primaryHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

            if (SkinParam.SkinId == 5)
            {
                // The width test uses 1280 but the cap is 1178: a 1200-pixel screen keeps 1200,
                // while a screen of 1280 or wider gets 1178.
                width = primaryWidth >= 1280 ? 1178 : primaryWidth;
                height = primaryHeight >= 720 ? 720 : primaryHeight;
            }
            else
            {
                //分辨率为（1080 ,660）
                width = primaryWidth >= 1080 ? 1080 : primaryWidth;
                // Other skins cap at 1080×660; a smaller screen keeps its own width or working
                // height.
                height = primaryHeight >= 660 ? 660 : primaryHeight;
            }

            // Only on high-resolution screens: for example, 1080×660 at ratio 1.5 becomes
            // 1620×990.
            if (SkinParam.IsHighResolution)
            {
                //乘以Dpi缩放比，保证高清下窗口显示大小相对之前没有变化
                width = (int)(width * SkinParam.SystemDpiRatio);
                // The int cast truncates, so 660 × 1.25 = 825 exactly, but fractional products
                // lose their fraction.
                height = (int)(height * SkinParam.SystemDpiRatio);
            }
        }

        /// <summary>
        /// 皮肤
        /// </summary>
        public static int SkinId;

        /// <summary>
        /// 是否第一次切换皮肤
        /// </summary>
        public static bool IsFirstUseNewSkin;

        /// <summary>
        /// 系统DPI缩放比，系统是否设置了DPI缩放
        /// </summary>
        public static double SystemDpiRatio;

        /// <summary>
        /// 是否为高清背景
        /// </summary>
        public static bool IsHighResolution;
    }
}
