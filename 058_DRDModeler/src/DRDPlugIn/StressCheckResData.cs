using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The stress limitation check of a geometry item: its extreme result (a concrete or a reinforcement check),
	/// the concrete and reinforcement parts, whether any combination was checked.
	/// </summary>
	[DataContract]
	[KnownType(typeof(ConcreteStressCheckResDataOneCheck))]
	[KnownType(typeof(ReinforcementStressCheckResDataOneCheck))]
	public class StressCheckResData : BaseCheckResData
	{
		[DataMember]
		public BaseCheckResData Extreme { get; set; }

		[DataMember]
		public ConcreteStressCheckResData Concrete { get; set; }

		[DataMember]
		public ReinforcementStressCheckResData Reinforcement { get; set; }

		[DataMember]
		public bool AnyCheckCombination { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }
	}
}
