using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Result
{
	public class ResultOnMembers
	{
		public List<ResultOnMember> Members { get; set; } = new List<ResultOnMember>();
		[XmlIgnore] public List<ResultOnMember> ResultOnMember_List => Members;
		public ResultOfLoading Loading { get; set; }
	}
}
