namespace GALVENO.StructModel.Libraries.Material.HKG
{
	/// <summary>
	/// Concrete of the Hong Kong code.
	/// </summary>
	public interface IMatConcreteHKG : IMatConcrete
	{
		/// <summary>Gets or sets the compressive strength.</summary>
		double fc { get; set; }

		/// <summary>Gets or sets the tensile strength.</summary>
		double ft { get; set; }
	}
}
