namespace GALVENO.StructModel.Libraries.Material.RUS
{
	/// <summary>
	/// Concrete of the Russian code (SP 63).
	/// </summary>
	public interface IMatConcreteRUS : IMatConcrete
	{
		/// <summary>Gets or sets the compressive strength.</summary>
		double fc { get; set; }
	}
}
