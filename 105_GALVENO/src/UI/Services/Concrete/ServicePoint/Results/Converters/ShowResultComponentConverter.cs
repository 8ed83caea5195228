/*
 * Hides a result panel when a check-point list is present and the parameter is "reinforcement";
 * every other combination stays visible.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// <see cref="IValueConverter"/> for conversion from <see cref="IResultCheckPoint"/> to visibility option. 
	/// </summary>
  [ValueConversion(typeof(IList<IResultCheckPoint>), typeof(Visibility))]
	internal class ShowResultComponentConverter : IValueConverter
	{
		/// <inheritdoc/>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The && short-circuits, so the parameter is read only for a non-null list. A non-null
			// value that is not an IList<IResultCheckPoint> throws InvalidCastException in the
			// cast.
			if ((IList<IResultCheckPoint>)value != null && parameter.Equals("reinforcement"))
				return Visibility.Collapsed;
			else
				return Visibility.Visible;
		}
		/// <inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only the forward direction is supported.
			throw new NotImplementedException();
		}
	}

}
