using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Model
{
	[OpenModelClass("CI.Common.CheckMember.DesignMember", "CI.Common.CheckMember.IDesignMember")]
	public class DesignMember : OpenElementId
	{
		public string Name { get; set; }
		public int EntityId { get; set; }
		[XmlIgnore] public List<ReferenceElement> Members => MemberIds;
		public List<ReferenceElement> MemberIds { get; set; } = new List<ReferenceElement>();
		public List<ReferenceElement> JointItems { get; set; } = new List<ReferenceElement>();
	}
}
