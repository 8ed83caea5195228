using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	[OpenModelClass("GALVENO.StructModel.Structure.ConnectionPoint", "GALVENO.StructModel.Structure.IConnectionPoint")]
	public class ConnectionPoint : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Node { get; set; }
		public string ProjectFileName { get; set; }
		public int TemplateId { get; set; }
		public ReferenceElement Globalnode { get; set; }
		public List<ConnectedMember> ConnectedMembers { get; set; } = new List<ConnectedMember>();
	}
}
