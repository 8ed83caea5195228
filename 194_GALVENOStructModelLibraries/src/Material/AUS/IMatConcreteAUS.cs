namespace GALVENO.StructModel.Libraries.Material.AUS
{
	/// <summary>
	/// Concrete of the Australian code (AS 3600).
	/// </summary>
	public interface IMatConcreteAUS : IMatConcrete
	{
		/// <summary>Gets or sets the characteristic compressive strength f'c.</summary>
		double fc { get; set; }
	}
}
