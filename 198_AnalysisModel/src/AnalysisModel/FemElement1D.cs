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

		public int GetId() => Id;

		public double GetAlpha()
		{
			// the local y axis that the reference vector of z gives: y = z x x
			double yx = RefVectorY * LocalZ - RefVectorZ * LocalY;
			double yy = RefVectorZ * LocalX - RefVectorX * LocalZ;
			double yz = RefVectorX * LocalY - RefVectorY * LocalX;
			// z = x x y
			double zx = LocalY * yz - LocalZ * yy;
			double zy = LocalZ * yx - LocalX * yz;
			double zz = LocalX * yy - LocalY * yx;
			double lengthY = System.Math.Sqrt(yx * yx + yy * yy + yz * yz);
			double lengthZ = System.Math.Sqrt(zx * zx + zy * zy + zz * zz);
			if (lengthY < 1e-12 || lengthZ < 1e-12)
			{
				return 0.0;
			}

			double alongY = (OrientationX * yx + OrientationY * yy + OrientationZ * yz) / lengthY;
			double alongZ = (OrientationX * zx + OrientationY * zy + OrientationZ * zz) / lengthZ;
			if (System.Math.Abs(alongY) < 1e-12 && System.Math.Abs(alongZ) < 1e-12)
			{
				return 0.0;
			}

			return System.Math.Atan2(alongZ, alongY);
		}
	}
}
