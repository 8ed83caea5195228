using System;
using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A user's stress-strain diagram of a reinforcement or prestressing steel material, kept in the
	/// material's library data: its polyline, the command that makes the diagram and the indexes of
	/// the polyline's points that are the yield points in tension and in compression (-1: none).
	/// </summary>
	[DataContract]
	public class UserDiagramReinforcementData
	{
		[DataMember]
		public Polyline Polyline { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public int YieldPointInxTension { get; set; }

		[DataMember]
		public int YieldPointInxPressure { get; set; }
	}
}
