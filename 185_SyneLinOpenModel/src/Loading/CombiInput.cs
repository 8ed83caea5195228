using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Loading
{
	[XmlInclude(typeof(CombiInputEC))]
	public class CombiInput : OpenElementId
	{
		public string Name { get; set; }
		public List<CombiItem> Items { get; set; } = new List<CombiItem>();
	}
}
