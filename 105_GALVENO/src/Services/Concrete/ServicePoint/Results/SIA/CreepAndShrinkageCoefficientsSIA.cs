using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The creep and shrinkage coefficients of a section's concrete (SIA 262), one entry per time
	/// interval: <see cref="ResCreepSIA"/> and <see cref="ResShrinkageSIA"/>.
	/// </summary>
	public class CreepAndShrinkageCoefficientsSIA : ResListChecks
	{
		public List<IResCreepAndShrinkageOneTimeInterval> CreepAndShrinkage { get; } = new List<IResCreepAndShrinkageOneTimeInterval>();
	}
}
