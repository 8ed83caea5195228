using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The reinforcement ratios of a bar in its geometry item: the effective and geometric ratios against their maximum and minimum.
	/// </summary>
	[DataContract]
	public class ReinforcementRatioResData : BaseCheckResData
	{
		[DataMember]
		public double ReinfRatioMax_Eff { get; set; }

		[DataMember]
		public double ReinfRatioMin_Eff { get; set; }

		[DataMember]
		public double ReinfRatioMax_Geom { get; set; }

		[DataMember]
		public double ReinfRatioMin_Geom { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }

		[DataMember]
		public int WsReinfDataUniqueId { get; set; }
	}
}
