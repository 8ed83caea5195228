using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the prestressing steels of EN 1992.
	/// </summary>
	public class MaterialENTendonFilter : IValueConverter
	{
		/// <summary>Gives the EN prestressing steels of the materials (an enumerable of materials), as a list of <see cref="IMatPrestressSteel"/>.</summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatPrestressSteelECEN>().Cast<IMatPrestressSteel>().ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
