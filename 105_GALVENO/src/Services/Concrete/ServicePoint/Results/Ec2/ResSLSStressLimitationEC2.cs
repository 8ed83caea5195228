using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The stress limitation of a section under its SLS combinations (EN 1992-1-1 7.2): the check
	/// under short-term and long-term loading, and that of a staged section; each part is a check
	/// of its own over its combinations.
	/// </summary>
	public class ResSLSStressLimitationEC2 : ResListChecks
	{
		/// <summary>Gets or sets the kind of the check.</summary>
		public TypeSLSLimitStressCheck TypeCheck { get; set; }

		/// <summary>Gets or sets the check under short-term loading (null where it is not made).</summary>
		public ResSLSStressLimitationEC2 ShortStressLimitation { get; set; }

		/// <summary>Gets or sets the check under long-term loading (null where it is not made).</summary>
		public ResSLSStressLimitationEC2 LongStressLimitation { get; set; }

		/// <summary>Gets or sets the check of a staged section (null for a section of one stage).</summary>
		public ResSLSStressLimitationEC2 StageStressLimitation { get; set; }

		/// <summary>Gets the decisive combination's result.</summary>
		public ResSLSStressLimitationOneCombiEC2 StressLimitationExtremeCombi => this.ExtremeCombi as ResSLSStressLimitationOneCombiEC2;

		/// <summary>Gets the forces of the decisive combination.</summary>
		public InternalForce Fd => this.ExtremeCombi?.Fd;

		/// <summary>Gets the angle at which the decisive combination is checked (null where the check is not made at an angle).</summary>
		public double? CheckAngle => this.ExtremeCombi?.CheckAngle;

		/// <summary>Gets the kind of the decisive combination.</summary>
		public CombinationType CombiType => this.ExtremeCombi?.CombiType ?? default(CombinationType);

		/// <summary>Gets the section's extreme results in the decisive combination.</summary>
		public GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS Extremes => this.StressLimitationExtremeCombi?.Extremes;

		/// <summary>Gets the number of the decisive point (fibre, bar or tendon) of the decisive combination.</summary>
		public int Index => this.DecisivePoint?.PointIndex ?? 0;

		/// <summary>Gets the number of the concrete component that holds the decisive fibre.</summary>
		public int ComponentIndex => this.StressLimitationExtremeCombi?.CheckComponentWithExtremePoint?.Index ?? 0;

		/// <summary>Gets the stress in the decisive point.</summary>
		public double Stress => this.DecisivePoint?.Stress ?? 0.0;

		/// <summary>Gets the limit stress in the decisive point.</summary>
		public double LimitStress => this.DecisivePoint?.LimStress ?? 0.0;

		/// <summary>Gets the combinations' results whose extreme point of the component kind (the concrete: complete, the reinforcement: Steel, or Tendon) is checked.</summary>
		public IEnumerable<ResSLSStressLimitationOneCombiEC2> ListOfResultExtremeCombinationPoints(CssCompModelAttribute component, NationalAnnexCode annexCode)
		{
			// Each combination was checked under the annex the caller names, so the annex does not narrow the list.
			return this.CombiResults.OfType<ResSLSStressLimitationOneCombiEC2>().Where(c => ExtremePoint(c, component) != null);
		}

		/// <summary>Gets the combinations' results that have a decisive concrete fibre.</summary>
		public IEnumerable<ResSLSStressLimitationOneCombiEC2> DecisiveConcreteFibers => this.CombiResults.OfType<ResSLSStressLimitationOneCombiEC2>().Where(c => c.DecisiveConcreteFiber != null);

		private ResultCheckPoint DecisivePoint
		{
			get
			{
				ResSLSStressLimitationOneCombiEC2 combi = this.StressLimitationExtremeCombi;
				if (combi == null)
				{
					return null;
				}

				switch (this.TypeCheck)
				{
					case TypeSLSLimitStressCheck.CE_Limit_Tendon:
						return combi.TendonExtremePoint;
					case TypeSLSLimitStressCheck.CE_Limit_StressTensionReinfar:
					case TypeSLSLimitStressCheck.SteelConstLocalStressLayerSLS:
						return combi.ReinforcementExtremePoint;
					default:
						return combi.DecisiveConcreteFiber ?? combi.ConcreteExtremePoint;
				}
			}
		}

		private static ResultCheckPoint ExtremePoint(ResSLSStressLimitationOneCombiEC2 combi, CssCompModelAttribute component)
		{
			switch (component)
			{
				case CssCompModelAttribute.Tendon:
					return combi.TendonExtremePoint;
				case CssCompModelAttribute.Steel:
				case CssCompModelAttribute.Reinforcement:
					return combi.ReinforcementExtremePoint;
				default:
					return combi.ConcreteExtremePoint;
			}
		}

		/// <summary>The combination checked at the angle in the part of the kind: staged, short-term (StressLimitationShort) or long-term (the others).</summary>
		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, GALVENO.Results.Checks.CalculationType type)
		{
			CalculationTypeFilter filter = type == GALVENO.Results.Checks.CalculationType.StressLimitationStagedSection ? CalculationTypeFilter.StatesStaged
				: type == GALVENO.Results.Checks.CalculationType.StressLimitationShort ? CalculationTypeFilter.StatesInitial : CalculationTypeFilter.StatesTotal;
			return this.GetCombiResultAccAngle(checkAngle, filter)?.GetCombiResultAccAngle(checkAngle);
		}

		/// <summary>The part of the states: the staged section's, the short-term (initial) or the long-term (total) check; this one where the part is not made.</summary>
		public ResSLSStressLimitationEC2 GetCombiResultAccAngle(double? checkAngle, CalculationTypeFilter filter)
		{
			switch (filter)
			{
				case CalculationTypeFilter.StatesStaged:
					return this.StageStressLimitation;
				case CalculationTypeFilter.StatesInitial:
					return this.ShortStressLimitation ?? this;
				default:
					return this.LongStressLimitation ?? this;
			}
		}
	}
}
