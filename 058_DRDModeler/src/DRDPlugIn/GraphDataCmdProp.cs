using System;
using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A graph kept in a material's library data (the concrete's softening graph, a steel
	/// diagram of an older version): its polyline and the command that makes the diagram.
	/// </summary>
	[DataContract]
	public class GraphDataCmdProp
	{
		[DataMember]
		public Polyline Polyline { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }
	}
}
