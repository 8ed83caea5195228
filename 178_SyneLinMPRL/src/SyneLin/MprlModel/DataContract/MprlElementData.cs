using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel.DataContract
{
	/// <summary>
	/// An MPRL element as it is exchanged between the library and the programs: its name, its id,
	/// the table it stands in and its properties by name.
	/// </summary>
	[DataContract]
	public class MprlElementData : IMprlElement
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public Guid UniqueElementId { get; set; }

		[DataMember]
		public Guid DatabaseTableUniqueId { get; set; }

		/// <summary>Gets or sets the properties of the element.</summary>
		[DataMember]
		public List<PropertyDescriptor> Data { get; set; } = new List<PropertyDescriptor>();
	}
}
