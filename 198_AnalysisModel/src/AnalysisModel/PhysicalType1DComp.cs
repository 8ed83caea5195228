namespace AnalysisModel
{
	/// <summary>
	/// A section property of 1D elements made of components (a composite or reinforced section, or
	/// the fibres of a bolt's shank).
	/// </summary>
	public class PhysicalType1DComp : PhysicalType1DGeneral
	{
		/// <summary>Creates an empty composed section property.</summary>
		public static PhysicalType1DComp CreateNew()
		{
			return new PhysicalType1DComp();
		}
	}
}
