using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Result
{
	public class ResultOnMember
	{
		public ResultOnMember() { }
		public ResultOnMember(Member member, ResultType resultType) { Member = member; ResultType = resultType; }
		public Member Member { get; set; }
		public ResultType ResultType { get; set; }
		public ResultLocalSystemType LocalSystemType { get; set; }
		[XmlIgnore] public ResultLocalSystemType ResultLocalSystemType => LocalSystemType;
		public List<ResultBase> Results { get; set; } = new List<ResultBase>();
		[XmlIgnore] public List<ResultBase> ResultOnSection_List => Results;
	}
}
