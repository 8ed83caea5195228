using System;
using System.Collections.Generic;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.StructModel.Structure;
using GALVENO.Presenter.Presenters;

using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using AnalysisModel;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	/// <summary>
	/// arguments for commands of <see cref="ConModeler.ConnectionPlugIn.Service.Results.LoadResultsCommand"/>
	/// </summary>
	public class ResultsCommandArg : IDisposable
	{

        #region Constructor

        /// <summary>
        /// Initialize
        /// </summary>
	    public ResultsCommandArg()
	    {
	    }

        #endregion

        #region Properties

		/// <summary>
		/// Results for the drawings
		/// </summary>
		public IResultsData ResultsData { get; set; }

        /// <summary>
        /// Concrete block check results; when null the effective-area limits stay 0.
        /// </summary>
        public CheckResultsData ConnectionCheckResults { get; set; }
        
        /// <summary>
		/// Structural analysis
		/// </summary>
		public IAnalysisModel AnalysisModel { get; set; }

        /// <summary>
        /// Used for LBA and normalized deflection results; when null those views use AnalysisModel.
        /// </summary>
        public IAnalysisModel AnalysisModelForStability { get; set; }

        public ConnectionDrawingSetup DrawSetup { get; set; }

        /// <summary>
        /// When null, buckling mode 1 is shown.
        /// </summary>
        public CheckSetupData CheckSetup { get; set; }

        /// <summary>
        /// Must not be null when results are loaded, because the check limits read it without a
        /// check.
        /// </summary>
        public IConnectionSetup ConnectionAnalysisSetup { get; set; }

        /// <summary>
        /// two dimension structural members
        /// </summary>
        public IList<IMember2D> StructMembers2D { get; set; }

		/// <summary>
		/// Connection model
		/// </summary>
		public IConnectionModel ConnectionModel
		{
			get;
			set;
		}

		/// <summary>
		/// Solver results manager
		/// </summary>
		public ISolverResultManager SolverManager
		{
			get;
			set;
		}

        #endregion

		#region IDisposable Members

		private bool disposed = false;
		
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources 
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources 
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Dispose only drops references; repeated calls do nothing more.
			if (!disposed)
			{
				if (disposing) 
				{
					// Dispose managed resources
                    ResultsData = null;
                    this.AnalysisModel = null;
                    CheckSetup = null;
                    DrawSetup = null;
                    // ConnectionModel, SolverManager, ConnectionCheckResults,
                    // AnalysisModelForStability and ConnectionAnalysisSetup are not cleared here.
                    StructMembers2D = null;
				}
			}
			disposed = true;
		}

		#endregion
    }
}
