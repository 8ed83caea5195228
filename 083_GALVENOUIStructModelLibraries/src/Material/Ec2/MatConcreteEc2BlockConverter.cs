using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2;

/// <summary>
/// Turns one property of an EN concrete, named by the parameter (CementClass, DiagramType), into its
/// display text, as the SIA concrete's block converter does.
/// </summary>
[ValueConversion(typeof(IMatConcreteECEN), typeof(string))]
public class MatConcreteEc2BlockConverter : IValueConverter
{
	/// <summary>Gives the text of the property that the parameter names; an empty string for anything else.</summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is IMatConcreteECEN concrete && parameter != null)
		{
			if (parameter.Equals("CementClass") && concrete is IMatConcreteEN2004 en2004)
			{
				switch (en2004.CementClass)
				{
					case ConcCementClass.S:
						return "S";
					case ConcCementClass.N:
						return "N";
					case ConcCementClass.R:
						return "R";
				}
			}

			if (parameter.Equals("DiagramType"))
			{
				switch (concrete.DiagramType)
				{
					case ConcDiagramType.Bilinear:
					case ConcDiagramType.ConcDiagramTypeBilinear:
						return Resources.Bilinear;
					case ConcDiagramType.Parabolic:
					case ConcDiagramType.ConcDiagramTypeParabolic:
					case ConcDiagramType.ParabolicRectangular:
						return Resources.Parabolic;
				}
			}
		}

		return string.Empty;
	}

	/// <summary>One way only: the text is never read back into the material.</summary>
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
