/*
 * When the element loads, it cancels the screen's DPI scaling for its content and shrinks the
 * hosting window by the same factors. This happens only when SkinParam.IsHighResolution is false.
 * It reads the TransformToDevice matrix and applies the inverse as LayoutTransform. It then finds
 * the Window through a hit test and divides the Window's Width and Height by the scale, moving a
 * negative Top or Left to zero.
 */
namespace BraviVel.Model.Common
{
 #region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

/// <summary>
/// the decorator of the DPI.
/// </summary>
public class DpiDecorator : Decorator
{
 public DpiDecorator()
 {
  this.Loaded += this.Page_Loaded;
 }

 /// <summary>Forces both actual width and height out of proportion to size of child element.</summary>
 /// <param name="s">sender</param>
 /// <param name="e">RoutedEventArgs</param>
 private void Page_Loaded(object s, RoutedEventArgs e)
 {
  PresentationSource source = PresentationSource.FromVisual(this);
  // Before the element is attached to a presentation source, nothing is scaled or resized.
  if (source != null && source.CompositionTarget != null)
  {
   Matrix m = source.CompositionTarget.TransformToDevice;
   // At 144 DPI, M11 and M22 are 1.5, so both scales are about 0.667, and a window 1200 wide
   // becomes 800.
   ScaleTransform dpiTransform = new ScaleTransform(1 / m.M11, 1 / m.M22);
   if (dpiTransform.CanFreeze)
   {
    dpiTransform.Freeze();
   }

   if (!SkinParam.IsHighResolution)
   {
     this.LayoutTransform = dpiTransform;

   // The hit test at the decorator's origin only supplies a visual from which to find the ancestor
   // Window; if nothing is hit, the window keeps its size.
   System.Windows.Media.HitTestResult visualHitTestResult = System.Windows.Media.VisualTreeHelper.HitTest(this, new System.Windows.Point());

   if (visualHitTestResult != null && visualHitTestResult.VisualHit != null)
   {
    System.Windows.Window window = VisualUtils.FindVisualParent<System.Windows.Window>(visualHitTestResult.VisualHit);

    if (window != null)
    {
     double width = window.Width/m.M11;
     double height = window.Height/m.M22;
     Console.WriteLine("SystemDpiRatio:" + SkinParam.SystemDpiRatio);
     window.Width = width;

     window.Height = height;

     if (window.Top < 0)
     {
      window.Top = 0;
     }

     if (window.Left < 0)
     {
      window.Left = 0;
     }
    }
   }

   }
  }
 }
}
}
