using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// The window behind CMessageBox.Show and ShowNotice: a message, an optional icon, the OK, Cancel,
    /// Yes and No buttons that CMessageBox makes visible, and an optional "don't show again" box.
    /// </summary>
    public partial class MsgBox : Window
    {
        private Action<object> _closeHandler;

        public MsgBox()
        {
            InitializeComponent();
        }

        public CMessageBoxResult Result { get; set; }

        /// <summary>Seconds left on a box that closes itself.</summary>
        public int TimeValue { get; set; }

        public string ImagePath
        {
            set { imgIcon.Source = File.Exists(value) ? new BitmapImage(new Uri(value)) : null; }
        }

        public string MessageBoxText
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }

        public string MessageBoxTitle
        {
            get { return Title; }
            set { Title = value; }
        }

        public Visibility OKButtonVisibility { get { return OKButton.Visibility; } set { OKButton.Visibility = value; } }
        public Visibility CancelButtonVisibility { get { return CancelButton.Visibility; } set { CancelButton.Visibility = value; } }
        public Visibility YesButtonVisibility { get { return YesButton.Visibility; } set { YesButton.Visibility = value; } }
        public Visibility NoButtonVisibility { get { return NoButton.Visibility; } set { NoButton.Visibility = value; } }

        // The button given NormalButtonStyle is the default one (Enter presses it).
        public ButtonStyle OKButtonStyle { set { OKButton.IsDefault = value == ButtonStyle.NormalButtonStyle; } }
        public ButtonStyle CancelButtonStyle { set { CancelButton.IsDefault = value == ButtonStyle.NormalButtonStyle; } }
        public ButtonStyle YesButtonStyle { set { YesButton.IsDefault = value == ButtonStyle.NormalButtonStyle; } }
        public ButtonStyle NoButtonStyle { set { NoButton.IsDefault = value == ButtonStyle.NormalButtonStyle; } }

        public bool IsShowCheckbox
        {
            get { return chkNVHint.Visibility == Visibility.Visible; }
            set { chkNVHint.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public string CheckBoxContent
        {
            set { chkNVHint.Content = value; }
        }

        /// <summary>True when the user ticked "don't show again".</summary>
        public bool IsIgnore()
        {
            return chkNVHint.IsChecked == true;
        }

        /// <summary>The handler is called with the Result when the box closes.</summary>
        public void SetEventHandle(Action<object> closeHandler)
        {
            _closeHandler = closeHandler;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (_closeHandler != null)
                _closeHandler(Result);
        }

        private void Answer(CMessageBoxResult result)
        {
            Result = result;
            Close();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) { Answer(CMessageBoxResult.OK); }
        private void CancelButton_Click(object sender, RoutedEventArgs e) { Answer(CMessageBoxResult.Cancel); }
        private void YesButton_Click(object sender, RoutedEventArgs e) { Answer(CMessageBoxResult.Yes); }
        private void NoButton_Click(object sender, RoutedEventArgs e) { Answer(CMessageBoxResult.No); }
    }
}
