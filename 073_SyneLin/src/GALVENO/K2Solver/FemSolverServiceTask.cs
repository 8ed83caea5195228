namespace GALVENO.K2Solver
{
    /// <summary>
    /// One run of the finite-element solver: the input file of a calculation case and what the
    /// runner reports back about it.
    /// </summary>
    public class FemSolverServiceTask
    {
        public FemSolverServiceTask()
        {
            SolverTaskStatus = new SolverTaskStatus();
        }

        /// <summary>
        /// Gets or sets the id of the calculation case (load case) the input file is for.
        /// </summary>
        public int CalcCaseId { get; set; }

        /// <summary>
        /// Gets or sets the name of the calculation case, shown in the progress.
        /// </summary>
        public string CalcCaseDescription { get; set; }

        /// <summary>
        /// Gets or sets the name of the structure (connection) being solved, shown in the progress.
        /// </summary>
        public string StructureDescription { get; set; }

        /// <summary>
        /// Gets or sets the solver's input file.
        /// </summary>
        public string SolverInputFile { get; set; }

        /// <summary>
        /// Gets or sets whether the input file is encrypted.
        /// </summary>
        public bool Encrypted { get; set; }

        /// <summary>
        /// Gets the state of the run.
        /// </summary>
        public SolverTaskStatus SolverTaskStatus { get; private set; }

        /// <summary>
        /// Gets or sets whether the run only updates the analysis model.
        /// </summary>
        public bool UpdateModelOnly { get; set; }

        /// <summary>
        /// Gets or sets the id of the model the results belong to.
        /// </summary>
        public int ModelId { get; set; }

        /// <summary>
        /// Gets or sets the batch file that starts the solver.
        /// </summary>
        public string BatchFilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the name of the task, shown in the progress.
        /// </summary>
        public string TaskName { get; set; }
    }
}
