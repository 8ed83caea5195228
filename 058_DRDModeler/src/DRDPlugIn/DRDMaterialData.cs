using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A DR-Design material of a DRD item: its kind (the type id that DRDMaterialFactory creates),
	/// its name, its library data and the ids of the item's materials it is used for.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class DRDMaterialData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public Guid TypeId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public LibItemData LibData { get; set; }

		[DataMember]
		public List<int> MaterialId { get; set; } = new List<int>();

		/// <summary>The type id under the name the editor gives it when it adds a material.</summary>
		public Guid MaterialGuid { get { return TypeId; } set { TypeId = value; } }

		/// <summary>The material ids under the spelling the editor uses when it adds a material.</summary>
		public List<int> MaterialIds { get { return MaterialId; } set { MaterialId = value; } }

		/// <summary>The material ids as the editor's wrapper reads them.</summary>
		public List<int> GetMaterialIds => MaterialId;

		/// <summary>Sets the material ids as the editor's wrapper writes them.</summary>
		public void SetMaterialIds(int[] ids) => MaterialId = new List<int>(ids);

		/// <summary>Copies every value into <paramref name="to"/>; the library data is cloned.</summary>
		public void CopyTo(DRDMaterialData to)
		{
			to.Id = Id;
			to.TypeId = TypeId;
			to.Name = Name;
			to.LibData = LibData?.Clone();
			to.MaterialId = MaterialId != null ? new List<int>(MaterialId) : null;
		}
	}
}
