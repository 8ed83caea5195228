using System.Collections.Generic;

namespace SyneLin.OpenModel.Parameters
{
	public class AnchorParam : BoltParam
	{
		public List<int> Counts { get; set; } = new List<int>();
		public CoordinateSystemMethod CoordinateSystem { get; set; }
		public PositionRelatedTo RowsPosition { get; set; }
		public PositionRelatedTo ColsPosition { get; set; }
		public PolarInputType PolarInput { get; set; }
		public PositionRelatedTo PolarPosition { get; set; }
		public BoltShearType BoltInteraction { get; set; }
		public NumberGroups RowsNegative { get; set; }
		public NumberGroups ColsNegative { get; set; }
		public GridType RowsGridType { get; set; }
		public GridType ColsGridType { get; set; }
		public double Length { get; set; }
		public AnchorType AnchorTypeData { get; set; }
		public double AnchorTypeSize { get; set; }
	}
}
