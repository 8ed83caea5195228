namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA torsion check of a section in one combination.
	/// </summary>
	public interface IResULSTorsionOneCombiSIA : IResOneCombiBase
	{
	}
}
