using CI.Common;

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
	}
}
