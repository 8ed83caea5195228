using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
	/// <summary>
	/// Picks from a list of materials the concretes of EN 1992 a project may use: of a strength class
	/// not below the indicative one of its exposure class (EN 1992-1-1 Annex E, Table E.1N) and, for a
	/// bridge (EN 1992-2 3.1.2(102)P), between C30/37 and C70/85. The recommended values apply: no
	/// national annex values of these clauses are in the tree, so the annex chosen changes nothing yet.
	/// </summary>
	public class MaterialENConcreteFilter : IValueConverter
	{
		private const double MPa = 1e6;

		/// <summary>Gets or sets the exposure class whose indicative strength class the concrete must reach (None: no limit).</summary>
		public ExposureClassEc2 ExposureClass { get; set; }

		/// <summary>Gets or sets whether EN 1992-2 (bridges) is applied.</summary>
		public bool EN19922Code { get; set; }

		/// <summary>Gets or sets the national annex of the project.</summary>
		public NationalAnnexCode AnnexCode { get; set; }

		/// <summary>
		/// Gives the EN concretes of the materials (an enumerable of materials) that meet the limits, as a
		/// <see cref="List{IMatConcrete}"/>.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double minFck = Math.Max(ExposureClassesDataEc2.IndicativeFck(this.ExposureClass), this.EN19922Code ? 30.0 : 0.0) * MPa;
			double maxFck = this.EN19922Code ? 70.0 * MPa : double.MaxValue;
			IEnumerable materials = value as IEnumerable ?? Enumerable.Empty<object>();
			return materials.OfType<IMatConcreteECEN>()
				.Where(m => m.Fck >= minFck - 1.0 && m.Fck <= maxFck + 1.0)
				.Cast<IMatConcrete>()
				.ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
