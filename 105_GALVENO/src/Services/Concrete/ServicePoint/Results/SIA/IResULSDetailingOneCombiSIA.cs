namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA detailing check of a section in one combination.
	/// </summary>
	public interface IResULSDetailingOneCombiSIA : IResOneCombiBase
	{
	}
}
