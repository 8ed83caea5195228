namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA check of the interaction of shear, torsion and bending in one combination.
	/// </summary>
	public interface IResULSInteractionOneCombiSIA : IResOneCombiBase
	{
	}
}
