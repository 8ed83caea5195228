namespace SyneLin.MprlModel.Material
{
	/// <summary>
	/// One row of a steel material's strength table in the library: the yield and ultimate
	/// strengths up to a thickness.
	/// </summary>
	public class MaterialStrength
	{
		public double Fy { get; set; }

		public double Fu { get; set; }

		public double MaxThickness { get; set; }

		/// <summary>A further strength of the row that its design code reads; the editors carry it over as it is.</summary>
		public double F { get; set; }
	}
}
