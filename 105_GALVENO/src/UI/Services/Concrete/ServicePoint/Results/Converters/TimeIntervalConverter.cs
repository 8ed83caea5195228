/*
 * Formats a time interval as "start-end", and adds "/unit" when the second binding value is
 * non-null. The start, end and unit are all rendered by one TimeConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(TimeInterval), typeof(String))]
	public class TimeIntervalConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// The first value is cast without a check, so a non-TimeInterval binding throws.
			TimeInterval TimeInterval = (TimeInterval)values[0];
			object unit = values[1];
			TimeConverter converter = new TimeConverter();
			string startTime = (string)converter.Convert(TimeInterval.BegTime, typeof(Double), null, null);
			string endTime = (string)converter.Convert(TimeInterval.EndTime, typeof(Double), null, null);

			if (unit != null)
			{
				// The unit value goes through the same time converter as the bounds, so it is
				// formatted in the same way.
				string unitString = (string)converter.Convert(unit, typeof(Double), null, null);
				return startTime + "-" + endTime + "/" + unitString;
			} else
			{
				return startTime + "-" + endTime;
			}
		}

		/// <summary>
		/// Only one-way binding is supported; converting back always throws.
		/// </summary>
		public object[] ConvertBack(object values, Type[] targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
