using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
	[XmlInclude(typeof(CrossSectionGeneralColdFormed))]
	public class CrossSectionParameter : CrossSection
	{
		public CrossSectionType CrossSectionType { get; set; }
		public ReferenceElement Material { get; set; }
		public double CrossSectionRotation { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public List<Parameter> Parameters { get; set; } = new List<Parameter>();
	}
}
