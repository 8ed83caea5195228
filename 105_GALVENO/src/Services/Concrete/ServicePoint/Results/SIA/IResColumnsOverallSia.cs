using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The forces of a column section by SIA 262 (imperfections and second order effects) over its combinations.
	/// </summary>
	public interface IResColumnsOverallSia : IResultCheckBase
	{
	}
}
