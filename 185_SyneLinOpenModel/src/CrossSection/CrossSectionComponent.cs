using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
	[OpenModelClass("GALVENO.StructModel.Libraries.CrossSection.CrossSection", "GALVENO.StructModel.Libraries.CrossSection.ICrossSection")]
	public class CrossSectionComponent : CrossSection
	{
		public List<CssComponent> Components { get; set; } = new List<CssComponent>();
		[XmlIgnore] public List<CssComponent> CssComponents => Components;
	}
}
