using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
	/// <summary>
	/// A table of a file storage: its id, kind, the group it is shown under and its name, and its
	/// elements with their headers.
	/// </summary>
	[DataContract]
	public class MprlTable
	{
		[DataMember]
		public Guid UniqueId { get; set; }

		[DataMember]
		public TableContainerType ContainerType { get; set; }

		[DataMember]
		public string GroupName { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public List<MprlElementHeader> Headers { get; set; } = new List<MprlElementHeader>();

		[DataMember]
		public List<MprlElementData> Elements { get; set; } = new List<MprlElementData>();
	}
}
