using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// One tendon of a general reinforced cross-section: its place in the section, its strands,
	/// material, inclinations and the order in which it is prestressed.
	/// </summary>
	[DataContract]
	public class GrcsTendonBar
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int MaterialId { get; set; }

		[DataMember]
		public double X { get; set; }

		[DataMember]
		public double Y { get; set; }

		[DataMember]
		public int NumStrandsInTendon { get; set; }

		[DataMember]
		public int PrestressingOrder { get; set; }

		[DataMember]
		public double InclinationXZ { get; set; }

		[DataMember]
		public double InclinationXY { get; set; }

		[DataMember]
		public bool IsPostTensioned { get; set; }

		/// <summary>The layer (mid-plane of the block) the tendon is defined in.</summary>
		[DataMember]
		public int LayerId { get; set; }
	}
}
