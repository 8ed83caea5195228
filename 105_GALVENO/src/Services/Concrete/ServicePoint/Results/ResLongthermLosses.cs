using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The long-term losses of prestress of a section: the creep and shrinkage of each time
	/// interval and the (5.46) denominator of each interval.
	/// </summary>
	public class ResLongthermLosses : ResOneCombiBase, IResLongthermLosses
	{
		/// <summary>Gets the creep and shrinkage of the intervals.</summary>
		public List<IResCreepAndShrinkageOneTimeInterval> CreepAndShrinkage { get; } = new List<IResCreepAndShrinkageOneTimeInterval>();

		/// <summary>Gets the denominators, one <see cref="ResTimeIntervalDenominator"/> per interval.</summary>
		public ResListChecks TimeIntervalsDenominator { get; } = new ResListChecks();

		/// <summary>Gets the strains and stresses of the section at each interval, one <see cref="ResTimeIntervalElasticLosses"/> per interval.</summary>
		public ResListChecks TimeIntervalsElasticLosses { get; } = new ResListChecks();
	}
}
