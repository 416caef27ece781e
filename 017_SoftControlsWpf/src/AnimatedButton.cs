/*
 * Turns a StepChange into a signed offset for WPF bindings, with one converter per button state.
 * Each converter uses BorderWidth minus StepSize when BorderWidth is nonzero, or just the negated
 * StepSize when it is zero. It then scales that base by a factor for its state: three for enabled,
 * one for move and two for pressed. A null input yields zero, and converting back is not
 * supported.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace Soft.Controls.Wpf
{
	public class StepToEnabledConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object obj, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			// Example: StepSize 4 and BorderWidth 1 give (1 - 4) * 3 = -9, while BorderWidth 0
			// gives -4 * 3 = -12.
			return obj == null ? 0 : (!(Math.Abs(((StepChange)obj).BorderWidth) < double.Epsilon) ? (-((StepChange)obj).StepSize + ((StepChange)obj).BorderWidth) * 3 : -((StepChange)obj).StepSize * 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object o, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			// Bindings that use this converter must be one-way, because writing a value back
			// throws.
			throw new NotSupportedException();
		}

		#endregion
	}

	public class StepToMoveConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object obj, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			// This is the unscaled base offset, so StepSize 4 and BorderWidth 1 give -3.
			return obj == null ? 0 : (!(Math.Abs(((StepChange)obj).BorderWidth) < double.Epsilon) ? -((StepChange)obj).StepSize + ((StepChange)obj).BorderWidth : -((StepChange)obj).StepSize);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object o, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}

	public class StepToPressedConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object obj, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			// Doubles the base offset, so StepSize 4 and BorderWidth 1 give -6, between the move
			// value of -3 and the enabled value of -9.
			return obj == null ? 0 : (!(Math.Abs(((StepChange)obj).BorderWidth) < double.Epsilon) ? (-((StepChange)obj).StepSize + ((StepChange)obj).BorderWidth) * 2 : -((StepChange)obj).StepSize * 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object o, System.Type type, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
