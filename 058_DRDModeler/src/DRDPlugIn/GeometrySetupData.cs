using System;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the geometry scene draws: the grid, supports, solver data, reinforcement, the cut line,
	/// the filled region and the actual item (its id and command). The client keeps the same values
	/// by name (GeometrySetupDataWr).
	/// </summary>
	[DataContract]
	public class GeometrySetupData
	{
		[DataMember]
		public bool DrawGrid { get; set; }

		[DataMember]
		public bool DrawSupports { get; set; }

		[DataMember]
		public bool DrawSolverData { get; set; }

		[DataMember]
		public bool DrawReinforcement { get; set; }

		[DataMember]
		public bool DrawCutLine { get; set; }

		[DataMember]
		public bool FillRegion { get; set; }

		[DataMember]
		public int ActualItemId { get; set; }

		[DataMember]
		public Guid ActualItemCommandId { get; set; }

		[DataMember]
		public ActualItemDrawingType ActualItemDrawingType { get; set; }
	}
}
