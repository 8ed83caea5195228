using System.Collections.Generic;


namespace PrideZa.Structure.Results
{
	public class Results
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Results"/> class.
		/// </summary>
		public Results() { }

		/// <summary>
		/// Gets or sets the <see cref="FemResults"/>.
		/// </summary>
		public Structure.Results.FemResults FemResults { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="SMemberCheckResults"/>.
		/// </summary>
		public Structure.Results.SMemberCheckResults CheckResults { get; set; }

		public IRcsCheckResults RcsResults { get; set; }

		/// <summary>
		/// The member check's results under the name 020's CloseProjectAction and 051's results views read
		/// them by.
		/// </summary>
		public Structure.Results.SMemberCheckResults SMemberCheckResults
		{
			get { return CheckResults; }
			set { CheckResults = value; }
		}

		/// <summary>
		/// The reinforced-concrete check's results under the name 051's member module reads and clears
		/// them by.
		/// </summary>
		public IRcsCheckResults RcsCheckResults
		{
			get { return RcsResults; }
			set { RcsResults = value; }
		}

		/// <summary>
		/// The copy shares FemResults, CheckResults and RcsResults with this instance, so changing
		/// an object reached through either copy is seen by both; only reassigning a property
		/// affects one copy alone.
		/// </summary>
		public Results GetShallowCopy()
		{
			// MemberwiseClone returns this object's own runtime type, so the cast yields a
			// non-null Results even when called on a subclass.
			return MemberwiseClone() as Results;
		}
	}

    /// <summary>
    /// Plasticity Analysis Results
    /// </summary>
    public class PlasticityAnalysisResults
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlasticityAnalysisResults"/> class.
        /// </summary>
        public PlasticityAnalysisResults()
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="AnalysisResult"/>.
        /// </summary>
        public Dictionary<int, AnalysisResult> Analysis { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="PlateResult"/>.
        /// </summary>
        public Dictionary<int, PlateResult> Plates { get; set; }
    }

    public class AnalysisResult
    {
        /// <summary>
        /// The load case id is set only here and cannot change afterwards, so create a new instance
        /// to describe another load case.
        /// </summary>
        public AnalysisResult(int loadCaseId)
        {
            LoadCaseId = loadCaseId;
        }

        public int LoadCaseId { get; }

        public double AppliedLoadPercentage { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Reactions plus applied loads; zero where the check sums none (GMNIA, a singular case).
        /// </summary>
        public CI.Geometry3D.Vector3D Sum { get; set; } = new CI.Geometry3D.Vector3D();
    }

    public class PlateResult
    {
        public PlateResult()
        {
        }

        public int Id { get; set; }
        public Dictionary<int, double> Strains { get; set; }
        public Dictionary<int, double> Stresses { get; set; }
    }

    /// <summary>
    /// Adds no members to Dictionary&lt;int, double&gt;; it only gives that type a distinct name.
    /// </summary>
    public class EigenArray : Dictionary<int, double>
    {

    }
}
