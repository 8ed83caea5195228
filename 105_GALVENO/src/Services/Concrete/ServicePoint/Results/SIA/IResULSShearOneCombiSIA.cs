namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA shear check of a section in one combination.
	/// </summary>
	public interface IResULSShearOneCombiSIA : IResOneCombiBase
	{
	}
}
