using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2;

/// <summary>
/// Turns one property of an EN prestressing steel, named by the parameter (Type,
/// SurfaceCharacteristic, RelaxationClass, Production, DiagramType), into its display text, as the
/// SIA prestressing steel's and the EN reinforcement's block converters do.
/// </summary>
[ValueConversion(typeof(IMatPrestressSteelECEN), typeof(string))]
public class MatPrestressSteelEc2BlockConverter : IValueConverter
{
	/// <summary>Gives the text of the property that the parameter names; an empty string for anything else.</summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is IMatPrestressSteelECEN prestress && parameter != null)
		{
			if (parameter.Equals("Type"))
			{
				switch (prestress.Type)
				{
					case PrestressSteelType.Wire:
						return Resources.Wire;
					case PrestressSteelType.MultiWire:
						return Resources.Strand;
					case PrestressSteelType.Ribbed:
						return Resources.RibbedBar;
					case PrestressSteelType.Indented:
						return Resources.IndentedWire;
				}
			}

			if (parameter.Equals("SurfaceCharacteristic"))
			{
				switch (prestress.SurfaceCharacteristic)
				{
					case SurfaceCharacteristicType.Smooth:
						return Resources.Smooth;
					case SurfaceCharacteristicType.Plain:
						return Resources.Plain;
					case SurfaceCharacteristicType.Ribbed:
						return Resources.Ribbed;
					case SurfaceCharacteristicType.Indented:
						return Resources.Indented;
				}
			}

			if (parameter.Equals("RelaxationClass"))
			{
				// EN 1992-1-1 3.3.2(4): class 1 wires, class 2 low-relaxation strands, class 3 bars.
				switch (prestress.RelaxationClass)
				{
					case RelaxationClassType.Wire:
						return Resources.Class1;
					case RelaxationClassType.StrandLowRelaxation:
						return Resources.Class2;
					case RelaxationClassType.Bar:
						return Resources.Class3;
				}
			}

			if (parameter.Equals("Production"))
			{
				switch (prestress.Production)
				{
					case ProductionType.WireAS:
						return Resources.ColdDrawn;
					case ProductionType.WireDS:
						return Resources.StressRelieved;
					case ProductionType.Strand:
						return Resources.Strand;
					case ProductionType.BarHR:
						return Resources.HotRolled;
					case ProductionType.BarCD:
						return Resources.ColdDrawn;
				}
			}

			if (parameter.Equals("DiagramType"))
			{
				switch (prestress.DiagramType)
				{
					case ReinfDiagramType.BilinearWithInclinedBranch:
					case ReinfDiagramType.BilinearWithInclinedBranchECEN:
					case ReinfDiagramType.BilinearInclined:
					case ReinfDiagramType.InclinedBranch:
					case ReinfDiagramType.InclinedTopBranch:
						return Resources.BilinerWithAnInclinedTopBranch;
					case ReinfDiagramType.BilinearWithoutInclinedBranch:
					case ReinfDiagramType.BilinearWithoutInclinedBranchECEN:
					case ReinfDiagramType.BilinearHorizontal:
					case ReinfDiagramType.HorizontalTopBranch:
						return Resources.BilinerWithOutAnInclinedTopBranch;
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
