using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A library command's choice of bolt assembly: the id of the assembly in the connection's
	/// data ("#" + Id is its path).
	/// </summary>
	[DataContract]
	public class BoltAssemblyOpCmdProp
	{
		[DataMember]
		public int Id { get; set; }

		public override string ToString()
		{
			return Id.ToString();
		}
	}
}
