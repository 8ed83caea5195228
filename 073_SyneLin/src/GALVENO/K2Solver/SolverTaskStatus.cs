using System;

namespace GALVENO.K2Solver
{
    /// <summary>
    /// How far the solver has got with one task; the runner sets it, the callers test it for a failed run.
    /// </summary>
    public class SolverTaskStatus
    {
        /// <summary>
        /// The states of a solver task.
        /// </summary>
        [Flags]
        public enum StatusFlags
        {
            None = 0,
            InProgress = 1,
            Succeeded = 2,
            Failed = 4
        }

        /// <summary>
        /// The flag the callers test to find a task whose solver failed.
        /// </summary>
        public const StatusFlags Error = StatusFlags.Failed;

        /// <summary>
        /// Gets or sets the state of the task; a new task has not started.
        /// </summary>
        public StatusFlags CurrentStatus { get; set; }
    }
}
