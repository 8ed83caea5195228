namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// One row of a relaxation-in-time table: the relaxation reached at a time, relative to the
	/// final relaxation.
	/// </summary>
	public interface IRatioDeltatTable
	{
		/// <summary>The time since stressing.</summary>
		double Deltat { get; set; }

		/// <summary>The relaxation reached at <see cref="Deltat"/>, as a part of the final relaxation.</summary>
		double RelativeRelaxation { get; set; }
	}
}
