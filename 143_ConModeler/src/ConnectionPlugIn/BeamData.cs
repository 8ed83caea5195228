using SyneLin.WsLib;
using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A member of a connection. Data holds the member's segment parameters as SegmentLibCmd
	/// writes them (ids of SegmentLibCmd.myID).
	/// </summary>
	[DataContract]
	public class BeamData
	{
		// SegmentLibCmd.myID.insertPoint, .BeamSegmentModelType and .ConnectedBy
		private const int InsertPointId = 7;

		private const int ModelTypeId = 8;

		private const int ConnectedById = 26;

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public bool IsBearing { get; set; }

		[DataMember]
		public bool Deactive { get; set; }

		[DataMember]
		public LibItemData Data { get; set; }

		public BeamSegmentModelType ModelType
		{
			get { return Data.ReadEnum<BeamSegmentModelType>(ModelTypeId); }
		}

		/// <summary>Where the member is inserted (its start, centre or end), as its segment data says.</summary>
		public SegInsertPointType InsertPoint
		{
			get { return Position(Data, InsertPointId); }
		}

		/// <summary>
		/// Copies every field; Data is cloned, not shared.
		/// </summary>
		public static void Copy(BeamData from, BeamData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.CommandId = from.CommandId;
			to.IsBearing = from.IsBearing;
			to.Deactive = from.Deactive;
			to.Data = from.Data?.Clone();
		}

		/// <summary>
		/// A member inserted at its centre runs through the connection.
		/// </summary>
		public static bool IsContinuous(BeamData beam)
		{
			return Position(beam.Data, InsertPointId) == SegInsertPointType.Center;
		}

		/// <summary>
		/// True when the member meets the connection with its end point: a member not inserted at
		/// its centre whose segment data says End, either as its insert point or, as SegmentLibCmd
		/// keeps an end given by the member's axes, in ConnectedBy (hidden and not read for a
		/// member inserted at its centre, which runs through the connection).
		/// </summary>
		public static bool IsConnectedByEndPoint(BeamData beam)
		{
			SegInsertPointType insertPoint = Position(beam.Data, InsertPointId);
			if (insertPoint == SegInsertPointType.Center)
			{
				return false;
			}
			return insertPoint == SegInsertPointType.End || Position(beam.Data, ConnectedById) == SegInsertPointType.End;
		}

		private static SegInsertPointType Position(LibItemData data, int id)
		{
			if (data == null || !data.TryReadEnum(id, out SegInsertPointType value))
			{
				return SegInsertPointType.Start;
			}
			return value & SegInsertPointType.PositionMask;
		}
	}
}
