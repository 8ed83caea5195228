using System.Threading.Tasks;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.ServiceTypes.CalculationControl;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The calculation of the checks of a project's sections by one design code.
	/// </summary>
	public interface IConcSectionCalcService
	{
		/// <summary>Checks each extreme of the chosen sections and keeps the results, reporting each step to the status.</summary>
		Task Run(ICalculationStatus status, CalculatorManager calculatorManager, SectionSelection sectionSelection, SingleCheckProjectResults results);
	}
}
