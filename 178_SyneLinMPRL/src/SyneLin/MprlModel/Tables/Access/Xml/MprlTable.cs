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

		/// <summary>Gets or sets the design code the table belongs to; None for a table of every code.</summary>
		[DataMember]
		public GALVENO.CountryCode CountryCode { get; set; }

		/// <summary>Gets or sets the kind of the table's cross-sections; All for a table of every kind.</summary>
		[DataMember]
		public CssType CrossSectionType { get; set; } = CssType.All;

		[DataMember]
		public List<MprlElementHeader> Headers { get; set; } = new List<MprlElementHeader>();

		[DataMember]
		public List<MprlElementData> Elements { get; set; } = new List<MprlElementData>();
	}
}
