/*
 * Turns a StepChange into a negative offset of twice the step size, reduced by the border width,
 * for one-way bindings.
 */
using System;
using System.Windows.Data;

namespace BraviVel.Ui.Controls {
	public class StepToPressedConverter : IValueConverter {

		#region IValueConverter Members
		public object Convert(object obj, Type type, object parameter, System.Globalization.CultureInfo culture) {
			// Null yields a boxed int 0 rather than a double.
			if (obj == null)
				return 0;

			StepChange stepChange = (StepChange)obj;

			// With zero border width the result is -2 * StepSize; otherwise, e.g. StepSize 3 and
			// BorderWidth 1 give (-3 + 1) * 2 = -4.
			if (Math.Abs(stepChange.BorderWidth - 0) < double.Epsilon)
				return (-stepChange.StepSize) * 2;
			else
				return (-stepChange.StepSize + stepChange.BorderWidth) * 2;
		}

		public object ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }

		#endregion
	}
}
