namespace PrideZa.Structure.Results
{
    using System.Collections.Generic;

	using AnalysisModel;
	using GALVENO.Results.Presenter;
	using GALVENO.Results;
	using GALVENO.Services.CheckResults;
	using GALVENO.StructModel.Structure;

	/// <summary>
	/// FEM analysis results
	/// </summary>
	public class FemResults
	{
		/// <summary>
		/// Gets solver status
		/// </summary>
		public ISolverStatus SolverStatus { get; internal set; }

		/// <summary>
		/// Gets analysis model
		/// </summary>
		public IAnalysisModel AnalysisModel { get; set; }

		/// <summary>
		/// Gets results data
		/// </summary>
		public IResultsData ResultsData { get; internal set; }

		/// <summary>
		/// Gets solver manager
		/// </summary>
		public ISolverResultManager SolverManager { get; internal set; }

		/// <summary>
		/// Gets members
		/// </summary>
		public IList<IMember2D> StructMembers2D { get; internal set; }

		/// <summary>
		/// Gets MNA NAS directories
		/// </summary>
		public IDictionary<int, string> MnaNasDirectories { get; internal set; }

		/// <summary>
		/// Gets LBA NAS directories
		/// </summary>
		public IDictionary<int, string> LbaNasDirectories { get; internal set; }

		/// <summary>
		/// Gets gmnia NAS directories
		/// </summary>
		public IDictionary<int, string> GmniaNasDirectories { get; internal set; }

		/// <summary>
		/// Gets results of internal forces
		/// </summary>
		public IList<ICheckResult1DKey> IntegratedInternalForces { get; internal set; }


        /// <summary>
        /// Full analysis model of frame
        /// </summary>
        public IAnalysisModel AnalysisModelFrame { get; set; }

        /// <summary>
        /// Full analysis model of frame with effects of 2nd order analysis
        /// </summary>
        public IAnalysisModel AnalysisModelFrameNLA { get; set; }

        /// <summary>
        /// Imported analysis model
        /// </summary>
        public IAnalysisModel AnalysisModelImported { get; set; }

        /// <summary>
        /// Frame linear NAS dir
        /// </summary>
        public IDictionary<int, string> FrameLinNasDirectories { get; internal set; }

        /// <summary>
        /// Imported NAS dir
        /// </summary>
        public IDictionary<int, string> ImpNasDirectories { get; internal set; }

        /// <summary>
        /// Frame non linear NAS dir
        /// </summary>
        public IDictionary<int, string> FrameNlaNasDirectories { get; internal set; }

        /// <summary>
        /// Frame gmnia NAS dir
        /// </summary>
        public IDictionary<int, string> FrameGmniaNasDirectories { get; internal set; }

        /// <summary>
        /// Load case name
        /// </summary>
        public string LoadCaseName { get; set; }

        /// <summary>
        /// Imported linear results flag
        /// </summary>
        public bool ImportedLinResults { get; set; }

        // The result providers that 020's CloseProjectAction disposes when a project is closed: what
        // they provide is in no file, and nothing in this version fills them, so they stay null.

        /// <summary>
        /// Gets the dynamic results provider
        /// </summary>
        public System.IDisposable CBDynProvider { get; internal set; }

        /// <summary>
        /// Gets the decks results provider
        /// </summary>
        public System.IDisposable DecksProvider { get; internal set; }

        /// <summary>
        /// Gets the local effects results provider
        /// </summary>
        public System.IDisposable LocalEffectsProvider { get; internal set; }

        /// <summary>
        /// Gets the section internal forces provider
        /// </summary>
        public System.IDisposable SectionInternalForcesProvider { get; internal set; }
    }
}
