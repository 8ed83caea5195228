namespace AnalysisModel
{
	/// <summary>
	/// The section property of 1D elements: area, shear areas, moments of inertia and the material.
	/// </summary>
	public class PhysicalType1DGeneral
	{
		public int Id { get; set; }

		public int MaterialId { get; set; }

		public double A { get; set; }

		public double Ay { get; set; }

		public double Az { get; set; }

		public double Ix { get; set; }

		public double Iy { get; set; }

		public double Iz { get; set; }
	}
}
