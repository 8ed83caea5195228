using System;
using System.Runtime.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The member data of a DRD item: the concrete cover, the bar and stirrup lengths, the default
	/// anchorage and ends of new reinforcement, the direction of concreting and the creep
	/// coefficient. The editor takes new reinforcement's cover and ends from it.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class MemberDataData
	{
		/// <summary>Gets new member data with its plain defaults.</summary>
		public static MemberDataData Default => new MemberDataData();

		[DataMember]
		public int MemberDataId { get; set; }

		[DataMember]
		public string Name { get; set; } = string.Empty;

		[DataMember]
		public double ConcreteCover { get; set; }

		[DataMember]
		public bool VerticalBarsNearEdge { get; set; }

		[DataMember]
		public double MinBarLength { get; set; }

		[DataMember]
		public double MinStirrupBranchLength { get; set; }

		[DataMember]
		public double DefaultAnchorageLengthFromDiam { get; set; }

		[DataMember]
		public double DefaultAnchorageLength { get; set; }

		[DataMember]
		public LongReinfEndType DefaultLongReinfEnd { get; set; }

		[DataMember]
		public StirrupEndType DefaultStirrupEnd { get; set; }

		[DataMember]
		public DefaultReinfEndType DefaultCutReinfEndType { get; set; }

		[DataMember]
		public DirectionOfConcreting DirectionOfConcreting { get; set; }

		[DataMember]
		public double CreepCoefficient { get; set; }

		/// <summary>Copies every value of this member data into <paramref name="to"/>.</summary>
		public void Copy(MemberDataData to)
		{
			to.MemberDataId = MemberDataId;
			to.Name = Name;
			to.ConcreteCover = ConcreteCover;
			to.VerticalBarsNearEdge = VerticalBarsNearEdge;
			to.MinBarLength = MinBarLength;
			to.MinStirrupBranchLength = MinStirrupBranchLength;
			to.DefaultAnchorageLengthFromDiam = DefaultAnchorageLengthFromDiam;
			to.DefaultAnchorageLength = DefaultAnchorageLength;
			to.DefaultLongReinfEnd = DefaultLongReinfEnd;
			to.DefaultStirrupEnd = DefaultStirrupEnd;
			to.DefaultCutReinfEndType = DefaultCutReinfEndType;
			to.DirectionOfConcreting = DirectionOfConcreting;
			to.CreepCoefficient = CreepCoefficient;
		}
	}
}
