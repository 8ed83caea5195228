using System.Xml.Serialization;

namespace SyneLin.OpenModel.Loading
{
	[XmlInclude(typeof(LoadGroupEC))]
	[XmlInclude(typeof(LoadGroupSIA))]
	public class LoadGroup : OpenElementId
	{
		public string Name { get; set; }
		public LoadGroupType GroupType { get; set; }
	}
}
