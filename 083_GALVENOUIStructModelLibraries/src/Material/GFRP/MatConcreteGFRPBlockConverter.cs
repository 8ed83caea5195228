using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// The text of a GFRP concrete's enum properties in its report row (083's
	/// <c>MaterialGFRPConcreteTableVM</c>), as the SIA concrete block's converter gives its own: the
	/// parameter names the property ("CementClass", "DiagramType"); an unknown value, property or
	/// input gives an empty string.
	/// </summary>
	[ValueConversion(typeof(IMatConcreteGFRP), typeof(string))]
	public class MatConcreteGFRPBlockConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is IMatConcreteGFRP mat)
			{
				if ("CementClass".Equals(parameter))
				{
					// The cement class is written as its letter.
					return mat.CementClass.ToString();
				}

				if ("DiagramType".Equals(parameter))
				{
					switch (mat.DiagramType)
					{
						case ConcDiagramType.Bilinear:
						case ConcDiagramType.ConcDiagramTypeBilinear:
							return Properties.Resources.Bilinear;
						case ConcDiagramType.Parabolic:
						case ConcDiagramType.ConcDiagramTypeParabolic:
						case ConcDiagramType.ParabolicRectangular:
						case ConcDiagramType.CDT_PARABOLA_RECTANGLE:
							return Properties.Resources.Parabolic;
						default:
							return string.Empty;
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// The report is one-way.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
