using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The initial state of a section: its stresses and strains before its loads of the time axis act.
	/// </summary>
	public interface IResInitialStateOfCrossSection : IResultCheckBase
	{
	}
}
