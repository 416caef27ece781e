/*
 * A WPF date-and-time picker built on DatePicker, with a parsed template in place of its usual
 * look: a hidden icon, a checkbox that turns the value on and off, a read-only text box that shows
 * the value, and an arrow that opens a Calendar in a popup. The value is kept in the nullable
 * Value dependency property, which reads null while the checkbox is off. The nested
 * ValueParserManipulator splits the active pattern into DateTimeFormatElement fields, renders
 * Value into the text box field by field and keeps one field selected. Arrow keys, the wheel and
 * typed digits change that field and write the result back through Value. Changing Format or
 * CustomFormat builds a new manipulator from the new pattern.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using System.Text;
using DateTimePickerFormat = System.Windows.Forms.DateTimePickerFormat;

namespace Soft.Controls.Wpf
{
    /// <summary> 
    /// Experimental DateTimePicker control 
    /// </summary> 
    [DefaultBindingProperty("Value")]
    public partial class DameerEx : DatePicker
    {
        /// <summary>
        /// Time boxes and buttons found by name in the drop-down calendar's template; each stays
        /// null when that template has no such part, and is looked up again only while it is null.
        /// </summary>
        Button btnClock3, btnClock4;
        TextBox txtHour, txtMiu, txtSec;
        CheckBox chkText;

        internal TextBox txtText;
        Grid gridDropDown;


        // 生成calendar popup 
        Popup popup1;
        Calendar calendar1;

        /// <summary>
        /// Rebuilt when Format or CustomFormat changes; the key, focus and wheel handlers read this
        /// field at call time, so they all switch to the new manipulator.
        /// </summary>
        ValueParserManipulator vpm;

        Image titleImage;
        DockPanel con;

        /// <summary>
        /// Fallback pattern, used when Format matches no listed case or Custom has no CustomFormat.
        /// </summary>
        string formatter;
        string customFormat;
        DateTimePickerFormat format;
        /// <summary>
        /// The day picked in the calendar and whether one has been picked; btnClock3_Click joins
        /// that day with the three time boxes, or uses today while Updated is false.
        /// </summary>
        DateTime updatedTime;
        bool Updated;

        /// <summary>
        /// formatter is set first because iteratorStr can return it, and the manipulator is built
        /// after InitializeComponent because its Update writes into txtText, which comes from the
        /// template.
        /// </summary>
        public DameerEx()
        {
            formatter = "yyyy'年'M'月'd'日' ddd  h':'mm':'ss tt";
            InitializeComponent();
            vpm = new ValueParserManipulator(this, iteratorStr);
        }
        /// <summary>
        /// Applies the parsed template at once so FindName can return its named elements, then
        /// anchors a Calendar popup below the text box and wires the events. The text box is
        /// read-only, with no context menu or drag and drop, so the user edits the value only
        /// through the key, wheel and calendar handlers. A new CheckBox is unchecked, so the text
        /// starts disabled and Value reads null until the box is ticked or a day is picked.
        /// </summary>
        private void InitializeComponent()
        {
            Template = CreateTemplate();
            ApplyTemplate();

            chkText = (CheckBox)Template.FindName("chkText", this);
            txtText = (TextBox)Template.FindName("txtText", this);
            gridDropDown = (Grid)Template.FindName("gridDropDown", this);
            titleImage = (Image)Template.FindName("titleImage", this);
            con = (DockPanel)Template.FindName("con", this);
            // 生成dropdown calendar 
            calendar1 = new Calendar();

            popup1 = new Popup();
            popup1.PlacementTarget = txtText;
            popup1.Placement = PlacementMode.Bottom;
            popup1.Child = calendar1;

            // 事件处理 
            chkText.Checked += new RoutedEventHandler(update_Event);
            chkText.Unchecked += new RoutedEventHandler(update_Event);
            this.MouseWheel += new MouseWheelEventHandler(mouseWheelValue);

            this.Focusable = false;
            txtText.Cursor = Cursors.Arrow;
            txtText.AllowDrop = false;
            txtText.GotFocus += new RoutedEventHandler(txtText_enter);
            txtText.PreviewMouseUp += new MouseButtonEventHandler(txtText_enter_mouse);
            txtText.PreviewKeyDown += new KeyEventHandler(txtText_PreviewKeyDown);
            txtText.ContextMenu = null;
            txtText.IsEnabled = Checked;
            txtText.IsReadOnly = true;
            txtText.IsReadOnlyCaretVisible = false;
            gridDropDown.MouseLeftButtonDown += new MouseButtonEventHandler(gridDropDown_MouseLeftButtonDown);

            calendar1.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(btn_Click);
        }

        [Category("DameerEx")]
        public bool ShowCheckBox
        {
            get { return chkText.Visibility == Visibility.Visible; }
            set
            {
                if (value)
                {
                    chkText.Visibility = Visibility.Visible;
                    return;
                }
                // Hiding the checkbox also ticks it, so Value cannot be left reading null with no
                // way to switch it back on.
                chkText.Visibility = Visibility.Collapsed;
                Checked = true;
            }
        }

        [Category("DameerEx")]
        public Brush ContextBackground
        {
            get { return con.Background; }
            // Sets both the panel and the text box; the getter reports only the panel's brush.
            set { txtText.Background = con.Background = value; }
        }

        [Category("DameerEx")]
        public double Contextheight
        {
            // Reads the laid-out height, so a value just set shows up only after the next layout
            // pass.
            get { return con.ActualHeight; }
            set { con.Height = value; }
        }

        [Category("DameerEx")]
        public Brush ContextForeground
        {
            get { return txtText.Foreground; }
            set { txtText.Foreground = value; }
        }

        [Category("DameerEx")]
        public ImageSource TitleImage
        {
            get { return titleImage.Source; }
            set { titleImage.Source = value; }
        }

        [Category("DameerEx")]
        public Visibility TitleImageVisiable
        {
            get { return titleImage.Visibility; }
            set { titleImage.Visibility = value; }
        }

        [Category("DameerEx")]
        public bool ShowDropDown
        {
            get { return gridDropDown.Visibility == Visibility.Visible; }
            set { gridDropDown.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        [Category("DameerEx")]
        public bool Checked
        {
            get { return chkText.IsChecked ?? false; }
            set { chkText.IsChecked = value; }
        }

        [Category("DameerEx")]
        private string iteratorStr
        {
            get
            {
                // Maps Format to the pattern the manipulator splits into fields; Long, Short and
                // Time use fixed numeric 24-hour patterns.
                switch (Format)
                {
                    case DateTimePickerFormat.Long:
                        return "yyyy-MM-dd HH:mm:ss";
                    case DateTimePickerFormat.Short:
                        return "yyyy-MM-dd";
                    case DateTimePickerFormat.Time:
                        return "HH:mm:ss";
                    case DateTimePickerFormat.Custom:
                        if (string.IsNullOrEmpty(CustomFormat))
                        {
                            return formatter;
                        }
                        return CustomFormat;
                    // The format field starts at the enum's zero value, which none of the cases
                    // names, so a new control uses formatter.
                    default:
                        return formatter;
                }
            }
        }

        [Category("DameerEx")]
        public string CustomFormat
        {
            get { return customFormat; }
            set
            {
                customFormat = value;
                // CustomFormat reaches iteratorStr only when Format is Custom, so setting it under
                // another Format rebuilds the manipulator from the same pattern as before.
                vpm = new ValueParserManipulator(this, iteratorStr);
            }
        }

        [Category("DameerEx")]
        public DateTimePickerFormat Format
        {
            get { return format; }
            set
            {
                format = value;
                // The old manipulator, with its fields and any half-typed digits, is dropped.
                vpm = new ValueParserManipulator(this, iteratorStr);
            }
        }

        private ControlTemplate CreateTemplate()
        {
            // The TextBox is the DockPanel's last child, so it fills the space left between the
            // checkbox and the arrow grid.
            return (ControlTemplate)XamlReader.Parse(
                "<ControlTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" TargetType=\"DatePicker\">" +
                "<DockPanel x:Name=\"con\">" +
                "<Image x:Name=\"titleImage\" DockPanel.Dock=\"Left\" Width=\"16\" Height=\"16\" Margin=\"2,0\" Visibility=\"Collapsed\"/>" +
                "<CheckBox x:Name=\"chkText\" DockPanel.Dock=\"Left\" VerticalAlignment=\"Center\"/>" +
                "<Grid x:Name=\"gridDropDown\" DockPanel.Dock=\"Right\" Width=\"18\" Background=\"Transparent\" Cursor=\"Hand\">" +
                "<Path Data=\"M 0 0 L 4 4 L 8 0 Z\" Fill=\"Black\" HorizontalAlignment=\"Center\" VerticalAlignment=\"Center\"/>" +
                "</Grid>" +
                "<TextBox x:Name=\"txtText\" BorderThickness=\"0\" VerticalContentAlignment=\"Center\"/>" +
                "</DockPanel>" +
                "</ControlTemplate>");
        }

        /// <summary>
        /// Opens or closes the drop-down. Each time it reapplies AlternativeCalendarStyle and
        /// applies the template so named parts can be found, hooks up whatever time boxes and
        /// buttons that template supplies, and preloads the boxes with Value's time.
        /// </summary>
        private void gridDropDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Calendar calendar = popup1.Child as Calendar;
            if (calendar != null)
            {
                calendar.Style = this.AlternativeCalendarStyle;
                calendar.ApplyTemplate();
                if (txtHour == null)
                {
                    txtHour = calendar.Template.FindName("PART_HourTextBox", calendar) as TextBox;
                }
                if (txtMiu == null)
                {
                    txtMiu = calendar.Template.FindName("PART_MinuteTextBox", calendar) as TextBox;
                }
                if (txtSec == null)
                {
                    txtSec = calendar.Template.FindName("PART_SecondTextBox", calendar) as TextBox;
                }
                if (btnClock3 == null)
                {
                    btnClock3 = calendar.Template.FindName("PART_NullButton", calendar) as Button;
                }
                if (btnClock4 == null)
                {
                    btnClock4 = calendar.Template.FindName("PART_TodayButton", calendar) as Button;
                }
                if (txtHour != null)
                {
                    // Removing before adding keeps one subscription across repeated openings; a
                    // new delegate to the same method on the same instance compares equal, so the
                    // removal matches the earlier one.
                    txtHour.PreviewKeyUp -= new KeyEventHandler(txtSec_KeyUp);
                    txtHour.PreviewKeyUp += new KeyEventHandler(txtSec_KeyUp);
                    txtHour.GotFocus -= new RoutedEventHandler(txt_GotFocus);
                    txtHour.GotFocus += new RoutedEventHandler(txt_GotFocus);
                    txtHour.LostFocus -= new RoutedEventHandler(txtSec_LostFocus);
                    txtHour.LostFocus += new RoutedEventHandler(txtSec_LostFocus);
                    // Left as is while Value is null, for example while the checkbox is off, so
                    // the box keeps its previous text.
                    if (Value != null)
                    {
                        txtHour.Text = Value.Value.Hour.ToString("00");
                    }
                }
                if (txtMiu != null)
                {
                    txtMiu.PreviewKeyUp -= new KeyEventHandler(txtSec_KeyUp);
                    txtMiu.PreviewKeyUp += new KeyEventHandler(txtSec_KeyUp);
                    txtMiu.GotFocus -= new RoutedEventHandler(txt_GotFocus);
                    txtMiu.GotFocus += new RoutedEventHandler(txt_GotFocus);
                    txtMiu.LostFocus -= new RoutedEventHandler(txtSec_LostFocus);
                    txtMiu.LostFocus += new RoutedEventHandler(txtSec_LostFocus);
                    if (Value != null)
                    {
                        txtMiu.Text = Value.Value.Minute.ToString("00");
                    }
                }
                if (txtSec != null)
                {
                    txtSec.PreviewKeyUp -= new KeyEventHandler(txtSec_KeyUp);
                    txtSec.PreviewKeyUp += new KeyEventHandler(txtSec_KeyUp);
                    txtSec.GotFocus -= new RoutedEventHandler(txt_GotFocus);
                    txtSec.GotFocus += new RoutedEventHandler(txt_GotFocus);
                    txtSec.LostFocus -= new RoutedEventHandler(txtSec_LostFocus);
                    txtSec.LostFocus += new RoutedEventHandler(txtSec_LostFocus);
                    if (Value != null)
                    {
                        txtSec.Text = Value.Value.Second.ToString("00");
                    }
                }
                if (btnClock3 != null)
                {
                    btnClock3.Click -= new RoutedEventHandler(btnClock3_Click);
                    btnClock3.Click += new RoutedEventHandler(btnClock3_Click);
                }
                if (btnClock4 != null)
                {
                    btnClock4.Click -= new RoutedEventHandler(btnClock4_Click);
                    btnClock4.Click += new RoutedEventHandler(btnClock4_Click);
                }
            }
            popup1.IsOpen = !popup1.IsOpen;

            // Registers CalendarControl_mouse with MouseHook on every click, whether the popup was
            // just opened or closed.
            MouseHook.SetMouseHook();
            MouseHook.SetMouseEvent(new MouseHook.MouseHookEventHandle(CalendarControl_mouse));
        }

        [Category("DameerEx")]
        public Style AlternativeCalendarStyle
        {
            get { return (Style)GetValue(AlternativeCalendarStyleProperty); }
            set { SetValue(AlternativeCalendarStyleProperty, value); }
        }
        /// <summary>
        /// Style for the drop-down calendar; its template decides whether the PART_ time boxes and
        /// buttons exist.
        /// </summary>
        public static readonly DependencyProperty AlternativeCalendarStyleProperty = DependencyProperty.Register("AlternativeCalendarStyle", typeof(Style), typeof(DameerEx), new FrameworkPropertyMetadata((Style)null));

        /// <summary>
        /// Commits the drop-down: blank boxes become 00, then Value takes the picked day (or today)
        /// with the typed time, and the popup closes. With boxes 7, empty and 30 the time becomes
        /// 07:00:30. It expects all three time boxes to have been found.
        /// </summary>
        private void btnClock3_Click(object sender, RoutedEventArgs e)
        {
            SetDefalutNow();
            if (Updated)
            {
                Value = new DateTime(updatedTime.Year, updatedTime.Month, updatedTime.Day, Convert.ToInt32(txtHour.Text), Convert.ToInt32(txtMiu.Text), Convert.ToInt32(txtSec.Text));
            }
            else
            {
                Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(txtHour.Text), Convert.ToInt32(txtMiu.Text), Convert.ToInt32(txtSec.Text));
            }
            popup1.IsOpen = false;
        }
        /// <summary>
        /// Resets the boxes to 00 without touching Value; the time takes effect only through
        /// btnClock3_Click.
        /// </summary>
        private void btnClock4_Click(object sender, RoutedEventArgs e)
        {
            txtHour.Text = "00";
            txtMiu.Text = "00";
            txtSec.Text = "00";

        }

        /// <summary>
        /// Fills only blank boxes, so Convert.ToInt32 in btnClock3_Click is never given an empty
        /// string.
        /// </summary>
        private void SetDefalutNow()
        {
            if (string.IsNullOrEmpty(txtHour.Text))
            {
                txtHour.Text = "00";
            }
            if (string.IsNullOrEmpty(txtMiu.Text))
            {
                txtMiu.Text = "00";
            }
            if (string.IsNullOrEmpty(txtSec.Text))
            {
                txtSec.Text = "00";
            }
        }

        /// <summary>
        /// After each key release, empties the box that raised the event if its text is not an
        /// integer or is out of range (hour over 23, minute or second over 59); an empty box is
        /// left alone. Typing 2 then 5 into the hour box gives 25, which is cleared.
        /// </summary>
        private void txtSec_KeyUp(object sender, KeyEventArgs e)
        {
            Control control = sender as Control;
            int number;
            if (!string.IsNullOrEmpty(txtHour.Text) && control.Name == "PART_HourTextBox" && (!int.TryParse(txtHour.Text, out number) || number > 23))
            {
                txtHour.Text = "";
            }
            if (!string.IsNullOrEmpty(txtMiu.Text) && control.Name == "PART_MinuteTextBox" && (!int.TryParse(txtMiu.Text, out number) || number > 59))
            {
                txtMiu.Text = "";
            }
            if (!string.IsNullOrEmpty(txtSec.Text) && control.Name == "PART_SecondTextBox" && (!int.TryParse(txtSec.Text, out number) || number > 59))
            {
                txtSec.Text = "";
            }
        }

        /// <summary>
        /// Selects the whole text and removes the click interceptor that txtSec_LostFocus armed.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            Control control = sender as Control;
            if (control.Name == "PART_HourTextBox")
            {
                txtHour.SelectAll();
                txtHour.PreviewMouseDown -= new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
            if (control.Name == "PART_MinuteTextBox")
            {
                txtMiu.SelectAll();
                txtMiu.PreviewMouseDown -= new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
            if (control.Name == "PART_SecondTextBox")
            {
                txtSec.SelectAll();
                txtSec.PreviewMouseDown -= new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
        }

        /// <summary>
        /// Losing focus arms a mouse-down handler that focuses the box and swallows the click;
        /// txt_GotFocus then selects all and disarms it, so the first click into an unfocused box
        /// selects its whole text and later clicks place the caret normally.
        /// </summary>
        private void txtSec_LostFocus(object sender, RoutedEventArgs e)
        {
            Control control = sender as Control;
            if (control.Name == "PART_HourTextBox")
            {
                txtHour.PreviewMouseDown += new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
            if (control.Name == "PART_MinuteTextBox")
            {
                txtMiu.PreviewMouseDown += new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
            if (control.Name == "PART_SecondTextBox")
            {
                txtSec.PreviewMouseDown += new MouseButtonEventHandler(txt_PreviewMouseDown);
            }
        }

        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Control control = sender as Control;
            if (control.Name == "PART_HourTextBox")
            {
                txtHour.Focus();
            }
            if (control.Name == "PART_MinuteTextBox")
            {
                txtMiu.Focus();
            }
            if (control.Name == "PART_SecondTextBox")
            {
                txtSec.Focus();
            }
            // A handled click cannot move the caret and undo SelectAll.
            e.Handled = true;
        }

        /// <summary>
        /// MouseHook callback: while the calendar is visible, a point inside its bounds leaves the
        /// popup open and any other point closes it and removes the hook. While the calendar is
        /// hidden, nothing happens.
        /// </summary>
        void CalendarControl_mouse(MouseHook.MouseHookStruct mouseHookStruct)
        {
            try
            {
                if (this.calendar1.IsVisible)
                {
                    // In the calendar's own coordinates its area runs from 0,0 to ActualWidth,
                    // ActualHeight.
                    Point p = this.calendar1.PointFromScreen(new Point(mouseHookStruct.pt.x, mouseHookStruct.pt.y));
                    if (p.X >= 0 && p.X <= this.calendar1.ActualWidth && p.Y >= 0 && p.Y <= this.calendar1.ActualHeight)
                    {
                        return;
                    }
                    popup1.IsOpen = false;
                    MouseHook.UnhookMouseHook();
                }
            }
            catch (Exception)
            {
                // Any exception, such as from the point conversion, also closes the popup and
                // removes the hook.
                popup1.IsOpen = false;
                MouseHook.UnhookMouseHook();
            }
        }

        void update_Event(object sender, RoutedEventArgs e)
        {
            txtText.IsEnabled = Checked;
        }

        /// <summary>
        /// Snaps the selection to the field under the caret when the text box gains focus; the
        /// mouse-up handler below does the same after a click.
        /// </summary>
        private void txtText_enter(object sender, RoutedEventArgs e)
        {
            vpm.FixCursor();
        }

        private void txtText_enter_mouse(object sender, MouseButtonEventArgs e)
        {
            vpm.FixCursor();
        }

        /// <summary>
        /// Left and Right move between fields, Up and Down step the selected field by one, and
        /// top-row or keypad digits are typed into it. Every key except Tab is marked handled, so
        /// the read-only text box never acts on it and Tab still moves focus.
        /// </summary>
        private void txtText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left)
            {
                vpm.Left();
            }
            else if (e.Key == Key.Right)
            {
                vpm.Right();
            }
            else if (e.Key == Key.Up)
            {
                vpm.StepDateTime(1, true);
            }
            else if (e.Key == Key.Down)
            {
                vpm.StepDateTime(-1, true);
            }
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                // Key.D0 to Key.D9 are consecutive, so the difference is the digit; the keypad
                // range works the same way.
                vpm.UpDown(e.Key - Key.D0);
            }
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                vpm.UpDown(e.Key - Key.NumPad0);
            }
            if (e.Key != Key.Tab)
            {
                e.Handled = true;
            }
        }

        private void btn_Click(object sender, SelectionChangedEventArgs e)
        {
            // A change that only removes a date (the selected day clicked off) picks no day.
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            Checked = true;
            Updated = true;
            // Picking a day turns the value on and records the day for the drop-down's OK action.
            updatedTime = (DateTime)e.AddedItems[0];
            // Re-renders with the stored Value, which is now visible because Checked is on; Value
            // itself changes only when the drop-down is committed.
            vpm.Update();
        }

        public override string ToString()
        {
            // Gives DateTime.MinValue while the checkbox is off.
            return Val.ToString();
        }

        private void mouseWheelValue(object sender, MouseWheelEventArgs e)
        {
            // While the checkbox is off the value reads as null, so a step would start from
            // DateTime.MinValue and overwrite the kept value; the wheel, like the text, waits.
            if (!Checked)
            {
                return;
            }
            // Only the sign of Delta counts, so each wheel event moves the field by exactly one
            // unit.
            vpm.StepDateTime(e.Delta < 0 ? -1 : 1,true);
        }

        #region dependency property 

        /// <summary>
        /// Bubbles, so an ancestor can handle TimeUpdated for several pickers.
        /// </summary>
        public static readonly RoutedEvent TimeUpdatedEvent = EventManager.RegisterRoutedEvent("TimeUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(DameerEx));

        /// <summary> 
        /// 日期或时间被更新后发生 
        /// </summary> 
        [Category("DameerEx")]
        [Description("日期或时间被更新后发生")]
        public event RoutedPropertyChangedEventHandler<DateTime> TimeUpdated
        {
            add { AddHandler(TimeUpdatedEvent, value); }
            remove { RemoveHandler(TimeUpdatedEvent, value); }
        }
        public static readonly DependencyProperty ValueProperty;
        static DameerEx()
        {

            // The default is DateTime.Now read once, when the type is initialized. The property
            // binds two-way by default and updates its source on every change.
            ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DameerEx), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 
                new PropertyChangedCallback(ValueChanged), new CoerceValueCallback(ValueCoerce), true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged)
                 );
        }
        /// <summary>
        /// Re-renders whenever the stored value changes, including through bindings, which bypass
        /// the Value setter.
        /// </summary>
        private static void ValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as DameerEx).vpm.Update();
        }
        protected virtual void OnTimeUpdated(DateTime oldValue, DateTime newValue)
        {
            RoutedPropertyChangedEventArgs<DateTime> args = new RoutedPropertyChangedEventArgs<DateTime>(oldValue, newValue);
            args.RoutedEvent = TimeUpdatedEvent;
            this.RaiseEvent(args);
        }

        private static object ValueCoerce(DependencyObject d, object value)
        {
            return value;
        }

        internal DateTime Val
        {
            // Value with null read as DateTime.MinValue, so rendering and stepping always have a
            // date.
            get { return Value ?? DateTime.MinValue; }
        }

        [Category("DameerEx")]
        public DateTime? Value
        {
            get
            {
                // Turning the checkbox off hides the stored value without clearing it; ticking it
                // again brings it back.
                if (!Checked)
                {
                    return null;
                }
                return (DateTime?)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
                // Fires on every assignment through this setter, even with an unchanged value,
                // passing DateTime's default as the old value and DateTime.MinValue for null.
                // Bindings set ValueProperty directly and do not raise it.
                OnTimeUpdated(default(DateTime), value ?? DateTime.MinValue);
            }
        }
        #endregion 

        internal partial class ValueParserManipulator
        {
            /// <summary>
            /// The manipulator reads Val from this picker and writes txtText.
            /// </summary>
            internal DameerEx dtpex;
            /// <summary>
            /// Fields of the pattern, in the order of their positions in the text.
            /// </summary>
            List<DateTimeFormatElement> DateTimePartsList;
            /// <summary> 
            /// 时间格式 
            /// </summary> 
            string dt_format_escape;
            /// <summary>
            /// The selected field; ittor holds its index in DateTimePartsList.
            /// </summary>
            DateTimeFormatElement dateTimePart;
            // 跳转时间格式元素  
            int ittor;
            /// <summary>
            /// Tokens searched for in the pattern; their order matters because each token found is
            /// zeroed out before the next search.
            /// </summary>
            string[] iteratorStr;

            /// <summary>
            /// Raised when the selection moves to another field or a field is stepped; every field
            /// clears its typed digits on it.
            /// </summary>
            public event EventHandler UpdateFormatted;

            /// <summary>
            /// Expects DateTimePartsList to exist and dt_format_escape to hold the pattern. It
            /// collects every occurrence of each token, sorts by position, selects the first field
            /// and renders; if no token occurs, indexing the empty list throws.
            /// </summary>
            void initPartsList()
            {
                foreach (string strIterator in iteratorStr)
                {
                    DateTimePartsList.AddRange(getPartList(strIterator));
                }

                // Update's offset walk and Left/Right navigation both rely on this text order.
                DateTimePartsList = DateTimePartsList.OrderBy(p => p.getPos()).ToList();
                dateTimePart = DateTimePartsList[0];
                Update();
            }
            /// <summary> 
            /// 用现在日期替换文本 
            /// </summary> 
            internal void Update()
            {
                // dt_format_escape holds the last rendered text, and each field's position and
                // length describe its span there. Walking in position order, each field replaces
                // its span with Val formatted by its token and passes on how much the text grew or
                // shrank, so later fields shift by that amount.
                int offset = 0;
                StringBuilder Text = new StringBuilder(dt_format_escape);
                foreach (DateTimeFormatElement Element in DateTimePartsList)
                {
                    Element.update(ref offset, Text);
                }
                dtpex.txtText.Text = dt_format_escape = Text.ToString();
                // Re-selecting the same field raises no UpdateFormatted, so digits typed so far
                // survive the re-render.
                ChangeSelectText(dateTimePart);
            }

            /// <summary>
            /// Makes one field per occurrence of the token, then overwrites those occurrences with
            /// zeros of equal length so a later token cannot match letters already claimed; with
            /// yyyy-MM-dd, finding yyyy leaves 0000-MM-dd.
            /// </summary>
            List<DateTimeFormatElement> getPartList(string a)
            {
                List<DateTimeFormatElement> list1 = new List<DateTimeFormatElement>();
                int i = -1;
                while ((i = dt_format_escape.IndexOf(a, i + 1)) > -1)
                {
                    list1.Add(new DateTimeFormatElement(this, a, i));
                }
                dt_format_escape = dt_format_escape.Replace(a, (0).ToString().PadRight(a.Length, '0'));

                return list1;
            }
            /// <summary>
            /// Adds the digit to the selected field and sets the field to the whole number typed so
            /// far.
            /// </summary>
            internal void UpDown(int number)
            {
                dateTimePart.setManualValue(number);
                StepDateTime(dateTimePart.getValue(), false);
            }
            /// <summary>
            /// step is added to the field when mouseWheel is true (arrows and wheel) and replaces
            /// it otherwise (typed digits). Only the stepping path raises UpdateFormatted, which
            /// clears the typed digits so the next digit starts a fresh entry.
            /// </summary>
            internal void StepDateTime(int step, bool mouseWheel)
            {
                dtpex.Value = dateTimePart.ChangeDate(dtpex.Val, step, mouseWheel);
                if (mouseWheel)
                    OnUpdateFormatted();
                Update();
            }
            /// <summary>
            /// Stops at the last field rather than wrapping; Left likewise stops at the first.
            /// </summary>
            internal void Right()
            {
                if (ittor + 1 < DateTimePartsList.Count)
                {
                    MovetoPart(ittor + 1);
                }
            }
            internal void Left()
            {
                if (ittor > 0)
                {
                    MovetoPart(ittor - 1);
                }
            }
            void comboBoxGotFocus(object sender, RoutedEventArgs e)
            {
                OnUpdateFormatted();
            }
            protected virtual void OnUpdateFormatted()
            {
                EventHandler updateFormatted = this.UpdateFormatted;
                if (updateFormatted != null)
                {
                    updateFormatted(this, EventArgs.Empty);
                }
            }
            /// <summary>
            /// A field counts as covering its end position too, so a caret just after a field
            /// selects it. A caret in literal text selects the nearest field starting before it,
            /// and one before every field selects the first. With yyyy-MM-dd, caret 4 selects the
            /// year and caret 5 the month.
            /// </summary>
            internal void FixCursor()
            {
                foreach (DateTimeFormatElement item in DateTimePartsList)
                {
                    if (item.getPos() <= dtpex.txtText.SelectionStart && item.getPos() + item.getLength() >= dtpex.txtText.SelectionStart)
                    {
                        ChangeSelectText(item);
                        return;
                    }
                }
                DateTimeFormatElement nextMonth = DateTimePartsList.Where(p => p.getPos() < dtpex.txtText.SelectionStart).LastOrDefault();

                if (nextMonth == null)
                {
                    MovetoPart(0);
                    return;
                }
                else
                {
                    ChangeSelectText(nextMonth);
                }
            }
            private void MovetoPart(int p)
            {
                if (DateTimePartsList.Count > p)
                {
                    ChangeSelectText(DateTimePartsList[p]);
                }
            }
            /// <summary>
            /// Moving to a different field first raises UpdateFormatted, clearing typed digits in
            /// every field; then the new field's span is highlighted.
            /// </summary>
            private void ChangeSelectText(DateTimeFormatElement item)
            {
                if (dateTimePart != item)
                {
                    OnUpdateFormatted();
                }
                ittor = DateTimePartsList.IndexOf(item);
                dateTimePart = item;
                dtpex.txtText.Select(item.getPos(), item.getLength());
            }
        }

        internal class DateTimeFormatElement
        {
            private ValueParserManipulator FormatClass;
            private string _Part;
            private int _PosBegin;
            private int _Length;
            /// <summary>
            /// Count of typed digits after which the next digit starts a new entry.
            /// </summary>
            private int _MaxLength;
            /// <summary>
            /// Digits typed so far; null after UpdateFormatted.
            /// </summary>
            private string _Value;
            public string getPart()
            {
                return _Part;
            }
            public void setPart(string value)
            {
                _Part = value;
            }
            public int getPos()
            {
                return _PosBegin;
            }
            public void setPos(int value)
            {
                _PosBegin = value;
            }
            public int getLength()
            {
                return _Length;
            }
            public void setLength(int value)
            {
                _Length = value;
            }

            public int getValue()
            {
                return int.Parse(this._Value.PadLeft(getLength(), '0'));
            }
            /// <summary>
            /// Appends the digit until MaxLength digits are held, then starts over. On dd, typing 3
            /// then 1 gives 3 and then 31, and a further 5 starts again at 5; typing 0 then 7 gives
            /// 0, which ChangeDate turns into the month's last day, then 7.
            /// </summary>
            public void setManualValue(int value)
            {
                if (this._Value != null && this._Value.Length >= _MaxLength)
                {
                    this._Value = value.ToString();
                }
                else
                {
                    this._Value = string.Format("{0}{1}", this._Value, value);
                }
            }

            public DateTimeFormatElement(ValueParserManipulator class1, string strIterator, int Escapecount)
            {
                FormatClass = class1;
                // The span starts at the token's own length and takes the rendered width on the
                // first Update.
                FormatClass.UpdateFormatted += new EventHandler(resetManTextChanged);
                setPart(strIterator);
                setPos(Escapecount);
                setLength(getPart().Length);
                _MaxLength = DateTimePartMaxLength(getPart());
            }

            /// <summary>
            /// Single-letter tokens can render one or two digits, so they take two; yyy takes four,
            /// and any other token takes as many digits as it has letters, such as four for yyyy.
            /// </summary>
            int DateTimePartMaxLength(string a)
            {
                switch (a)
                {
                    case "y":
                    case "M":
                    case "d":
                    case "h":
                    case "m":
                    case "s":
                    case "H":
                        return 2;
                    case "yyy":
                        return 4;
                }
                return a.Length;
            }
            private void resetManTextChanged(object sender, EventArgs e)
            {
                _Value = null;
            }
            /// <summary>
            /// Number is added to the field when mouseWheel is true and replaces it otherwise. The
            /// token's letter picks the field, so ddd and dddd step the day; a t field flips the
            /// hour by twelve whatever Number is.
            /// </summary>
            public DateTime ChangeDate(DateTime now, int Number, bool mouseWheel)
            {
                // Typed digits are ignored on the name tokens t, ddd, dddd, MMM and MMMM.
                if (!mouseWheel&&!isValidPart())
                {
                    return now;
                }
                int year = now.Year;
                int month = now.Month;
                int day = now.Day;
                int hour = now.Hour;
                int miu = now.Minute;
                int second = now.Second;
                if (getPart().Contains("y"))
                {
                    year = mouseWheel ? now.Year + Number : Number;
                }
                else if (getPart().Contains("M"))
                {
                    month = mouseWheel ? now.Month + Number : Number;                   
                }
                else if (getPart().Contains("d"))
                {
                    day = mouseWheel ? now.Day + Number : Number;
                }
                else if (getPart().Contains("H") || getPart().Contains("h"))
                {
                    hour = mouseWheel ? now.Hour + Number : Number;
                }
                else if (getPart().Contains("m"))
                {
                    miu = mouseWheel ? now.Minute + Number : Number;
                }
                else if (getPart().Contains("s"))
                {
                    second = mouseWheel ? now.Second + Number : Number;
                }
                else if (getPart().Contains("t"))
                {
                    hour = hour < 12 ? hour + 12 : hour - 12;
                }
                // A component out of range wraps to the other end without carrying: month 12
                // stepped up becomes 1 in the same year, and hour 0 stepped down becomes 23 on the
                // same day. Typed values wrap the same way, so a typed hour of 30 becomes 0.
                if(year>9999)
                    year = 1;
                if (year < 1)
                {
                    year = 9999;
                }
                if (month > 12)
                {
                    month = 1;
                }
                if (month < 1)
                {
                    month = 12;
                }
                // The day is checked against the new year and month, so day 31 after stepping into
                // a 30-day month becomes 1.
                if (day > DateTime.DaysInMonth(year, month))
                {
                    day = 1;
                }
                if (day < 1)
                {
                    day = DateTime.DaysInMonth(year, month);
                }
                if (hour > 23)
                {
                    hour = 0;
                }
                if (hour < 0)
                {
                    hour = 23;
                }
                if (miu > 59)
                {
                    miu = 0;
                }
                if (miu < 0)
                {
                    miu = 59;
                }
                if (second > 59)
                {
                    second = 0;
                }
                if (second < 0)
                {
                    second = 59;
                }
                return new DateTime(year, month, day, hour, miu, second);
            }
            private bool isValidPart()
            {
                string rep = getPart();
                return !(rep == "t" ||
                        rep == "dddd" ||
                        rep == "ddd" ||
                        rep == "MMMM" ||
                        rep == "MMM");
            }
            public override string ToString()
            {
                return string.Format("{0}[{1}]", getPart(), getPos());
            }

            /// <summary>
            /// A token followed by a comma is read as a custom format, so a lone d gives the day
            /// number rather than the standard short date; the comma is then trimmed. For M, a
            /// month going from 9 to 10 widens the span from 1 to 2 and moves every later field
            /// right by one.
            /// </summary>
            public void update(ref int offset, StringBuilder Text)
            {
                setPos(getPos() + offset);
                string rep = FormatClass.dtpex.Val.ToString(getPart() + ",").TrimEnd(',');
                Text.Remove(getPos(), getLength());
                Text.Insert(getPos(), rep);
                offset += rep.Length - getLength();
                setLength(rep.Length);
            }
        }
    }
}
