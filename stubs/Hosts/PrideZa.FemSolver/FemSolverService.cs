// Stand-in for the FE solver (the K2 solver process and its native CrossSectionF64.dll), which is not in the
// tree. It takes the input files that the calculation item hands over (the analysis model written for each
// load case), runs no analysis and gives back, for each of them, an output without a result file: what the
// solver answers when no results come back. It makes up no result.
using System.Collections.Generic;
using System.IO;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.FemSolverAbstraction.Service;

namespace PrideZa.FemSolver
{
	public class FemSolverService
	{
		/// <summary>
		/// Solves one calculation item: reads each of its input files to the end (and lets it go), then hands the
		/// outputs, one for each input and without a result file, to the output side.
		/// </summary>
		public void Calculate(string calcItemId, ICalculationInput input, ICalculationOutput output)
		{
			var outputs = new List<CalculationOutput>();
			IEnumerable<CalculationInput> inputs = input.GetInputFiles(calcItemId);
			if (inputs != null)
			{
				foreach (CalculationInput calculationInput in inputs)
				{
					if (calculationInput.InputFile != null)
					{
						using (Stream model = calculationInput.InputFile)
						{
							model.CopyTo(Stream.Null);
						}
					}
					outputs.Add(new CalculationOutput { CalcMetadata = calculationInput.CalcMetadata, OutputFile = null });
				}
			}
			output.EvaluateOutputFiles(calcItemId, outputs);
		}
	}
}
