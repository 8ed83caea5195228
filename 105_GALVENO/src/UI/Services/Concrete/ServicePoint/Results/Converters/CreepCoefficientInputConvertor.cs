using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	///   <see cref="IValueConverter"/> for trasformation from bool value 
	///   to string for creep coefficient input type.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(string))]
	public class CreepCoefficientInputConvertor : IValueConverter
	{
		/// <inheritdoc/>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Unboxing throws if the value is null or not a bool.
			bool toAutomatic = (bool)value;
			// True selects the automatic creep label; false selects the user input label.
			if (toAutomatic)
			{
				return UI.Concrete.ServicePoint.Properties.Resources.CreepAutomatic;
			}
			else
			{
				return UI.Concrete.ServicePoint.Properties.Resources.CreepInput;
			}
		}
		/// <inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
