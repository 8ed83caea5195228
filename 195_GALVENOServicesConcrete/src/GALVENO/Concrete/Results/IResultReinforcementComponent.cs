namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a reinforcing bar.
	/// </summary>
	public interface IResultReinforcementComponent : IResultComponentBase
	{
		/// <summary>Gets the bar's diameter.</summary>
		double Diameter { get; }

		/// <summary>Gets the bar's area.</summary>
		double Area { get; }

		/// <summary>Gets the bar's own checked point (a bar is checked in its centre, so it is the component itself).</summary>
		IResultReinforcementComponent Bar { get; }

		/// <summary>Gets the values a code's check adds to the point by name ("AddStrain", "AddStress"), or null.</summary>
		System.Collections.Generic.IDictionary<string, double> AdditionalValues { get; }

		/// <summary>Gets the strain added to the bar after its initial state.</summary>
		double AddStrain { get; }

		/// <summary>Gets the stress added to the bar after its initial state.</summary>
		double AddStress { get; }

		/// <summary>Gets the stress range in the bar.</summary>
		double DeltaSigma { get; }

		/// <summary>Gets the initial stress of the concrete at the bar.</summary>
		double IniStressConcrete { get; }

		/// <summary>Gets the bar's concrete cover.</summary>
		double Cover { get; }

		/// <summary>Gets the mark the check gives the bar.</summary>
		MarkBarComponent SpecialMark { get; }
	}
}
