/*
 * Builds one window that shows each Soft.Controls.UC control beside a label, placed in two columns
 * of nine rows by a shared row counter. Image buttons get coloured sprite strips from Strip, since
 * the demo has no image files. An optional first argument closes the window after that many
 * seconds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Soft.Controls.UC;

namespace ControlsDemo
{
    /// <summary>
    /// One window with each Soft.Controls.UC control, labelled, in two columns. The image buttons get sprite strips drawn here
    /// (the library's own images are not in the repo). The window closes by itself after the number of seconds given as the
    /// first argument, if any.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "Soft.Controls.UC", ClientSize = new Size(920, 470), BackColor = Color.WhiteSmoke };
            int row = 0;
            // Each call places the next control using the shared row counter, so the order of the
            // add calls below sets the layout.
            Action<string, Control> add = (name, control) =>
            {
                // Rows 0 to 8 go in the left column and rows 9 and up go in the right, each column
                // restarting at the top; for example, row 10 gets x = 380 and y = 10 + 1 * 50 =
                // 60.
                int x = row < 9 ? 10 : 380, y = 10 + (row % 9) * 50;
                form.Controls.Add(new Label { Text = name, Location = new Point(x, y + 4), AutoSize = true });
                // The control sits 130 pixels right of its label in the left column and 160 in the
                // right, which leaves room for the longer names there.
                control.Location = new Point(x + (row < 9 ? 130 : 160), y);
                form.Controls.Add(control);
                row++;
            };

            // SkinButton gets single-frame strips, one for Normal and one for Hover, while the
            // other image buttons below take four-frame strips.
            add("SkinButton", new SkinButton { Normal = Strip(1, 72, 26, Color.SteelBlue), Hover = Strip(1, 72, 26, Color.DodgerBlue), Caption = "Skin", TextColor = Color.White, Size = new Size(72, 26) });
            add("ModernButton", new ModernButton { NormalImage = Strip(4, 72, 26, Color.SeaGreen), Text = "Modern", ForeColor = Color.White, Size = new Size(72, 26) });
            add("CheckedButton", new CheckedButton { NormalImage = Strip(4, 72, 26, Color.Peru), Text = "Checked", Size = new Size(72, 26), Checked = true });
            add("RadioButton", new Soft.Controls.UC.RadioButton { NormalImage = Strip(4, 72, 26, Color.SlateGray), Text = "Radio", Size = new Size(72, 26) });
            add("ModernColorButton", new ModernColorButton { Text = "Color", NormalColor = Color.Orange, HoverColor = Color.DarkOrange, Size = new Size(90, 28), RoundSize = 8 });
            add("CheckBoxEx", new CheckBoxEx { Text = "CheckBoxEx", Checked = true, CheckColor = Color.Green, AutoSize = true });
            add("TransparentLine", new TransparentLine { Size = new Size(200, 3), Alpha = 200, LineColor = Color.Red });
            add("IpInputTextbox", new IpInputTextbox { IP = "192.168.1.20" });
            add("ProgressBarEx", new ProgressBarEx { Size = new Size(200, 22), Value = 60 });

            VideoTimeDif timeDif = new VideoTimeDif();
            add("VideoTimeDif", timeDif);
            timeDif.SetTimeSpan(-3725);
            VideoTimeDifWithDay timeDifDay = new VideoTimeDifWithDay();
            add("VideoTimeDifWithDay", timeDifDay);
            timeDifDay.SetTimeSpan(93784);
            add("DateTimePickerHHmmss", new DateTimePickerHHmmss { Value = new DateTime(2020, 1, 1, 13, 45, 30) });
            add("DateTimePickerEx", new DateTimePickerEx { Value = new DateTime(2020, 1, 1, 22, 30, 0) });
            add("DateTimePickerExx", new DateTimePickerExx { Value = new DateTime(2020, 1, 1, 8, 5, 9) });
            DateTimeHHmmLbl hhmm = new DateTimeHHmmLbl();
            hhmm.SetTime(21, 7);
            add("DateTimeHHmmLbl", hhmm);
            GraphicsPath round = new GraphicsPath();
            round.AddEllipse(0, 0, 14, 14);
            // The 14 by 14 ellipse path replaces the thumb's default shape.
            add("ColorSlider", new ColorSlider { Size = new Size(220, 21), Minimum = -100, Value = 40, ThumbCustomShape = round, DrawFocusRectangle = false });
            // Shows a marked interval from 200 to 700 within the slider's 0 to 1000 range.
            add("ColorSlider (A-B)", new ColorSlider { Size = new Size(220, 30), Maximum = 1000, Value = 300, IsShowInterval = true, LeftIntervalValue = 200, RightInterval = 700, ThumbSize = 10 });
            add("MACTrackBar", new MACTrackBar { Size = new Size(145, 30), Maximum = 8, Value = 4, TrackerSize = new Size(19, 11) });

            // Without an argument the window stays open until the user closes it.
            if (args.Length > 0)
            {
                // The argument counts seconds and the timer counts milliseconds, so "5" gives
                // 5000. int.Parse throws on an argument that is not a whole number.
                Timer timer = new Timer { Interval = int.Parse(args[0]) * 1000 };
                // Closing the form ends Application.Run, which ends the program.
                timer.Tick += (s, e) => form.Close();
                timer.Start();
            }
            Application.Run(form);
        }

        /// <summary>
        /// A sprite strip of frames (normal, hover, pressed, disabled) in one colour, lighter to darker.
        /// </summary>
        private static Bitmap Strip(int frames, int width, int height, Color color)
        {
            // The frames sit side by side, so the strip is frames times width wide; four frames of
            // 72 pixels make 288.
            Bitmap bitmap = new Bitmap(width * frames, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < frames; i++)
                {
                    // The fourth frame is always silver. The earlier frames darken in steps of
                    // 0.15 as i grows.
                    using (SolidBrush brush = new SolidBrush(i == 3 ? Color.Silver : ControlPaint.Dark(color, i * 0.15f)))
                        g.FillRectangle(brush, i * width, 0, width - 1, height - 1);
                }
            }
            return bitmap;
        }
    }
}
