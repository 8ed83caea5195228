using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A deflection of the model at a point: its value, its kind and position.
	/// </summary>
	[DataContract]
	public class DeflectionResData : BaseCheckResData
	{
		[DataMember]
		public double Deflection { get; set; }

		[DataMember]
		public string DeflectionType { get; set; }

		[DataMember]
		public double PositionX { get; set; }

		[DataMember]
		public double PositionZ { get; set; }
	}
}
