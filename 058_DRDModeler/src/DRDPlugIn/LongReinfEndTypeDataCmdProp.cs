using System.Runtime.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A LongReinfEndType kept in an operation's library data as an object (a command's property, a member
	/// data's default), as the parameters service and the editor item read it.
	/// </summary>
	[DataContract]
	public class LongReinfEndTypeDataCmdProp
	{
		[DataMember]
		public LongReinfEndType EndType { get; set; }
	}
}
