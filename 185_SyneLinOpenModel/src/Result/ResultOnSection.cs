using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Result
{
	public class ResultOnSection : ResultBase
	{
		[XmlIgnore] public double X => Position;
		public double Position { get; set; }
		public AbsoluteRelative AbsoluteRelative { get; set; }
		public List<ResultBase> Results { get; set; } = new List<ResultBase>();
		[XmlIgnore] public List<ResultBase> ResultOfInternalForces_List => Results;
	}
}
