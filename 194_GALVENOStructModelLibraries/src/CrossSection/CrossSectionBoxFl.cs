using System;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A welded box with overhanging flanges: the upper flange (component 0), the left web (1), the
	/// bottom flange (2) and the right web (3), all of one material, each plate with the MPRL table
	/// and name it was chosen from. The webs stand between the flanges, <see cref="WebDistance"/>
	/// apart (their inner faces), symmetric about x = 0. Dimensions in metres, y up from the bottom
	/// flange's underside.
	/// </summary>
	[Serializable]
	public class CrossSectionBoxFl : CrossSection
	{
		public CrossSectionBoxFl()
		{
			CrossSectionType = CrossSectionType.BoxFl;
		}

		public IMaterial Material { get; set; }

		public double UpperFlangeWidth { get; set; }

		public double UpperFlangeThickness { get; set; }

		public double BottomFlangeWidth { get; set; }

		public double BottomFlangeThickness { get; set; }

		public double WebHeight { get; set; }

		public double WebThickness { get; set; }

		/// <summary>The clear distance between the webs' inner faces.</summary>
		public double WebDistance { get; set; }

		public Guid UpperFlangeMPRLTable { get; set; }

		public Guid BottomFlangeMPRLTable { get; set; }

		public Guid WebMPRLTable { get; set; }

		public string UpperFlangeMPRLName { get; set; }

		public string BottomFlangeMPRLName { get; set; }

		public string WebMPRLName { get; set; }

		/// <summary>Makes the four plates again from the dimensions and the material.</summary>
		public void RegenerateCrossSection()
		{
			double webBottom = BottomFlangeThickness;
			double webTop = webBottom + WebHeight;
			double inner = 0.5 * WebDistance;
			Components.Items.Clear();
			Components.Add(new CssComponent(WeldedPlates.Plate(UpperFlangeWidth, webTop, webTop + UpperFlangeThickness), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(-inner - WebThickness, -inner, webBottom, webTop), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(BottomFlangeWidth, 0.0, webBottom), Material));
			Components.Add(new CssComponent(WeldedPlates.Plate(inner, inner + WebThickness, webBottom, webTop), Material));
			RecalcCharacteristic = true;
		}
	}
}
