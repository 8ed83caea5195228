namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Concrete of the American code (ACI 318).
	/// </summary>
	public interface IMatConcreteACI : IMatConcrete
	{
		/// <summary>Gets or sets the specified compressive strength f'c.</summary>
		double Fcc { get; set; }

		/// <summary>Gets or sets the characteristic compressive strength.</summary>
		double Fck { get; set; }

		/// <summary>Gets or sets the compressive strength, as the open model names it.</summary>
		double fc { get; set; }

		/// <summary>Gets or sets the ultimate compressive strain.</summary>
		double EpsCu1 { get; set; }

		/// <summary>Gets or sets the ratio of the compressive strength to the mean flexural strength.</summary>
		double FcfmRatio2 { get; set; }
	}
}
