/*
 * Shows an imperfection direction as one of three texts that the XAML sets on the converter's
 * properties, so the wording comes from markup rather than from code; other enum values fall back
 * to their enum name.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup.Concrete;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	public class ColumnDataImperfectionDirection : IValueConverter
	{
		public string BiggerSlenderner { get; set; }

		public string MomentResultant { get; set; }

		public string FromSetup { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value is unboxed to ImperfectionDirection, so the binding must supply that enum;
			// a null value or a value of another type throws.
			return (ImperfectionDirection)value switch
			{
				ImperfectionDirection.Max => BiggerSlenderner, 
				ImperfectionDirection.Sum => MomentResultant, 
				ImperfectionDirection.FromSetup => FromSetup, 
				_ => value.ToString(), 
			};
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
