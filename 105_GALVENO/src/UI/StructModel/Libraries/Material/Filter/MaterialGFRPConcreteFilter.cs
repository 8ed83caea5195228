using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the concretes of sections reinforced with GFRP bars that a
	/// project may use: of a strength class not below the indicative one of its exposure class
	/// (EN 1992-1-1 Table E.1N, the EN classes the GFRP data take).
	/// </summary>
	public class MaterialGFRPConcreteFilter : IValueConverter
	{
		private const double MPa = 1e6;

		/// <summary>Gets or sets the exposure class whose indicative strength class the concrete must reach (None: no limit).</summary>
		public ExposureClassEc2 ExposureClass { get; set; }

		/// <summary>
		/// Gives the GFRP concretes of the materials (an enumerable of materials) that meet the limit, as a
		/// list of <see cref="IMatConcrete"/>.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double minFck = ExposureClassesDataEc2.IndicativeFck(this.ExposureClass) * MPa;
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatConcreteGFRP>()
				.Where(m => m.Fck >= minFck - 1.0)
				.Cast<IMatConcrete>()
				.ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
