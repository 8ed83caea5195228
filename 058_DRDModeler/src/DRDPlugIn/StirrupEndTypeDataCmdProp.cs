using System.Runtime.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A StirrupEndType kept in an operation's library data as an object (a command's property, a member
	/// data's default), as the parameters service and the editor item read it.
	/// </summary>
	[DataContract]
	public class StirrupEndTypeDataCmdProp
	{
		[DataMember]
		public StirrupEndType EndTypeStirrup { get; set; }
	}
}
