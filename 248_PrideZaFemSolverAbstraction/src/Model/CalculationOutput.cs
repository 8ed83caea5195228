using System.IO;

namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// What the FE solver gives back for one input: the zip archive of its result files, or null when
	/// no results came back.
	/// </summary>
	public class CalculationOutput
	{
		public CalcMetadata CalcMetadata { get; set; }

		public Stream OutputFile { get; set; }
	}
}
