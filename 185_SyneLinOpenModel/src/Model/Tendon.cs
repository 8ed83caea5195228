using System.Xml.Serialization;

namespace SyneLin.OpenModel.Model
{
	[XmlInclude(typeof(BondedTendon))]
	public class Tendon : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Material { get; set; }
	}
}
