using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// The summary of a member's check results that the module's save command writes beside the
	/// model (the project manager's member items read it back): the plate stress check of the MNA,
	/// the internal stability of the GMNIA, each by its governing load case, and the buckling
	/// analysis' lowest critical load factor. Null when no check has run.
	/// </summary>
	public static class SummaryResultsFactory
	{
		public static SummaryResults Create(SMemberCheckResults checkResults, AppStatePersistent settings, IEnumerable<IDesignMemberInSubStructure> members)
		{
			if (checkResults == null || (checkResults.MNA == null && checkResults.GMNIA == null && checkResults.LBA == null))
			{
				return null;
			}

			// The load cases' names and the plates' names, materials and limits are the generated model's, which these arguments don't carry: the rows go without them.
			SummaryResults summary = new SummaryResults();
			summary.IsCheckPlateResults = checkResults.MNA?.Analysis != null;
			summary.PlateStress = Governing(checkResults.MNA);
			summary.IsInternalStabilityResults = checkResults.GMNIA?.Analysis != null;
			summary.InternalStability = Governing(checkResults.GMNIA);
			if (checkResults.LBA?.EigenValues != null)
			{
				summary.BucklingAnalysisDone = true;
				summary.MinCriticalLoadFactor = checkResults.LBA.EigenValues.Values.Select(factors => factors.Values.FirstOrDefault()).DefaultIfEmpty(0.0).Min();
			}

			return summary;
		}

		private static AnalysisItemData Governing(PlasticityAnalysisResults results)
		{
			if (results?.Analysis == null)
			{
				return null;
			}

			return AnalysisItemDataBuilder.Create(results.Analysis.Values, results.Analysis.Keys.ToDictionary(id => id, id => string.Empty)).Extreme();
		}
	}
}
