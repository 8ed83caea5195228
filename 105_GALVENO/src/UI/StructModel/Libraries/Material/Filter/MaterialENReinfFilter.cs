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
	/// Picks from a list of materials the reinforcing steels of EN 1992.
	/// </summary>
	public class MaterialENReinfFilter : IValueConverter
	{
		/// <summary>
		/// Gets or sets whether EN 1992-2 (bridges) is applied. The steels offered are the same for
		/// both parts: no limit of EN 1992-2 on the reinforcement is in the tree.
		/// </summary>
		public bool CodeEN1992_2 { get; set; }

		/// <summary>Gives the EN reinforcing steels of the materials (an enumerable of materials), as a list of <see cref="IMatReinforcement"/>.</summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatReinforcementECEN>().Cast<IMatReinforcement>().ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
