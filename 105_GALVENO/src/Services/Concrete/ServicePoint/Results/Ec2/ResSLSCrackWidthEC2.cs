using System.Linq;
using CI.Common;
using GALVENO.Services.NonConformity;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The crack width of a section under its SLS combinations (EN 1992-1-1 7.3.4): the long-term
	/// (quasi-permanent) check, and the short-term one where it is made.
	/// </summary>
	public class ResSLSCrackWidthEC2 : ResListChecks, IResSLSCrackWidthEC2
	{
		/// <summary>Gets or sets the kind of the check.</summary>
		public TypeSLSCrackWidthCheck Check { get; set; }

		/// <summary>The kind of calculation the list of checks belongs to, as the list keeps it.</summary>
		CalculationType IResultCheckBase.Check => base.Check;

		/// <summary>Gets the combination type of the decisive combination (the crack width table's force titles follow it).</summary>
		public GALVENO.Analysis.CombinationType CombiType => this.ExtremeCombi?.CombiType ?? default(GALVENO.Analysis.CombinationType);

		/// <summary>Gets the decisive combination's crack width result.</summary>
		public ResSLSCrackWidthOneCombiEC2 CrackWidthExtremeCombi => this.ExtremeCombi as ResSLSCrackWidthOneCombiEC2;

		/// <summary>Gets the design forces of the decisive combination.</summary>
		public InternalForce Fd => this.ExtremeCombi?.Fd;

		/// <summary>Gets the angle the decisive combination is checked at.</summary>
		public double? CheckAngle => this.ExtremeCombi?.CheckAngle;

		/// <summary>Gets the nonconformities of all combinations of the check, its short-term, long-term and staged results included, each combination once.</summary>
		public INonConformityInSection AllNonConformityInSection
		{
			get
			{
				var all = new NonConformityInSection();
				var lists = new[] { this, this.ShortCrackWidth, this.LongCrackWidth, this.StageCrackWidth };
				foreach (IResOneCombiBase combi in lists.Where(l => l != null).SelectMany(l => l.CombiResults).Distinct())
				{
					all.AddNonConformity(combi.NonConformityInSection);
				}

				return all;
			}
		}

		/// <summary>Gets the check under short-term loading (null where it is not made).</summary>
		public ResListChecks ShortCrackWidth { get; set; }

		/// <summary>Gets the check under long-term loading.</summary>
		public ResListChecks LongCrackWidth { get; set; }

		/// <summary>Gets the check of a staged section (null for a section of one stage).</summary>
		public ResListChecks StageCrackWidth { get; set; }

		/// <summary>The long-term result; short-term where asked for CW_Short or CrackWidthQuasiPer (the short view; CrackWidthTotal is the long one).</summary>
		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType type)
		{
			ResListChecks source = type == CalculationType.CrackWidthStagedSection ? this.StageCrackWidth
				: (type == CalculationType.CW_Short || type == CalculationType.CrackWidthQuasiPer) && this.ShortCrackWidth != null ? this.ShortCrackWidth
				: this.LongCrackWidth ?? this;
			return source?.GetCombiResultAccAngle(checkAngle);
		}
	}
}
