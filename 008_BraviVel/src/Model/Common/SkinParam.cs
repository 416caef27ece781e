/*
 * Computes display parameters once, on first use: a DPI scale ratio from the desktop's horizontal
 * DPI and a flag for screens larger than 1920x1080. GetResolution sizes the window from the
 * primary screen, caps it per skin id, and scales it by the DPI ratio only on those large screens.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;

namespace BraviVel.Model.Common
{
 public class SkinParam
 {
  public static int SkinId = 5;

  public static bool IsFirstUseNewSkin = true;


  ///<summary>
  ///     系统DPI因子，自动获得
  ///</summary>
  public static double SystemDpiRatio;

  /// <summary>
  /// 高分辨率的屏幕
  /// </summary>
  public static bool IsHighResolution = false;

  static SkinParam()
  {
   // A Graphics object for the desktop window supplies the system DPI.
   using (Graphics Gra = Graphics.FromHwnd(IntPtr.Zero))
   {
    var dpi = Gra.DpiX;
    // 120 and 144 DPI map to 1.25 and 1.5; any other value is divided by 96, so 96 gives 1.0 and
    // 192 gives 2.0.
    if ((int)dpi == 120)
    {
     SystemDpiRatio = 1.25;
    }
    else if ((int)dpi == 144)
    {
     SystemDpiRatio = 1.5;
    }
    else
    {
     SystemDpiRatio = dpi/96.0f;
    }
    Console.WriteLine(@"dpi" + dpi.ToString() + ", SystemDpiRatio--" + SystemDpiRatio);
   }

   var width = Screen.PrimaryScreen.Bounds.Width;
   var height = Screen.PrimaryScreen.Bounds.Height;
   // Both dimensions must exceed the limits, so a 2560x1080 screen leaves the flag false.
   if (width > 1920 && height > 1080)
   {
    IsHighResolution = true;
   }
   Console.WriteLine(@"height" + height + ", width" + width);
  }


  /// <summary>
  ///     添加比新界面，采用并行策略，通过不同的界面id判定当前显示界面，同时对比新界面大小做兼容处理
  /// </summary>
  /// <param name="width"></param>
  /// <param name="height"></param>
  public static void GetResolution(ref int width, ref int height)
  {
   var systemWidth = Screen.PrimaryScreen.Bounds.Width;
   // Height uses the working area, which excludes the taskbar, while width uses the full screen
   // bounds.
   var systemHeight = Screen.PrimaryScreen.WorkingArea.Height;
   if (SkinId == 5)
   {
    // Example: a 1366-wide screen with a 728-high working area gives 1178x720, while a 1024-wide
    // screen keeps its width of 1024.
    width = systemWidth >= 1280 ? 1178 : systemWidth;
    height = systemHeight >= 720 ? 720 : systemHeight;
   }
   else
   {
    width = systemWidth >= 1080 ? 1080 : systemWidth;
    height = systemHeight >= 660 ? 660 : systemHeight;
   }

   //还原窗口的界面也需要调
   if (IsHighResolution)
   {
    // Example: at a ratio of 1.5, 1178x720 becomes 1767x1080; the int cast truncates any fraction.
    width = (int)(width*SystemDpiRatio);
    height = (int)(height*SystemDpiRatio);
   }

  }
 }
}
