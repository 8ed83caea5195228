namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a reinforcing bar.
	/// </summary>
	public class ResultReinforcementComponent : ResultComponentBase, IResultReinforcementComponent
	{
		public double Diameter { get; set; }

		public double Area { get; set; }

		public IResultReinforcementComponent Bar => this;

		public System.Collections.Generic.IDictionary<string, double> AdditionalValues { get; set; }

		public double AddStrain { get; set; }

		public double AddStress { get; set; }

		public double DeltaSigma { get; set; }

		public double IniStressConcrete { get; set; }

		public double Cover { get; set; }

		public MarkBarComponent SpecialMark { get; set; }
	}
}
