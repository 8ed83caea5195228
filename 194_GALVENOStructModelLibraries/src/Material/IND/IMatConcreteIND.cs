namespace GALVENO.StructModel.Libraries.Material.IND
{
	/// <summary>
	/// Concrete of the Indian code (IS 456).
	/// </summary>
	public interface IMatConcreteIND : IMatConcrete
	{
		/// <summary>Gets or sets the characteristic compressive strength.</summary>
		double fc { get; set; }

		/// <summary>Gets or sets the mean tensile strength.</summary>
		double fctm { get; set; }

		/// <summary>Gets or sets the design tensile strength.</summary>
		double fctd { get; set; }

		/// <summary>Gets or sets the grade, the characteristic cube strength.</summary>
		double Grade { get; set; }
	}
}
