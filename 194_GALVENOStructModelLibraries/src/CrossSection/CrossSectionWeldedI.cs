using System;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A welded I of three plates with equal flanges: the web (component 0), the upper flange on
	/// top of it (1) and the bottom flange under it (2), all of one material; the flanges come
	/// from one MPRL plate, the web from another. Dimensions in metres, y up from the bottom
	/// flange's underside.
	/// </summary>
	[Serializable]
	public class CrossSectionWeldedI : CrossSection
	{
		public CrossSectionWeldedI()
		{
			CrossSectionType = CrossSectionType.WeldedI;
		}

		public IMaterial Material { get; set; }

		public double FlangeWidth { get; set; }

		public double FlangeThickness { get; set; }

		public double WebHeight { get; set; }

		public double WebThickness { get; set; }

		public Guid FlangeMPRLTable { get; set; }

		public Guid WebMPRLTable { get; set; }

		public string FlangeMPRLName { get; set; }

		public string WebMPRLName { get; set; }

		/// <summary>Makes the three plates again from the dimensions and the material.</summary>
		public void RegenerateCrossSection()
		{
			double webBottom = FlangeThickness;
			double webTop = webBottom + WebHeight;
			Components.Items.Clear();
			Components.Add(new CssComponent(WeldedPlates.Plate(WebThickness, webBottom, webTop), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(FlangeWidth, webTop, webTop + FlangeThickness), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(FlangeWidth, 0.0, webBottom), Material));
			RecalcCharacteristic = true;
		}
	}
}
