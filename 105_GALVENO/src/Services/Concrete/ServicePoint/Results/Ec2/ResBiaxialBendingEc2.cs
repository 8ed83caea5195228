using System;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The biaxial bending of a column (EN 1992-1-1 5.8.9), as the calculation fills it.
	/// </summary>
	public class ResBiaxialBendingEc2 : IResBiaxialBendingEc2
	{
		public double CheckValue { get; set; }

		public double LimitCheckValue { get; set; }

		public CheckResult Result { get; set; }

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection { get; set; } = new NonConformityInSection();

		public double LambdayLambadz { get; set; }

		public double LambdazLambady { get; set; }

		public double EyHEzB { get; set; }

		public double EzBEyH { get; set; }

		public CheckResult CheckBiaxialBending { get; set; }

		public double Ned { get; set; }

		public double Medy { get; set; }

		public double Medz { get; set; }

		public double Med1y { get; set; }

		public double Med1z { get; set; }

		public double M0edy { get; set; }

		public double M0edz { get; set; }

		public double M2y { get; set; }

		public double M2z { get; set; }

		public double EccTot1iy { get; set; }

		public double EccTot1iz { get; set; }

		public double Ecc2y { get; set; }

		public double Ecc2z { get; set; }

		public double EccToty { get; set; }

		public double EccTotz { get; set; }
	}
}
