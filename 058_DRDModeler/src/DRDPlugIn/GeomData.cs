using System;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One geometry item of the DRD model (a wall, member, opening, support...): the command that
	/// creates it and that command's library data, kept under the item's id; the client edits it
	/// through GeomWr.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class GeomData
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>Gets or sets the command that creates the item in the model.</summary>
		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>Gets or sets the command's parameters.</summary>
		[DataMember]
		public LibItemData Data { get; set; }

		/// <summary>Takes the values of <paramref name="from"/> into this item; its data is copied, not shared.</summary>
		public void Copy(GeomData from)
		{
			Id = from.Id;
			CommandId = from.CommandId;
			Name = from.Name;
			Data = from.Data?.Clone();
		}

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/>.</summary>
		public static void Copy(GeomData from, GeomData to) => to.Copy(from);
	}
}
