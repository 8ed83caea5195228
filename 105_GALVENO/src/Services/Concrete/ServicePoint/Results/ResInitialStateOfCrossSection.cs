namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The initial state of a section (before its long-term effects) over its combinations; the codes' results derive from it.
	/// </summary>
	public class ResInitialStateOfCrossSection : ResListChecks, IResInitialStateOfCrossSection
	{
	}
}
