/*
 * WPF value converter that maps a StepChange to a negative offset of three times the step size,
 * moved by the border width when that is nonzero. A null input gives the integer 0, and converting
 * back always throws.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace BraviVel.Ui.Controls
{
    public class StepToEnabledConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object obj, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if (obj == null)
            {
                return 0;
            }
            StepChange stepChange = (StepChange)obj;
            // With StepSize 10 and BorderWidth 2 the result is (-10 + 2) * 3 = -24; with
            // BorderWidth 0 it is -10 * 3 = -30.
            if (Math.Abs(stepChange.BorderWidth - 0.0) < double.Epsilon)
                return -(stepChange.StepSize) * 3.0;
            return (-(stepChange.StepSize) + stepChange.BorderWidth) * 3.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            throw (new NotSupportedException());
        }
    }
}
