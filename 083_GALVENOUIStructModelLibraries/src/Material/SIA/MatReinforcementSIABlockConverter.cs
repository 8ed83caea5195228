using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

/// <summary>
/// Turns one property of an SIA reinforcing steel, named by the parameter (Type, BarSurface,
/// Class, Fabrication, DiagramType), into its display text, as the EN reinforcement's and the SIA
/// prestressing steel's block converters do.
/// </summary>
[ValueConversion(typeof(IMatReinforcementSIA), typeof(string))]
public class MatReinforcementSIABlockConverter : IValueConverter
{
	/// <summary>Gives the text of the property that the parameter names; an empty string for anything else.</summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is IMatReinforcementSIA item && parameter != null)
		{
			if (parameter.Equals("Type"))
			{
				switch (item.Type)
				{
					case ReinfType.Bars:
						return Resources.Bars;
					case ReinfType.Roll:
						return Resources.DecoiledRods;
					case ReinfType.Mesh:
						return Resources.WireFabrics;
					case ReinfType.Skeleton:
						return Resources.LatticeGirders;
				}
			}

			if (parameter.Equals("BarSurface"))
			{
				switch (item.BarSurface)
				{
					case ReinfBarSurface.Smooth:
						return Resources.Smooth;
					case ReinfBarSurface.Ribbed:
						return Resources.Ribbed;
				}
			}

			if (parameter.Equals("Class"))
			{
				switch (item.Class)
				{
					case ReinfClass.A:
						return "A";
					case ReinfClass.B:
						return "B";
					case ReinfClass.C:
						return "C";
				}
			}

			if (parameter.Equals("Fabrication"))
			{
				switch (item.Fabrication)
				{
					case ReinfFabrication.HotRolled:
						return Resources.HotRolled;
					case ReinfFabrication.ColdWorked:
						return Resources.ColdWorked;
				}
			}

			if (parameter.Equals("DiagramType"))
			{
				switch (item.DiagramType)
				{
					case ReinfDiagramType.BilinearWithInclinedBranch:
						return Resources.BilinerWithAnInclinedTopBranch;
					case ReinfDiagramType.BilinearWithoutInclinedBranch:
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
