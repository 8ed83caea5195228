using System;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A welded T of two plates: the web (component 0) and the flange on top of it (1), or under
	/// it when the T is mirrored, of one material, each from the MPRL plate table and name it was
	/// chosen from. Dimensions in metres, y up from the section's foot.
	/// </summary>
	[Serializable]
	public class CrossSectionWeldedT : CrossSection
	{
		public CrossSectionWeldedT()
		{
			CrossSectionType = CrossSectionType.WeldedT;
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

		/// <summary>The T upside down: the flange under the web.</summary>
		public bool MirrorY { get; set; }

		/// <summary>Makes the two plates again from the dimensions and the material.</summary>
		public void RegenerateCrossSection()
		{
			double webBottom = MirrorY ? FlangeThickness : 0.0;
			double flangeBottom = MirrorY ? 0.0 : WebHeight;
			Components.Items.Clear();
			Components.Add(new CssComponent(WeldedPlates.Plate(WebThickness, webBottom, webBottom + WebHeight), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(FlangeWidth, flangeBottom, flangeBottom + FlangeThickness), Material));
			RecalcCharacteristic = true;
		}
	}
}
