using System.Collections.Generic;
using PrideZa.FemSolverAbstraction.Model;

namespace PrideZa.FemSolverAbstraction.Service
{
	/// <summary>
	/// The side that hands the solver its input files for a calculation item.
	/// </summary>
	public interface ICalculationInput
	{
		IEnumerable<CalculationInput> GetInputFiles(string calcItemId);
	}
}
