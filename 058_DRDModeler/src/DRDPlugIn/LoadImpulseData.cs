using System;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One load impulse of a DRD item (a point, line or surface load, told by its command): its name,
	/// library data, and the resultant forces and positions at its beginning and end, as the
	/// calculation cases name it by id (<see cref="CalcCaseData.LoadImpulses"/>).
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class LoadImpulseData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public LibItemData Data { get; set; }

		[DataMember]
		public double BegResultantForce { get; set; }

		[DataMember]
		public double EndResultantForce { get; set; }

		[DataMember]
		public double BegPositionX { get; set; }

		[DataMember]
		public double EndPositionX { get; set; }

		[DataMember]
		public double BegPositionZ { get; set; }

		[DataMember]
		public double EndPositionZ { get; set; }

		/// <summary>The id under the spelling the editor's wrapper uses.</summary>
		public int ID { get { return Id; } set { Id = value; } }

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/>; its data is copied, not shared.</summary>
		public static void Copy(LoadImpulseData from, LoadImpulseData to)
		{
			to.Id = from.Id;
			to.CommandId = from.CommandId;
			to.Name = from.Name;
			to.Data = from.Data?.Clone();
			to.BegResultantForce = from.BegResultantForce;
			to.EndResultantForce = from.EndResultantForce;
			to.BegPositionX = from.BegPositionX;
			to.EndPositionX = from.EndPositionX;
			to.BegPositionZ = from.BegPositionZ;
			to.EndPositionZ = from.EndPositionZ;
		}
	}
}
