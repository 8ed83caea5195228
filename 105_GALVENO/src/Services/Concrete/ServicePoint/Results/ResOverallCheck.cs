using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	using CheckResult = GALVENO.Results.Checks.CheckResult;

	/// <summary>
	/// The overall check of a section: the results of its single checks (capacity, shear, crack
	/// width, ...) side by side. The governing check is a failed one first, then the one of the
	/// greatest check value; the overall outcome is the worst of theirs. An envelope of several
	/// sections' overall checks keeps for each kind of check the result of the greatest check value.
	/// </summary>
	public class ResOverallCheck : IResultCheckBase
	{
		private readonly List<IResultCheckBase> results = new List<IResultCheckBase>();

		/// <summary>
		/// The single checks' results, in the order they were added.
		/// </summary>
		public IList<IResultCheckBase> OverallList => results;

		/// <summary>
		/// The results of every combination of the single checks: a check listing its combinations
		/// gives them all, a check of one combination gives itself.
		/// </summary>
		public IEnumerable<IResOneCombiBase> AllAvailableResult =>
			results.SelectMany(r => r is IResListChecks list ? list.CombiResults : r is IResOneCombiBase combi ? new[] { combi } : Enumerable.Empty<IResOneCombiBase>());

		/// <summary>
		/// Whether every single check has been calculated.
		/// </summary>
		public bool IsAllCalculated => results.All(r => r.Result != CheckResult.NotCalculated);

		/// <summary>
		/// The single check that governs, among those calculated: a failed one before one that passes,
		/// then the greatest check value (as a list of checks picks its extreme combination); null when
		/// none is calculated.
		/// </summary>
		public IResultCheckBase ExtremeCheck => results
			.Where(r => r.Result != CheckResult.NotCalculated && r.Result != CheckResult.Skipped)
			.OrderByDescending(r => CheckResultHelper.IsFailed(r.Result) ? 1 : 0)
			.ThenByDescending(r => r.CheckValue)
			.FirstOrDefault();

		public double CheckValue => ExtremeCheck?.CheckValue ?? 0d;

		public double LimitCheckValue => ExtremeCheck?.LimitCheckValue ?? 0d;

		/// <summary>
		/// The worst outcome of the single checks: an error before a failure with a warning, a failure,
		/// a pass with a warning and a pass; not calculated when there is none.
		/// </summary>
		public CheckResult Result
		{
			get
			{
				CheckResult worst = CheckResult.NotCalculated;
				foreach (IResultCheckBase result in results)
				{
					if (Rank(result.Result) > Rank(worst))
					{
						worst = result.Result;
					}
				}

				return worst;
			}
		}

		public Guid CalculatorId { get; set; }

		/// <summary>
		/// The kind of the governing single check (None while none is calculated).
		/// </summary>
		public CalculationType Check => ExtremeCheck?.Check ?? CalculationType.None;

		/// <summary>
		/// The nonconformities of all the single checks.
		/// </summary>
		public INonConformityInSection NonConformityInSection
		{
			get
			{
				var all = new NonConformityInSection();
				foreach (IResultCheckBase result in results.Where(r => r.NonConformityInSection != null))
				{
					all.AddNonConformity(result.NonConformityInSection);
				}

				return all;
			}
		}

		/// <summary>
		/// Adds single checks' results.
		/// </summary>
		public void AddResults(IEnumerable<IResultCheckBase> checks)
		{
			results.AddRange(checks.Where(c => c != null));
		}

		/// <summary>
		/// The envelope of several overall checks: for each kind of single check (its type and its
		/// calculator) the result of the greatest check value.
		/// </summary>
		public static ResOverallCheck CreateEnvelopeOverallCheck(IEnumerable<ResOverallCheck> overallChecks)
		{
			var envelope = new ResOverallCheck();
			var kinds = new List<IResultCheckBase>();
			foreach (ResOverallCheck overall in overallChecks.Where(o => o != null))
			{
				foreach (IResultCheckBase result in overall.results)
				{
					int index = kinds.FindIndex(k => k.GetType() == result.GetType() && k.CalculatorId == result.CalculatorId);
					if (index < 0)
					{
						kinds.Add(result);
					}
					else if (result.CheckValue > kinds[index].CheckValue)
					{
						kinds[index] = result;
					}
				}
			}

			envelope.AddResults(kinds);
			return envelope;
		}

		private static int Rank(CheckResult result)
		{
			switch (result)
			{
				case CheckResult.Ok:
					return 1;
				case CheckResult.OkWithWarning:
					return 2;
				case CheckResult.Fail:
				case CheckResult.NotOKLimitCurve:
					return 3;
				case CheckResult.FailedWarning:
					return 4;
				case CheckResult.Error:
					return 5;
				default:
					return 0;
			}
		}
	}
}
