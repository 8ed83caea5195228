namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA deflection check of a section in its SLS combinations, per combination.
	/// </summary>
	public interface IResSLSDeflectionSIA : IResListChecks
	{
	}
}
