/*
 * Converts a StepChange into a number for one-way bindings: 0 for null, otherwise minus three
 * times StepSize, with a non-zero BorderWidth added to the negated step before multiplying.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace BraviVel.Ui.Controls
{
    public class StepToEnabledConverter : IValueConverter
    {
        public object Convert(object obj, Type type, object parameter, CultureInfo culture)
        {
            if (obj == null) return 0;
            StepChange scale = (StepChange)obj;
            // Example: StepSize 4 with BorderWidth 0 gives -12, while StepSize 4 with BorderWidth
            // 1 gives (-4 + 1) * 3 = -9.
            if (Math.Abs(scale.BorderWidth - 0) < double.Epsilon)
            {
                return -scale.StepSize * 3;
            }
            else { return (-scale.StepSize + scale.BorderWidth ) *3; }
        }
        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
