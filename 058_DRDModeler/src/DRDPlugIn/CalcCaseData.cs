using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.DRDesign;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One calculation case of a DRD item (a load case or a combination, told by its command): its
	/// library data, how its loads are entered, and the ids of its internal forces and load impulses.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class CalcCaseData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public bool IsActive { get; set; }

		[DataMember]
		public LoadInputType LoadInputType { get; set; }

		[DataMember]
		public LibItemData Data { get; set; }

		/// <summary>Gets the ids of the case's internal forces (DRDDataContract.Forces).</summary>
		[DataMember]
		public List<int> InternalForces { get; set; } = new List<int>();

		/// <summary>Gets the ids of the case's load impulses.</summary>
		[DataMember]
		public List<int> LoadImpulses { get; set; } = new List<int>();

		/// <summary>The id under the spelling the editor's wrapper uses.</summary>
		public int ID { get { return Id; } set { Id = value; } }

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/>; its data and id lists are copied, not shared.</summary>
		public static void Copy(CalcCaseData from, CalcCaseData to)
		{
			to.Id = from.Id;
			to.CommandId = from.CommandId;
			to.Name = from.Name;
			to.Description = from.Description;
			to.IsActive = from.IsActive;
			to.LoadInputType = from.LoadInputType;
			to.Data = from.Data?.Clone();
			to.InternalForces = from.InternalForces != null ? new List<int>(from.InternalForces) : null;
			to.LoadImpulses = from.LoadImpulses != null ? new List<int>(from.LoadImpulses) : null;
		}
	}
}
