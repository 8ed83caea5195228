using System;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Internal forces given at one end or position of a member of the DRD model (a record of the
	/// editor's data, kept under its id); the client edits it through InternalForcesDataWr.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class InternalForcesData
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>The same as <see cref="Id"/>.</summary>
		public int ID { get { return Id; } set { Id = value; } }

		/// <summary>Gets or sets the command that creates the forces in the model.</summary>
		[DataMember]
		public Guid CommandId { get; set; }

		/// <summary>Gets or sets the id of the member (the geometry record) the forces act on.</summary>
		[DataMember]
		public int BeamId { get; set; }

		/// <summary>Gets or sets the id of the component whose end the forces belong to.</summary>
		[DataMember]
		public int MasterComponentId { get; set; }

		[DataMember]
		public double N { get; set; }

		[DataMember]
		public double Vy { get; set; }

		[DataMember]
		public double Vz { get; set; }

		[DataMember]
		public double Mx { get; set; }

		[DataMember]
		public double My { get; set; }

		[DataMember]
		public double Mz { get; set; }

		/// <summary>Gets or sets whether the forces act at the beginning of the member.</summary>
		[DataMember]
		public bool IsBegin { get; set; }

		/// <summary>Gets or sets the position along the member.</summary>
		[DataMember]
		public double AbsPosition { get; set; }

		[DataMember]
		public InternalForcesPosType PositionType { get; set; }

		/// <summary>Gets or sets whether the forces no longer fit the model (their member or end is gone).</summary>
		[DataMember]
		public bool IsInvalid { get; set; }

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/>.</summary>
		public static void Copy(InternalForcesData from, InternalForcesData to)
		{
			to.Id = from.Id;
			to.CommandId = from.CommandId;
			to.BeamId = from.BeamId;
			to.MasterComponentId = from.MasterComponentId;
			to.N = from.N;
			to.Vy = from.Vy;
			to.Vz = from.Vz;
			to.Mx = from.Mx;
			to.My = from.My;
			to.Mz = from.Mz;
			to.IsBegin = from.IsBegin;
			to.AbsPosition = from.AbsPosition;
			to.PositionType = from.PositionType;
			to.IsInvalid = from.IsInvalid;
		}
	}
}
