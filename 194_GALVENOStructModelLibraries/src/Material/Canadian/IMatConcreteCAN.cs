namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Concrete of the Canadian code (CSA A23.3).
	/// </summary>
	public interface IMatConcreteCAN : IMatConcrete
	{
		/// <summary>Gets or sets the specified compressive strength f'c.</summary>
		double fc { get; set; }
	}
}
