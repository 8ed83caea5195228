using System.Xml.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
	[XmlInclude(typeof(CrossSectionComponent))]
	[XmlInclude(typeof(CrossSectionGeneralColdFormed))]
	[XmlInclude(typeof(CrossSectionParameter))]
	public abstract class CrossSection : OpenElementId
	{
		public string Name { get; set; }
	}
}
