using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A bar element of the analysis model between two nodes: its kind, physical type, end offsets and
	/// local axes.
	/// </summary>
	public class FemElement1D : IFemElement1D
	{
		public FemElement1D()
			: this(FemElement1DType.Beam)
		{
		}

		public FemElement1D(FemElement1DType type)
		{
			Type = type;
		}

		public static FemElement1D Create(FemElement1DType type)
		{
			return new FemElement1D(type);
		}

		public int Id { get; set; }

		public int Mark { get; set; }

		public int BeginNodeId { get; set; }

		public int EndNodeId { get; set; }

		public double Length { get; set; }

		public FemElement1DType Type { get; }

		public int PhysicalTypeId { get; set; }

		public ISegment3D Segment { get; set; }

		public double BeginOffsetX { get; set; }

		public double BeginOffsetY { get; set; }

		public double BeginOffsetZ { get; set; }

		public double EndOffsetX { get; set; }

		public double EndOffsetY { get; set; }

		public double EndOffsetZ { get; set; }

		public double RefVectorX { get; set; }

		public double RefVectorY { get; set; }

		public double RefVectorZ { get; set; }

		public double OrientationX { get; set; }

		public double OrientationY { get; set; }

		public double OrientationZ { get; set; }

		public double LocalX { get; set; }

		public double LocalY { get; set; }

		public double LocalZ { get; set; }
	}
}
