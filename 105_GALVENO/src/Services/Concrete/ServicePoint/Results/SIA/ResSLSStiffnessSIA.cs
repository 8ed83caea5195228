using CI.Common;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The stiffness of a section under its SLS combinations (SIA 262 4.4.3), with the short term,
	/// long term and staged results apart.
	/// </summary>
	public class ResSLSStiffnessSIA : ResListChecks, IResSLSStiffnessSIA
	{
		/// <summary>Gets or sets the short term stiffness.</summary>
		public ResListChecks ShortStiffness { get; set; }

		/// <summary>Gets or sets the long term stiffness.</summary>
		public ResListChecks LongStiffness { get; set; }

		/// <summary>Gets or sets the short term stiffness of a staged section.</summary>
		public ResListChecks StageStiffness { get; set; }

		/// <summary>Gets or sets the long term stiffness of a staged section.</summary>
		public ResListChecks StageStiffnessLong { get; set; }

		/// <summary>Gets the decisive combination.</summary>
		public ResSLSStiffnessOneCombi StiffnessExtremeCombi => this.ExtremeCombi as ResSLSStiffnessOneCombi;

		/// <summary>Gets the design forces of the decisive combination.</summary>
		public InternalForce Fd => this.ExtremeCombi?.Fd;

		/// <summary>Gets the angle the decisive combination is checked at.</summary>
		public double? CheckAngle => this.ExtremeCombi?.CheckAngle;

		public IResOneCombiBase GetCombiAccAngle(double? checkAngle, CalculationType type)
		{
			ResListChecks source = type == CalculationType.StagedSLSStiffnesLong ? this.StageStiffnessLong ?? this.StageStiffness
				: type == CalculationType.SLS_QPStiffnesShort && this.ShortStiffness != null ? this.ShortStiffness
				: this.LongStiffness ?? this;
			return source?.GetCombiResultAccAngle(checkAngle);
		}
	}
}
