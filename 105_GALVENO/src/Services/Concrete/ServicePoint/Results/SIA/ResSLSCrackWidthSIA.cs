using CI.Common;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The crack width of a section under its SLS combinations (SIA 262 4.4.2), with the short
	/// term, long term and staged results apart.
	/// </summary>
	public class ResSLSCrackWidthSIA : ResListChecks, IResSLSCrackWidthSIA
	{
		/// <summary>Gets or sets the short term crack width.</summary>
		public ResListChecks ShortCrackWidth { get; set; }

		/// <summary>Gets or sets the long term crack width.</summary>
		public ResListChecks LongCrackWidth { get; set; }

		/// <summary>Gets or sets the crack width of a staged section.</summary>
		public ResListChecks StageCrackWidth { get; set; }

		public ResSLSCrackWidthOneCombiSIA CrackWidthExtremeCombi => this.ExtremeCombi as ResSLSCrackWidthOneCombiSIA;

		/// <summary>Gets the design forces of the decisive combination.</summary>
		public InternalForce Fd => this.ExtremeCombi?.Fd;

		/// <summary>Gets the angle the decisive combination is checked at.</summary>
		public double? CheckAngle => this.ExtremeCombi?.CheckAngle;

		public IResOneCombiBase GetCombiAccAngle(double? checkAngle)
		{
			return this.GetCombiResultAccAngle(checkAngle);
		}

		public IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType type)
		{
			ResListChecks source = type == CalculationType.StagedSLSCrackLong ? this.StageCrackWidth
				: type == CalculationType.SLS_QPCrackShort && this.ShortCrackWidth != null ? this.ShortCrackWidth
				: this.LongCrackWidth ?? this;
			return source?.GetCombiResultAccAngle(checkAngle);
		}
	}
}
