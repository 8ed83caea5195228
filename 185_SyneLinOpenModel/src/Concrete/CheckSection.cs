using System.Xml.Serialization;

namespace SyneLin.OpenModel.Concrete
{
	[XmlInclude(typeof(StagedCheckSection))]
	[XmlInclude(typeof(StandardCheckSection))]
	public class CheckSection : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Member { get; set; }
	}
}
