namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA crack width check of a section in one combination.
	/// </summary>
	public interface IResSLSCrackWidthOneCombiSIA : IResOneCombiExtended
	{
	}
}
