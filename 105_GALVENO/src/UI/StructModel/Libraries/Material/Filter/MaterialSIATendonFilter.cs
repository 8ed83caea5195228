using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the prestressing steels of the SIA code.
	/// </summary>
	public class MaterialSIATendonFilter : IValueConverter
	{
		/// <summary>Gives the SIA prestressing steels of the materials (an enumerable of materials), as a list of <see cref="IMatPrestressSteel"/>.</summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatPrestressSteelSIA>().Cast<IMatPrestressSteel>().ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
