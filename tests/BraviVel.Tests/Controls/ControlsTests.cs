/*
 * Drives four WinForms user controls by setting their child controls or properties directly, then
 * checks what each reports back. The controls covered are a signed time offset, an IP address
 * split into four parts, a time-of-day picker, and two sliders held to their range. Each control
 * lives in a using block, so it and its children are disposed when the block ends.
 */
using System;
using System.Windows.Forms;
using Soft.Controls.UC;
using Xunit;

namespace BraviVel.Tests.Controls
{
    public class ControlsTests
    {
        [Fact]
        public void VideoTimeDifGivesTheTypedOffsetWithItsDirection()
        {
            // Child boxes are looked up by name in Controls, so renaming them breaks this test. 1
            // h 2 min 5 s gives 3600 + 120 + 5 = 3725 seconds; direction index 0 keeps it positive
            // and index 1 negates it.
            using (VideoTimeDif dif = new VideoTimeDif())
            {
                ((NumericUpDown)dif.Controls["numUDHour"]).Value = 1;
                ((NumericUpDown)dif.Controls["numUDMin"]).Value = 2;
                ((NumericUpDown)dif.Controls["numUDSecond"]).Value = 5;
                ComboBox direction = (ComboBox)dif.Controls["cboTimeDifDir"];
                direction.SelectedIndex = 0;
                Assert.Equal(3725, dif.GetTimeSpan());
                direction.SelectedIndex = 1;
                Assert.Equal(-3725, dif.GetTimeSpan());

                // A negative value set in seconds comes back unchanged, sign included.
                dif.SetTimeSpan(-4000);
                Assert.Equal(-4000, dif.GetTimeSpan());
            }
        }

        [Fact]
        public void IpInputTextboxSplitsAnAddressAndClearsABadOne()
        {
            using (IpInputTextbox ip = new IpInputTextbox())
            {
                ip.IP = "192.168.1.20";
                Assert.Equal(new[] { "192", "168", "1", "20" }, new[] { ip.IpAddr1, ip.IpAddr2, ip.IpAddr3, ip.IpAddr4 });
                // 300 is outside one octet's 0–255 range, so the whole address is refused and all
                // four parts are emptied, not only the last.
                ip.IP = "192.168.1.300";
                Assert.Equal(new[] { "", "", "", "" }, new[] { ip.IpAddr1, ip.IpAddr2, ip.IpAddr3, ip.IpAddr4 });
                // A valid address is set first so the next line shows that an undotted number
                // clears parts left from before, rather than keeping them.
                ip.IP = "10.0.0.1";
                ip.IP = "3232235796";
                Assert.Equal("", ip.IpAddr1);
            }
        }

        [Fact]
        public void DateTimePickerHHmmssGivesBackTheTimeItWasSet()
        {
            using (DateTimePickerHHmmss picker = new DateTimePickerHHmmss())
            {
                int changes = 0;
                // The handler is subscribed before Value is set, so every change raised by that
                // one assignment is counted; the test pins the count at three.
                picker.ValueChangedHandler += (s, e) => changes++;
                picker.Value = new DateTime(2001, 2, 3, 13, 45, 30);
                Assert.Equal(new TimeSpan(13, 45, 30), picker.Value.TimeOfDay);
                Assert.Equal(3, changes);
            }
        }

        [Fact]
        public void SlidersKeepTheirValueInRangeAndReportChanges()
        {
            // The initializer sets Minimum before Value, so 80 lies inside the range when
            // assigned.
            using (ColorSlider slider = new ColorSlider { Minimum = -100, Value = 80 })
            using (MACTrackBar speed = new MACTrackBar { Maximum = 8 })
            {
                int changes = 0;
                slider.ValueChanged += (s, e) => changes++;
                // Lowering Maximum below the current 80 pulls Value down to 50 and raises
                // ValueChanged exactly once.
                slider.Maximum = 50;
                Assert.Equal(50, slider.Value);
                Assert.Equal(1, changes);
                // A value above Maximum throws instead of being clamped.
                Assert.Throws<ArgumentOutOfRangeException>(() => slider.Value = 51);

                decimal reported = -1;
                // This ValueChanged passes the new value as a decimal, so the handler keeps it for
                // the check.
                speed.ValueChanged += (s, v) => reported = v;
                speed.Value = 6;
                Assert.Equal(6m, reported);
                Assert.Throws<ArgumentOutOfRangeException>(() => speed.Value = 9);
            }
        }
    }
}
