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
	/// Picks from a list of materials the reinforcing steels of the SIA code.
	/// </summary>
	public class MaterialSIAReinfFilter : IValueConverter
	{
		/// <summary>Gives the SIA reinforcing steels of the materials (an enumerable of materials), as a list of <see cref="IMatReinforcement"/>.</summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatReinforcementSIA>().Cast<IMatReinforcement>().ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
