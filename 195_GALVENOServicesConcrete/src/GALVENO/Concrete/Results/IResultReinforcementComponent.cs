namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a reinforcing bar: its diameter and area beside its strain and stress.
	/// </summary>
	public interface IResultReinforcementComponent : IResultComponentBase
	{
		/// <summary>Gets the bar's diameter.</summary>
		double Diameter { get; }

		/// <summary>Gets the bar's area.</summary>
		double Area { get; }
	}
}
