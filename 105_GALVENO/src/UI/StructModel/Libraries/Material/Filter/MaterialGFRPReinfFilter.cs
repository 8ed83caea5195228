using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the GFRP reinforcing bars.
	/// </summary>
	public class MaterialGFRPReinfFilter : IValueConverter
	{
		/// <summary>Gives the GFRP bars of the materials (an enumerable of materials), as a list of <see cref="IMatReinforcement"/>.</summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatReinforcementGFRP>().Cast<IMatReinforcement>().ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
