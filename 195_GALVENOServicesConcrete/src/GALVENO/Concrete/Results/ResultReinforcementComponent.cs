namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a reinforcing bar.
	/// </summary>
	public class ResultReinforcementComponent : ResultComponentBase, IResultReinforcementComponent
	{
		public double Diameter { get; set; }

		public double Area { get; set; }
	}
}
