using System.Collections.Concurrent;

namespace SyneLin.DRDesignCalculator
{
	/// <summary>
	/// The solver tasks that the model provider prepares and the solver service runs, in order; it
	/// may be filled and emptied from different threads.
	/// </summary>
	public class FemSolverQueue : ConcurrentQueue<FemSolverTaskQueueItem>
	{
	}
}
