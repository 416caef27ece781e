/*
 * A date-and-time picker control that joins a date picker and hour, minute and second text boxes
 * into one DateTime through GetDateTime. The value goes out through GetControlValue once when the
 * control first loads and again on each OK click. The DateTime itself is passed as the event's
 * sender. The restore button puts back the last value confirmed with OK. Key and text handlers
 * keep the time boxes numeric and within the hour, minute or second range.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Soft.Controls.Wpf;

namespace QuabeFen
{
    /// <summary>
    /// DateTimeEx.xaml 的交互逻辑
    /// </summary>
    public partial class DateTimeEx : UserControl
    {
        /// <summary>
        /// The last confirmed value, which the restore button returns to. It starts as the
        /// construction time and changes only when OK is clicked while GetControlValue has a
        /// subscriber.
        /// </summary>
        private DateTime _dateTime;
        /// <summary>
        /// Set once the load-time value has been raised, so a later Loaded event, which WPF raises
        /// again when the control is re-added to a visual tree, does not raise GetControlValue a
        /// second time.
        /// </summary>
        private bool _isFirst;

        public DateTimeEx()
        {
            InitializeComponent();
            _dateTime = DateTime.Now;
            var dtNow = DateTime.Now;
            dateTimer1.SelectedDate = dtNow;
            txtHour.Text = dtNow.Hour.ToString();
            txtMin.Text = dtNow.Minute.ToString();
            txtSec.Text = dtNow.Second.ToString();
        }

        private void DateTimeEx_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (GetControlValue != null && !_isFirst)
            {
                _isFirst = true;
                GetControlValue(GetDateTime(), null);

            }
        }

        /// <summary>
        /// Subscribers get the DateTime boxed as sender and must cast it back; the EventArgs
        /// argument is always null.
        /// </summary>
        public event EventHandler GetControlValue;

        void Txt_OnMouseMove(object sender, MouseEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null)
            {
                txt.SelectAll();
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when any time box is empty or no date is picked. Otherwise the
        /// picker text is parsed for its year, month and day, and the boxes are appended as a
        /// "year-month-day H:m:s" string that is parsed again. For example, 7, 5 and 9 end in
        /// "7:5:9". A string that does not parse yields the default DateTime.
        /// </summary>
        private DateTime GetDateTime()
        {
            if (string.IsNullOrEmpty(txtHour.Text) || string.IsNullOrEmpty(txtMin.Text) || string.IsNullOrEmpty(txtSec.Text))
            {
                return DateTime.MinValue;
            }
            DateTime selectDate;
            if (dateTimer1.SelectedDate != null)
            {
                // If the picker text does not parse, selectDate stays DateTime.MinValue and its
                // year, month and day are used.
                DateTime.TryParse(dateTimer1.Text.TrimEnd(), out selectDate);
            }
            else
            {
                return DateTime.MinValue;
            }
            string strTime = string.Format("{0}-{1}-{2} {3}:{4}:{5}", selectDate.Year, selectDate.Month, selectDate.Day,
                txtHour.Text.Trim(), txtMin.Text.TrimEnd(), txtSec.Text.TrimEnd());
            DateTime dt = new DateTime();
            DateTime.TryParse(strTime, out dt);
            return dt;
        }

        #region 确定按钮

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (GetControlValue != null)
            {
                _dateTime = GetDateTime();
                GetControlValue(_dateTime, null);
            }
        }

        #endregion 确定按钮

        #region 恢复按钮

        private void BtnModfied_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is reset when the boxes already show the confirmed value.
            var oldTime = GetDateTime();
            if (DateTime.Compare(_dateTime, oldTime) == 0)
            {
                return;
            }
            dateTimer1.SelectedDate = _dateTime;
            txtHour.Text = _dateTime.Hour.ToString();
            txtMin.Text = _dateTime.Minute.ToString();
            txtSec.Text = _dateTime.Second.ToString();
        }

        #endregion 恢复按钮

        public event EventHandler PreviewEventHandler;

        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            if (PreviewEventHandler != null)
            {
                PreviewEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Clamps the box to the range [min, max] using at most its first two characters. For
        /// example, "75" in the minute box becomes "59" and "123" in the hour box becomes "12".
        /// Text that does not parse reads as 0, so with min 0 it is written back unchanged.
        /// </summary>
        private void CheckStringToNumber(TextBox txtbox, int max, int min)
        {
            int nHour;
            string strHour = txtbox.Text;
            if (txtbox.Text.Length > 2)
            {
                strHour = txtbox.Text.Substring(0, 2);
            }
            int.TryParse(strHour, out nHour);
            if (nHour > max)
            {
                txtbox.Text = max.ToString();
                return;
            }
            if (nHour < min)
            {
                txtbox.Text = min.ToString();
                return;
            }
            txtbox.Text = strHour;
        }

        private void TxtHour_OnKeyUp(object sender, KeyEventArgs e)
        {
            // The range check runs only once two characters are present, so a single digit is
            // accepted while typing.
            if (txtHour.Text.Length < 2)
            {
                return;
            }
            CheckStringToNumber(txtHour, 23, 0);
        }

        private void TxtMin_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (txtMin.Text.Length < 2)
            {
                return;
            }
            CheckStringToNumber(txtMin, 59, 0);
        }

        private void TxtSec_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (txtSec.Text.Length < 2)
            {
                return;
            }
            CheckStringToNumber(txtSec, 59, 0);
        }

        #region 仅限输入数字

        /// <summary>
        /// Lets through keypad digits, the decimal key, the period key, and top-row digits unless
        /// Shift is the only modifier. Any other key is marked handled so it never reaches the box,
        /// and a decimal-key press is refused when the text already has a period.
        /// </summary>
        private void UIElement_OnKeyDown(object sender, KeyEventArgs e)
        {
            var txt = sender as TextBox;
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || e.Key == Key.Decimal || e.Key.ToString() == "OemPeriod")
            {
                if (txt.Text.Contains(".") && e.Key == Key.Decimal)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod)
            {
                if (e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    if (txt.Text.Contains(".") && e.Key == Key.OemPeriod)
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        #endregion 仅限输入数字

        #region 仅限输出浮点数

        /// <summary>
        /// Undoes an insertion that leaves text that cannot be parsed as a double by removing the
        /// added characters at the change offset and putting the caret back there. Deletions add
        /// nothing, so they are not checked.
        /// </summary>
        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            var changes = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(changes, 0);

            var offset = changes[0].Offset;
            if (changes[0].AddedLength > 0)
            {
                double num = 0.0;
                if (txt != null && !double.TryParse(txt.Text, out num))
                {
                    txt.Text = txt.Text.Remove(offset, changes[0].AddedLength);
                    txt.Select(offset, 0);
                }
            }
        }

        #endregion 仅限输出浮点数

    }
}
