using System;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel.Tables
{
	/// <summary>
	/// The header of an element in a table of a storage.
	/// </summary>
	[DataContract]
	public class MprlElementHeader : IMprlElementHeader
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public Guid UniqueElementId { get; set; }

		[DataMember]
		public Guid DatabaseTableUniqueId { get; set; }

		[DataMember]
		public TableContainerType ElementTableType { get; set; }
	}
}
