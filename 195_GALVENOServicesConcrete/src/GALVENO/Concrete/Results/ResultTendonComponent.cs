namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a tendon.
	/// </summary>
	public class ResultTendonComponent : ResultReinforcementComponent, IResultTendonComponent
	{
		public new IResultTendonComponent Bar => this;

		public double Epsc { get; set; }

		public double Epsci { get; set; }

		public double? DistDecomp { get; set; }
	}
}
