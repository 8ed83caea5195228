namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA crack width check of a section in one combination.
	/// </summary>
	public interface IResSLSCrackWidthOneCombiSIA : IResOneCombiExtended
	{
		/// <summary>The creep coefficient the long term crack width is worked out with.</summary>
		IResCreepAndShrinkageOneTimeInterval CreepCoefficient { get; }

		/// <summary>The requirements on the crack width (SIA 262 4.4.2).</summary>
		CrackWidthRequirementsSIA RequirementsSIA { get; }

		/// <summary>The spacing of the bars (m), where the limit stress is read for it.</summary>
		double? Distance { get; }

		/// <summary>The limit stress of the reinforcement.</summary>
		double LimitStress { get; }
	}
}
