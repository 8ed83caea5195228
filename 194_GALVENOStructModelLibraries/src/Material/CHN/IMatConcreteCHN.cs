namespace GALVENO.StructModel.Libraries.Material.CHN
{
	/// <summary>
	/// Concrete of the Chinese code (GB 50010).
	/// </summary>
	public interface IMatConcreteCHN : IMatConcrete
	{
		/// <summary>Gets or sets the design compressive strength.</summary>
		double fc { get; set; }

		/// <summary>Gets or sets the design tensile strength.</summary>
		double ft { get; set; }
	}
}
