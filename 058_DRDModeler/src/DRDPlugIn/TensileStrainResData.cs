using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The principal tensile strain of the concrete at a point.
	/// </summary>
	[DataContract]
	public class TensileStrainResData : BaseCheckResData
	{
		[DataMember]
		public double Eps1 { get; set; }

		[DataMember]
		public double PositionX { get; set; }

		[DataMember]
		public double PositionZ { get; set; }
	}
}
