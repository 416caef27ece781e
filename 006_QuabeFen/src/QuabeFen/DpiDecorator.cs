/*
 * Undoes system DPI scaling once loaded: it scales the content down by the device transform and
 * shrinks the hosting window by the same factor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuabeFen
{
    class DpiDecorator : Decorator
    {
        /// <summary>
        /// Returns obj itself when it is already a T, else the nearest visual ancestor of type T,
        /// or null.
        /// </summary>
        private T FindVisualParent<T>(DependencyObject obj) where T : class
        {
            while (obj != null)
            {
                if (obj is T)
                    return obj as T;

                obj = VisualTreeHelper.GetParent(obj);
            }
            return null;
        }
        public DpiDecorator()
        {
            this.Loaded += DpiDecorator_Loaded;
        }

        void DpiDecorator_Loaded(object s, RoutedEventArgs e)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source != null && source.CompositionTarget != null)
            {
                Matrix m = source.CompositionTarget.TransformToDevice;

                // At 150% scaling M11 and M22 are 1.5, so the content is scaled by about 0.667.
                var dpi = new ScaleTransform(1 / m.M11, 1 / m.M22);
                if (dpi.CanFreeze) dpi.Freeze();

                LayoutTransform = dpi;

                // The window is found by hit-testing the decorator's origin; if nothing is hit
                // there, it keeps its size.
                var ht = VisualTreeHelper.HitTest(this, new Point());
                if (ht != null && ht.VisualHit != null)
                {
                    var parentWindow = FindVisualParent<Window>(ht.VisualHit);
                    if (parentWindow != null)
                    {
                        // A window 1200 wide at 1.5 becomes 800.
                        double w = parentWindow.Width / m.M11;
                        double h = parentWindow.Height / m.M22;

                        parentWindow.Width = w;
                        parentWindow.Height = h;

                        if (parentWindow.Top < 0) parentWindow.Top = 0;
                        if (parentWindow.Left < 0) parentWindow.Left = 0;
                    }
                }
            }
            
        }
    }


}
