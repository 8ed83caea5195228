namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA shear check of a section in one combination.
	/// </summary>
	public interface IResULSShearOneCombiSIA : IResOneCombiBase
	{
		/// <summary>Gets the design shear force.</summary>
		double ved { get; }
	}
}
