using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Connection
{
	public class ConnectionResultsData
	{
		public List<ConnectionCheckRes> ConnectionCheckRes { get; set; } = new List<ConnectionCheckRes>();
		[XmlIgnore] public List<ConnectionCheckRes> ConCheckRes => ConnectionCheckRes;
	}
}
