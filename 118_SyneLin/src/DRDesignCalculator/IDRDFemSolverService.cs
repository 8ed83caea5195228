using GALVENO.K2Solver;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyneLin.DRDesignCalculator
{
	/// <summary>
	/// Service that runs solver tasks asynchronously and is disposable, so an owner that creates it
	/// must dispose it after the returned tasks complete. The silent and type arguments default to
	/// false and 0 in the task overloads.
	/// </summary>
	public interface IDRDFemSolverService : IDisposable
	{
		/// <summary>
		/// Runs analysis async for given tasks.
		/// </summary>
		/// <param name="solverTasks">IEnumerable of FemSolverServiceTask.</param>
		/// <param name="silent">Boolean if want to run silent.</param>
		/// <param name="type">number corresponding to analysis type.</param>
		/// <returns>Result of analysis.</returns>
		Task RunAnalysis(IEnumerable<FemSolverServiceTask> solverTasks, bool silent = false, int type = 0);

		/// <summary>
		/// Runs analysis async for a given task.
		/// </summary>
		/// <param name="solverTask"><see cref="FemSolverServiceTask"/></param>
		/// <param name="silent">Boolean if want to run silent.</param>
		/// <param name="type">number corresponding to analysis type.</param>
		/// <returns>Result of analysis.</returns>
		Task RunAnalysis(FemSolverServiceTask solverTask, bool silent = false, int type = 0);

		/// <summary>
		/// Runs analysis async from Queue In to Queue out.
		/// </summary>
		/// <param name="queueIn"><see cref="FemSolverQueue"/>.</param>
		/// <param name="queueOut"><see cref="FemSolverQueue"/>.</param>
		/// <param name="numberOfTask">Int number to know how many task should be done.</param>
		/// <param name="silent">Boolean if its silenced.</param>
		/// <returns>Result of analysis.</returns>
		Task RunAnalysis(FemSolverQueue queueIn, FemSolverQueue queueOut, int numberOfTask, bool silent);
	}
}
