namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The design forces of a column in all its combinations (EN 1992-1-1 5.2, 5.8): the ULS
	/// limit states' second order effects, and the SLS combinations' imperfections in the list of
	/// combinations.
	/// </summary>
	public interface IResColumnsEc2Overall : IResListChecks
	{
		/// <summary>Gets the decisive result of the fundamental ULS combinations (null where there is none).</summary>
		IResSecondOrderEffectEc2 ResultUls { get; }

		/// <summary>Gets the decisive result of the accidental combinations.</summary>
		IResSecondOrderEffectEc2 ResultAccidental { get; }

		/// <summary>Gets the decisive result of the fatigue combinations.</summary>
		IResSecondOrderEffectEc2 ResultFatigue { get; }

		/// <summary>Gets the decisive result of the cyclic fatigue combinations.</summary>
		IResSecondOrderEffectEc2 ResultFatigueCyclic { get; }

		/// <summary>Gets the decisive result of the fire resistance combinations.</summary>
		IResSecondOrderEffectEc2 ResultFireResistance { get; }
	}
}
