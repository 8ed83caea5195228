using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A check of a section over its combinations. Its check value, limit and outcome are the
	/// decisive combination's; its findings are those of all combinations.
	/// </summary>
	public class ResListChecks : IResListChecks
	{
		public List<IResOneCombiBase> CombiResults { get; } = new List<IResOneCombiBase>();

		/// <summary>
		/// Gets the kinds of combination the check needs, each marked true where no combination of
		/// that kind was input (see <see cref="CombinationValidatorHelper"/>).
		/// </summary>
		public Dictionary<CombinationType, bool> NotInputCombinations { get; } = new Dictionary<CombinationType, bool>();

		public IResOneCombiBase ExtremeCombi => this.CombiResults.OrderByDescending(c => CheckResultHelper.IsFailed(c.Result) ? 1 : 0).ThenByDescending(c => c.CheckValue).FirstOrDefault();

		public double CheckValue => this.ExtremeCombi?.CheckValue ?? 0.0;

		public double LimitCheckValue => this.ExtremeCombi?.LimitCheckValue ?? 0.0;

		public CheckResult Result => this.ExtremeCombi?.Result ?? CheckResult.NotCalculated;

		/// <summary>Gets the kind of check the list belongs to, that of its decisive combination (None while it has none).</summary>
		public CalculationType Check => this.ExtremeCombi?.Check ?? CalculationType.None;

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection
		{
			get
			{
				var all = new NonConformityInSection();
				foreach (IResOneCombiBase combi in this.CombiResults)
				{
					all.AddNonConformity(combi.NonConformityInSection);
				}

				return all;
			}
		}

		/// <summary>The result in the combination checked at the angle (radians); with no angle, the decisive one.</summary>
		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle)
		{
			if (checkAngle == null)
			{
				return this.ExtremeCombi;
			}

			return this.CombiResults.Where(c => c.CheckAngle.HasValue && System.Math.Abs(c.CheckAngle.Value - checkAngle.Value) < 1e-6).OrderByDescending(c => c.CheckValue).FirstOrDefault() ?? this.ExtremeCombi;
		}

		public IResOneCombiBase GetCombiAccAngle(double? checkAngle, CalculationType? type = null)
		{
			if (type == null)
			{
				return this.GetCombiResultAccAngle(checkAngle);
			}

			return this.CombiResults.Where(c => c.Check == type.Value && (checkAngle == null || (c.CheckAngle.HasValue && System.Math.Abs(c.CheckAngle.Value - checkAngle.Value) < 1e-6))).OrderByDescending(c => c.CheckValue).FirstOrDefault();
		}

		public IResOneCombiBase GetCombiAccId(int id)
		{
			return this.CombiResults.FirstOrDefault(c => c.Id == id);
		}

		/// <summary>Adds the results of combinations (those of several extremes merged into one check).</summary>
		public void AddCombiResults(IEnumerable<IResOneCombiBase> combiResults)
		{
			this.CombiResults.AddRange(combiResults);
		}
	}
}
