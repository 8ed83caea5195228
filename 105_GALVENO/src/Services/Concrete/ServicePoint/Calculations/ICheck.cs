using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// One check of a reinforced section: calculated for the section, loads and member data given.
	/// </summary>
	public interface ICheck
	{
		/// <summary>Calculates the check; the result is the check's own result type.</summary>
		IResultCheckBase Calculate(CalculationInputParam param);
	}
}
