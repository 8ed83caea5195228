using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// Converts a material instance to its name.
	/// </summary>
	[ValueConversion(typeof(IMaterial), typeof(string))]
	public class MaterialNameConverter : IValueConverter
	{
		/// <summary>
		///   Converts a <see cref="IMaterial"/> instance to its name.
		/// </summary>
		/// <param name="value">Instance of <see cref="IMaterial"/>.</param>
		/// <param name="targetType">Unused parameter.</param>
		/// <param name="parameter">Unused parameter.</param>
		/// <param name="culture">Unused parameter.</param>
		/// <returns>Material name.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A value that is not an IMaterial throws InvalidCastException. Null gives an empty
			// name.
			IMaterial material = (IMaterial)value;
			if (material != null)
			{
				// The material must also implement IModelItem, or this cast throws
				// InvalidCastException.
				return material.Name;
			}
			return "";
		}

		/// <summary>
		///   Throw <see cref="NotImplementedException"/> always.
		/// </summary>
		/// <param name="value">Unused parameter.</param>
		/// <param name="targetType">Unused parameter.</param>
		/// <param name="parameter">Unused parameter.</param>
		/// <param name="culture">Unused parameter.</param>
		/// <returns>NO RETURNS!</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
