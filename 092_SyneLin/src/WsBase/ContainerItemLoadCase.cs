using System;
using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
	/// <summary>
	/// The bridge load rating values of a load case node of the load tree; M1 is in kN (the model
	/// keeps it in N).
	/// </summary>
	[Serializable, DataContract]
	public class ContainerItemLoadCase
	{
		[DataMember]
		public double DynamicFactor { get; set; }

		[DataMember]
		public double M1 { get; set; }

		public ContainerItemLoadCase Clone()
		{
			return (ContainerItemLoadCase)MemberwiseClone();
		}
	}
}
