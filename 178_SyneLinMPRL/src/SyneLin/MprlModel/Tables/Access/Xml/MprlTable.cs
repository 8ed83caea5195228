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
	[KnownType(typeof(SyneLin.MprlModel.Fasteners.Perst.BoltAssembly))]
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

		/// <summary>Gets or sets the kind of material of the table's elements; null for a table of no one material.</summary>
		[DataMember]
		public SyneLin.WsLibCssService.MaterialType? MaterialType { get; set; }

		/// <summary>Gets or sets the kind of fastener of the table's elements; null for a table of no one fastener kind.</summary>
		[DataMember]
		public FastenerType? FastenerType { get; set; }

		/// <summary>Gets or sets the unit system of the table; None for a table of every unit system.</summary>
		[DataMember]
		public CI.Units.EUnitSystem UnitSystem { get; set; }

		[DataMember]
		public List<MprlElementHeader> Headers { get; set; } = new List<MprlElementHeader>();

		[DataMember]
		public List<MprlElementData> Elements { get; set; } = new List<MprlElementData>();
	}
}
