/*
 * Attached property that routes a control's double click to an ICommand set in XAML. Setting the
 * property hooks PreviewMouseDoubleClick once, and clearing it unhooks it. The handler looks up
 * the current command on each click, so swapping one command for another needs no new
 * subscription.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CaseAssistant
{
    public class WindowDoubleClickAttach
    {
        public static readonly DependencyProperty MouseDoubleClickCommandProperty =
        DependencyProperty.RegisterAttached("MouseDoubleClickCommand",
        typeof(ICommand),
        typeof(WindowDoubleClickAttach),
        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(SetMouseDoubleClick)));

        protected WindowDoubleClickAttach()
        {

        }

        public static void SetMouseDoubleClickCommand(DependencyObject target, ICommand value)
        {
            target.SetValue(MouseDoubleClickCommandProperty, value);
        }

        public static ICommand GetMouseDoubleClickCommand(DependencyObject target)
        {
            return (ICommand)target.GetValue(MouseDoubleClickCommandProperty);
        }

        private static void SetMouseDoubleClick(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a Control get the value stored but no handler.
            var control = target as Control;
            if (control != null)
            {

                if (e.NewValue != null && e.OldValue == null)//OldValue==Null主要是来控制只有第一次初始加载的时候才注册click事件 
                {
                    control.PreviewMouseDoubleClick += element_PreviewMouseDoubleClick;
                }
                else if (e.NewValue == null && e.OldValue != null)//如果OldValue值不为空，那么要在这先卸载以前注册的click因为之前已经注册过一次了，不卸载会报错 
                {
                    control.PreviewMouseDoubleClick -= element_PreviewMouseDoubleClick;
                }
            }
        }

        /// <summary>
        /// Execute is called directly with the clicked control as its parameter, without consulting
        /// CanExecute.
        /// </summary>
        static void element_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((ICommand)((UIElement)sender).GetValue(MouseDoubleClickCommandProperty)).Execute(sender);
        }

    }
}
