using System;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A welded I of three plates whose flanges may differ: the web (component 0), the upper
	/// flange on top of it (1) and the bottom flange under it (2), all of one material, each
	/// plate with the MPRL table and name it was chosen from. Dimensions in metres, y up from the
	/// bottom flange's underside.
	/// </summary>
	[Serializable]
	public class CrossSectionWeldedIAsym : CrossSection
	{
		public CrossSectionWeldedIAsym()
		{
			CrossSectionType = CrossSectionType.WeldedIAsym;
		}

		public IMaterial Material { get; set; }

		public double UpperFlangeWidth { get; set; }

		public double UpperFlangeThickness { get; set; }

		public double BottomFlangeWidth { get; set; }

		public double BottomFlangeThickness { get; set; }

		public double WebHeight { get; set; }

		public double WebThickness { get; set; }

		public Guid UpperFlangeMPRLTable { get; set; }

		public Guid BottomFlangeMPRLTable { get; set; }

		public Guid WebMPRLTable { get; set; }

		public string UpperFlangeMPRLName { get; set; }

		public string BottomFlangeMPRLName { get; set; }

		public string WebMPRLName { get; set; }

		/// <summary>Makes the three plates again from the dimensions and the material.</summary>
		public void RegenerateCrossSection()
		{
			double webBottom = BottomFlangeThickness;
			double webTop = webBottom + WebHeight;
			Components.Items.Clear();
			Components.Add(new CssComponent(WeldedPlates.Plate(WebThickness, webBottom, webTop), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(UpperFlangeWidth, webTop, webTop + UpperFlangeThickness), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(BottomFlangeWidth, 0.0, webBottom), Material));
			RecalcCharacteristic = true;
		}
	}
}
