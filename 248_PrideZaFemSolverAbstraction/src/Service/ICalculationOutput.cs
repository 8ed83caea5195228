using System.Collections.Generic;
using PrideZa.FemSolverAbstraction.Model;

namespace PrideZa.FemSolverAbstraction.Service
{
	/// <summary>
	/// The side that takes the solver's output files back for a calculation item.
	/// </summary>
	public interface ICalculationOutput
	{
		void EvaluateOutputFiles(string calcItemId, IEnumerable<CalculationOutput> outputFiles);
	}
}
