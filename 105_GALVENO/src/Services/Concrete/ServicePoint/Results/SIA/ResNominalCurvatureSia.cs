namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The second order effects of a column in one direction by the nominal curvature (SIA 262
	/// 4.3.7), as the calculation fills them.
	/// </summary>
	public class ResNominalCurvatureSia : IResNominalCurvatureSia
	{
		public double Length { get; set; }

		public double Lcr { get; set; }

		public double AlphaI { get; set; }

		public double AlphaIM { get; set; }

		public int M { get; set; }

		public double D { get; set; }

		public double D_ { get; set; }

		public double EpsSd { get; set; }

		public double EpsSd_ { get; set; }

		public double C { get; set; }

		public double Kc { get; set; }

		public double Curvature { get; set; }

		public double M0 { get; set; }

		public double M2 { get; set; }

		public double Ecc0 { get; set; }

		public double Ecc2 { get; set; }
	}
}
