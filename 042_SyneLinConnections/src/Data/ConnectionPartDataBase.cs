using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
	/// <summary>
	/// The stored data of an operation that adds a part to a connection.
	/// </summary>
	[DataContract]
	public class ConnectionPartDataBase : ConnectionCmdData, IConnectionPartData
	{
		[DataMember]
		public bool IsActive { get; set; } = true;
	}
}
