using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALVENO.K2Solver
{
    /// <summary>
    /// Runs the finite-element solver for the calculation cases of a connection.
    /// </summary>
    public interface IConFemSolverService
    {
        /// <summary>
        /// Runs the tasks one by one; each task's status tells how its run ended.
        /// </summary>
        /// <param name="solverTasks">The tasks to run.</param>
        /// <param name="silent">Whether the progress stays hidden.</param>
        Task RunAnalysis(IEnumerable<FemSolverServiceTask> solverTasks, bool silent);
    }
}
