/*
 * Groups the results of several analysis kinds for one member, plus an optional result storage.
 */
using GALVENO.Services.CheckResults;

namespace PrideZa.Structure.Results
{
	public class SMemberCheckResults
	{
		public SMemberCheckResults()
		{
			MNA = null;
			LBA = null;
			GMNIA = null;
			FrameNLA = null;
			FrameGMNIA = null;
			CheckResultsStorage = null;
		}
		/// <summary>
		/// Copies references to the five analysis results and leaves them all null when
		/// checkResults is null. The storage is never carried over.
		/// </summary>
		public SMemberCheckResults(SMemberCheckResults checkResults)
		{
			MNA = checkResults?.MNA;
			LBA = checkResults?.LBA;
			GMNIA = checkResults?.GMNIA;
			FrameNLA = checkResults?.FrameNLA;
			FrameGMNIA = checkResults?.FrameGMNIA;
			CheckResultsStorage = null;
		}

		public PlasticityAnalysisResults MNA
		{
			get;
			set;
		}

		public StabilityAnalysisResults LBA
		{
			get;
			set;
		}

		public PlasticityAnalysisResults GMNIA
		{
			get;
			set;
		}

		public FrameNLAAnalysisResults FrameNLA
		{
			get;
			set;
		}

		public FrameNLAAnalysisResults FrameGMNIA
		{
			get;
			set;
		}

		public ICheckResultStorage CheckResultsStorage
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the copy constructor, MemberwiseClone also keeps CheckResultsStorage. The result
		/// objects are shared, not copied.
		/// </summary>
		public SMemberCheckResults GetShallowCopy()
		{
			return MemberwiseClone() as SMemberCheckResults;
		}
	}
}
