namespace AnalysisModel
{
	/// <summary>
	/// The section property of the 1D elements of a structural member, filled value by value.
	/// </summary>
	public class PhysicalType1D : PhysicalType1DGeneral
	{
		public string Label { get; set; }

		/// <summary>
		/// The id of the structural item (the stiffness) the property was made from.
		/// </summary>
		public int StructuralId { get; set; }

		public static PhysicalType1D CreateNew()
		{
			return new PhysicalType1D();
		}

		public void AddSectionArea(double area)
		{
			A = area;
		}

		public void AddShearAreaY(double shearArea)
		{
			Ay = shearArea;
		}

		public void AddShearAreaZ(double shearArea)
		{
			Az = shearArea;
		}

		public void AddMomentOfInertiaT(double torsionalMomentOfInertia)
		{
			Ix = torsionalMomentOfInertia;
		}

		public void AddMaterialID(int materialId)
		{
			MaterialId = materialId;
		}
	}
}
