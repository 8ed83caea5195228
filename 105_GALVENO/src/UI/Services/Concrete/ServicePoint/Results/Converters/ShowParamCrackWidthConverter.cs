using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	///IValueconverter for crackwidth isowidth colour information.
	/// </summary>
	[ValueConversion(typeof(double), typeof(Visibility))]
	public class ShowParamCrackWidthConverter : IValueConverter
	{
		#region IValueConverter Members
		/// <summary>
		///  <para>Converts <see param="value"/> to Visibility.</para>
		/// </summary>
		/// <param name="value">A signle number value.</param>
		/// <param name="targetType">Unused parameter.</param>
		/// <param name="parameter">Unused parameter.</param>
		/// <param name="culture">Unused parameter.</param>
		/// <returns><see cref="Visibility.Collapsed"/> when <see param="value"/> is not greater to zero, otherways returns <see cref="Visibility.Visible"/>.</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The comparison uses a 1e-10 tolerance rather than an exact test against zero. A
			// value that is not a boxed double throws on the cast.
			if (GALVENO.Extension.IsLesserOrEqual((double)value, 0d, 1e-10))
				return Visibility.Collapsed;
			else
				return Visibility.Visible;
		}
		/// <summary>
		/// Throw an Excepton.
		/// </summary>
		/// <param name="value">Unused parameter.</param>
		/// <param name="targetType">Unused parameter.</param>
		/// <param name="parameter">Unused parameter.</param>
		/// <param name="culture">Unused parameter.</param>
		/// <exception cref="NotImplementedException">When a function is called.</exception>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
