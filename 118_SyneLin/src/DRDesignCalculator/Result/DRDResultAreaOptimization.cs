using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result of the reinforcement area optimization: the normalized values of the optimization's
	/// constraints, read from the model's result directory. The constraints are those the
	/// dispatcher puts into the optimization model: one displacement constraint for the model and
	/// one stress (sigma) constraint per group of optimized bars, over the list of the group's
	/// bonded elements.
	/// </summary>
	public class DRDResultAreaOptimization : DRDResult
	{
		public DRDResultAreaOptimization(DRDResultProvider resultProvider, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
			: base(resultProvider, analysisModel, nonconformities)
		{
		}

		public override string GetResultDir()
		{
			return this.AnalysisModel.ResultsPath;
		}

		/// <summary>
		/// The optimization ends in one state: the constraints hold one value each.
		/// </summary>
		protected override int GetNumIndexes()
		{
			return 1;
		}

		/// <summary>
		/// Ids of the model's displacement constraints.
		/// </summary>
		public IEnumerable<int> GetAreaOptimizationRelativeLoads()
		{
			if (this.AnalysisModel == null)
			{
				return Enumerable.Empty<int>();
			}

			return this.AnalysisModel.DisplacementConstraints.Select(c => c.Id).ToList();
		}

		/// <summary>
		/// Ids of the stress constraints over the elements of the bar: the constraints whose
		/// element list holds one of the elements made for the bar (found by the bar's name).
		/// </summary>
		public IEnumerable<int> GetAreaOptimizationRelativeLoads(IReinforcement2D reinforcement)
		{
			if (this.AnalysisModel == null || reinforcement == null
				|| !this.AnalysisModel.MemberElements.TryGetValue(reinforcement.Name, out var barElements))
			{
				return Enumerable.Empty<int>();
			}

			var elementIds = new HashSet<int>(barElements.Select(e => e.Id));
			var listIds = new HashSet<int>(this.AnalysisModel.ElementsLists
				.Where(l => l.ElementIds.Any(elementIds.Contains))
				.Select(l => l.Id));

			return this.AnalysisModel.OptimizationConstraints.OfType<OptimizationSigmaConstraint>()
				.Where(c => listIds.Contains(c.ElementsListId))
				.Select(c => c.Id)
				.ToList();
		}

		/// <summary>
		/// The constraint results of the given constraints; with <paramref name="tendonNumber"/>
		/// zero or more only the result of that step is taken, with -1 every step.
		/// </summary>
		public IEnumerable<ResultConstraint> GetResultConstraint(ResultConstraintReader.ResultType resultType, IEnumerable<int> constraintIds, int tendonNumber = -1)
		{
			if (this.AnalysisModel == null || constraintIds == null)
			{
				return null;
			}

			var results = new List<ResultConstraint>();
			using (var reader = new ResultConstraintReader(resultType, this.AnalysisModel, GetNumIndexes()))
			{
				foreach (int id in constraintIds)
				{
					results.AddRange(reader.ReadConstraints(id).Where(c => tendonNumber < 0 || c.Index == tendonNumber));
				}
			}

			return results;
		}
	}
}
