using System.IO;

namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// One input file for the FE solver (the analysis model written for one load case), with what it belongs to.
	/// The stream is handed over open: whoever takes the input disposes it.
	/// </summary>
	public class CalculationInput
	{
		public CalcMetadata CalcMetadata { get; set; }

		public Stream InputFile { get; set; }
	}
}
