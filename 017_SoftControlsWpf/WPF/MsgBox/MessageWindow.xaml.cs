using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// The window that CMessageBox.Show(text, CMessageBoxButton.None) opens without waiting: a message
    /// with no buttons, closed by the user.
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
        }

        public string ImagePath
        {
            set { imgIcon.Source = File.Exists(value) ? new BitmapImage(new Uri(value)) : null; }
        }

        public string MessageBoxText
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }
    }
}
