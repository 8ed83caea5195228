/*
 * Turns a reinforcement attribute into display text; two members use resource strings and all
 * others use their enum name.
 */
using GALVENO.Services.Concrete.SectionModel;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(ReinforcementAttribute), typeof(string))]
	public class ReinforcementAttributeConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws on null and on a boxed value of another type.
			ReinforcementAttribute attr = (ReinforcementAttribute)value;
			if (attr == ReinforcementAttribute.ReinforcementMainHorizont)
				return UI.Concrete.ServicePoint.Properties.Resources.MainHorizont;
			if (attr == ReinforcementAttribute.ReinforcementSecondVert)
				return UI.Concrete.ServicePoint.Properties.Resources.SecondVert;

			// Any member other than the two above shows its enum member name as written in code.
			return attr.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
