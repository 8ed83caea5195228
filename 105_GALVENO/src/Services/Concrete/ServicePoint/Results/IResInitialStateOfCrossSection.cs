namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The initial state of a section (before its long-term effects) over its combinations.
	/// </summary>
	public interface IResInitialStateOfCrossSection : IResListChecks
	{
	}
}
