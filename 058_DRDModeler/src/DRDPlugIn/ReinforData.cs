using System;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One reinforcement item of the DRD model (a bar, a net, stirrups, a tendon...): the command
	/// that creates it and that command's library data, kept under the item's id; the client edits
	/// it through ReinforWr.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class ReinforData
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>Gets or sets the command that creates the item in the model.</summary>
		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>Gets or sets whether the item takes part in the model; a new item does.</summary>
		[DataMember]
		public bool Active { get; set; } = true;

		/// <summary>Gets or sets the same flag as <see cref="Active"/>.</summary>
		public bool IsActive
		{
			get { return Active; }
			set { Active = value; }
		}

		/// <summary>Gets or sets whether the item is the result of an optimisation.</summary>
		[DataMember]
		public bool IsOptimized { get; set; }

		/// <summary>Gets or sets the command's parameters.</summary>
		[DataMember]
		public LibItemData Data { get; set; }

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/>; its data is copied, not shared.</summary>
		public static void Copy(ReinforData from, ReinforData to)
		{
			to.Id = from.Id;
			to.CommandId = from.CommandId;
			to.Name = from.Name;
			to.Active = from.Active;
			to.IsOptimized = from.IsOptimized;
			to.Data = from.Data?.Clone();
		}
	}
}
