namespace StructuralModelTools
{
	/// <summary>
	/// The offsets of a cross-section or an element read from an MCT file: its type and formula,
	/// the fixed displacements, and the offsets of the centroid (CG), a chosen point (CV), the
	/// eccentricity, the reference point and the shear centre (SC) at both ends along y and z.
	/// </summary>
	public class OffsetCss
	{
		public string Type { get; set; }

		public string Formula { get; set; }

		public int CheckPosition { get; set; }

		public int AlongLength { get; set; }

		public int FixedDisplacement { get; set; }

		public int FixedDisplacementType { get; set; }

		public double FixedDisplacemntXMinus { get; set; }

		public double FixedDisplacemntXPlus { get; set; }

		public double FixedDisplacemntYMinus { get; set; }

		public double FixedDisplacemntYPlus { get; set; }

		public double CGBegY { get; set; }

		public double CGBegZ { get; set; }

		public double CGEndY { get; set; }

		public double CGEndZ { get; set; }

		public double CVBegY { get; set; }

		public double CVBegZ { get; set; }

		public double CVEndY { get; set; }

		public double CVEndZ { get; set; }

		public double EccBegY { get; set; }

		public double EccBegZ { get; set; }

		public double EccEndY { get; set; }

		public double EccEndZ { get; set; }

		public double RefBegY { get; set; }

		public double RefBegZ { get; set; }

		public double RefEndY { get; set; }

		public double RefEndZ { get; set; }

		public double SCBegY { get; set; }

		public double SCBegZ { get; set; }

		public double SCEndY { get; set; }

		public double SCEndZ { get; set; }
	}
}
