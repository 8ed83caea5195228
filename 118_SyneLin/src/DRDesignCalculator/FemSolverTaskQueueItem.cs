using GALVENO.K2Solver;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator
{
	/// <summary>
	/// One solver task waiting in a <see cref="FemSolverQueue"/>, with what its results are read
	/// back into: the calculation case (none for the linear analysis), the key of its SLS model
	/// type (empty when it has none), the 2D model and the analysis model setup.
	/// </summary>
	public class FemSolverTaskQueueItem
	{
		public FemSolverTaskQueueItem(FemSolverServiceTask task, DRCalcCase calcCase, string modelTypeKey, IDRModel2D model, DRDAnalysisModelSetup analysisModelSetup)
		{
			Task = task;
			CalcCase = calcCase;
			ModelTypeKey = modelTypeKey;
			Model = model;
			AnalysisModelSetup = analysisModelSetup;
		}

		public FemSolverServiceTask Task { get; }

		public DRCalcCase CalcCase { get; }

		public string ModelTypeKey { get; }

		public IDRModel2D Model { get; }

		public DRDAnalysisModelSetup AnalysisModelSetup { get; }
	}
}
