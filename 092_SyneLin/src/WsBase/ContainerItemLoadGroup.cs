using System;
using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
	/// <summary>
	/// The partial factors and combination factors of a load group node of the load tree.
	/// </summary>
	[Serializable, DataContract]
	public class ContainerItemLoadGroup
	{
		[DataMember]
		public double GammaQ { get; set; }

		[DataMember]
		public double Psi0 { get; set; }

		[DataMember]
		public double Psi1 { get; set; }

		[DataMember]
		public double Psi2 { get; set; }

		[DataMember]
		public double GammaGInf { get; set; }

		[DataMember]
		public double GammaGSup { get; set; }

		[DataMember]
		public double Dzeta { get; set; }

		public ContainerItemLoadGroup Clone()
		{
			return (ContainerItemLoadGroup)MemberwiseClone();
		}
	}
}
