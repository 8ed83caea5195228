using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
	/// <summary>
	/// The contents of a file storage: its tables.
	/// </summary>
	[DataContract]
	public class MprlDatabase
	{
		[DataMember]
		public List<MprlTable> Tables { get; set; } = new List<MprlTable>();
	}
}
