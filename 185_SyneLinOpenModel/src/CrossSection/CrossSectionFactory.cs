using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
	/// <summary>
	/// Fills a parametric cross-section: its shape type and its named dimensions, in metres.
	/// </summary>
	public static class CrossSectionFactory
	{
		public static void FillCircle(CrossSectionParameter css, double radius)
		{
			Fill(css, CrossSectionType.O, ("R", radius));
		}

		public static void FillRectangle(CrossSectionParameter css, double width, double height)
		{
			Fill(css, CrossSectionType.Rect, ("B", width), ("H", height));
		}

		public static void FillSteelTube(CrossSectionParameter css, double radius, double thickness)
		{
			Fill(css, CrossSectionType.CHSt, ("R", radius), ("T", thickness));
		}

		public static void FillCssIarc(CrossSectionParameter css, double width, double height, double webThickness, double flangeThickness, double radius, double slope, double radius1)
		{
			Fill(css, CrossSectionType.Iarc, ("B", width), ("H", height), ("Tw", webThickness), ("Tf", flangeThickness), ("R", radius), ("D", slope), ("R1", radius1));
		}

		public static void FillCssSteelChannel(CrossSectionParameter css, double width, double height, double webThickness, double flangeThickness, double radius, double radius2, double radius1)
		{
			Fill(css, CrossSectionType.Uarc, ("B", width), ("H", height), ("Tw", webThickness), ("Tf", flangeThickness), ("R", radius), ("R2", radius2), ("R1", radius1));
		}

		public static void FillCssSteelAngle(CrossSectionParameter css, double width, double height, double thickness, double radius1, double radius2, double slope, bool mirrorZ)
		{
			Fill(css, CrossSectionType.Larc, ("B", width), ("H", height), ("T", thickness), ("R1", radius1), ("R2", radius2), ("D", slope));
			css.Parameters.Add(new ParameterBool { Name = "MirrorZ", Value = mirrorZ });
		}

		public static void FillCssSteelRectangularHollow(CrossSectionParameter css, double height, double width, double thickness, double radius2, double radius1, double slope)
		{
			Fill(css, CrossSectionType.RHS, ("H", height), ("B", width), ("T", thickness), ("R2", radius2), ("R1", radius1), ("D", slope));
		}

		public static void FillCssTarc(CrossSectionParameter css, double width, double height, double webThickness, double flangeThickness, double radius, double radius1, double radius2, double radius3, double radius4)
		{
			Fill(css, CrossSectionType.Tarc, ("B", width), ("H", height), ("Tw", webThickness), ("Tf", flangeThickness), ("R", radius), ("R1", radius1), ("R2", radius2), ("R3", radius3), ("R4", radius4));
		}

		public static void FillShapeDblL(CrossSectionParameter css, double height, double width, double thickness1, double thickness2, double spacing)
		{
			Fill(css, CrossSectionType.Shape2L, ("H", height), ("B", width), ("T1", thickness1), ("T2", thickness2), ("Ts", spacing));
		}

		public static void FillShapeTrapezoid(CrossSectionParameter css, double thickness, double height, double width1, double radius, double width2)
		{
			Fill(css, CrossSectionType.Trapezoid, ("T", thickness), ("H", height), ("B1", width1), ("R", radius), ("B2", width2));
		}

		public static void FillColdFormedGeneral(CrossSectionGeneralColdFormed css, Region2D region, double length, double tolerance)
		{
			css.Shape = region;
			Fill(css, css.CrossSectionType, ("L", length), ("Tolerance", tolerance));
		}

		private static void Fill(CrossSectionParameter css, CrossSectionType type, params (string Name, double Value)[] dimensions)
		{
			css.CrossSectionType = type;
			foreach (var dimension in dimensions)
			{
				css.Parameters.Add(new ParameterDouble { Name = dimension.Name, Value = dimension.Value });
			}
		}
	}
}
