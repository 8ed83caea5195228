using System;
using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
	/// <summary>
	/// A construction stage as the load tree lists it; id -1 stands for "not assigned".
	/// </summary>
	[Serializable, DataContract]
	public class ContainerPhase
	{
		public ContainerPhase(int id, string name)
		{
			Id = id;
			Name = name;
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
