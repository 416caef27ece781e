/*
 * Undoes system DPI scaling for its content once loaded. It reads the device transform of its
 * presentation source and applies the inverse as a layout transform. Unless
 * SkinParam.IsHighResolution is set, it also shrinks the hosting window by the same factors.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 分辨率适配修饰器
    /// 按系统DPI反向缩放内容，并相应调整所在窗口的长宽
    /// </summary>
    public class DpiDecorator : Decorator
    {
        public DpiDecorator()
            : base()
        {     
            // All work waits for Loaded, because a presentation source and the parent window only
            // exist once the element is in a displayed tree.
            this.Loaded += DpiDecorator_Loaded;
        }

        void DpiDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source == null)
                return;
            if (source.CompositionTarget == null)
                return;
            Matrix m = source.CompositionTarget.TransformToDevice;
            // Example: at 150% scaling M11 is 1.5, so the content scales by about 0.667 and a
            // 1200-wide window becomes 800.
            ScaleTransform dpiTransform = new ScaleTransform(1.0 / m.M11, 1.0 / m.M22);
            if (dpiTransform.CanFreeze)
                dpiTransform.Freeze();
            if (!SkinParam.IsHighResolution)
            {
                this.LayoutTransform = dpiTransform;
                // The hit-tested visual at the top-left corner is the starting point for walking
                // up to the Window; if nothing is hit there, the window keeps its size.
                HitTestResult hitResult = VisualTreeHelper.HitTest(this, new Point(0, 0));
                if (hitResult != null && hitResult.VisualHit != null)
                {
                    Window wndScreen = VisualUtils.FindVisualParent<Window>(hitResult.VisualHit);
                    if (wndScreen != null)
                    {
                        double width = wndScreen.Width / m.M11;
                        double height = wndScreen.Height / m.M22;
                        Console.WriteLine("目标缩放：" + SkinParam.SystemDpiRatio);
                        wndScreen.Width = width;
                        wndScreen.Height = height;
                        // Negative Top or Left is clamped to zero.
                        if (wndScreen.Top < 0) wndScreen.Top = 0;
                        if (wndScreen.Left < 0) wndScreen.Left = 0;
                    }
                }
            }
        }

    }
}
