using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Setup.Concrete.SIA;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the SIA concretes a project may use: of a strength class not
	/// below the indicative one of its exposure class. The indicative classes of EN 1992-1-1 Table E.1N
	/// apply (XD2a and XD2b as XD2): no Swiss values of these limits are in the tree.
	/// </summary>
	public class MaterialSIAConcreteFilter : IValueConverter
	{
		private const double MPa = 1e6;

		/// <summary>Gets or sets the exposure class whose indicative strength class the concrete must reach (X0: the lowest).</summary>
		public ExposureClassSIA ExposureClass { get; set; }

		/// <summary>
		/// Gives the SIA concretes of the materials (an enumerable of materials) that meet the limit, as a
		/// list of <see cref="IMatConcrete"/>.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double minFck = ExposureClassesDataEc2.IndicativeFck(ExposureClassesDataSIA.ToEn(this.ExposureClass)) * MPa;
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatConcreteSIA>()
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
