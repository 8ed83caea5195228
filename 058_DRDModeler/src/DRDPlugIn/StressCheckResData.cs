using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The stress limitation check of a geometry item: its extreme result, whether any combination was checked.
	/// </summary>
	[DataContract]
	public class StressCheckResData : BaseCheckResData
	{
		[DataMember]
		public BaseCheckResData Extreme { get; set; }

		[DataMember]
		public bool AnyCheckCombination { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }
	}
}
