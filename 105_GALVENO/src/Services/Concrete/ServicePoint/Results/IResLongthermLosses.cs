using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The long-term losses of prestress of a section.
	/// </summary>
	public interface IResLongthermLosses : IResultCheckBase
	{
	}
}
