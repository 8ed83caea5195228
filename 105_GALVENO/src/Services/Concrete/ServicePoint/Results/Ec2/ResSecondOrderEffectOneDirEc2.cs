using System;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The imperfection, slenderness and second order effects of a column in one direction
	/// (EN 1992-1-1 5.2, 5.8), as the calculation fills them.
	/// </summary>
	public class ResSecondOrderEffectOneDirEc2 : IResSecondOrderEffectOneDirEc2, IResGeomImperfectionEc2OneDir, IResSlendernessEc2, IResNominalStiffnessEc2
	{
		public double CheckValue { get; set; }

		public double LimitCheckValue { get; set; }

		public CheckResult Result { get; set; }

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection { get; set; } = new NonConformityInSection();

		public double Length { get; set; }

		public double L0 { get; set; }

		public double Thetai { get; set; }

		public double AlphaM { get; set; }

		public double AlphaH { get; set; }

		public double Ned { get; set; }

		public double Med1 { get; set; }

		public double Mi { get; set; }

		public double M0ed { get; set; }

		public double Med { get; set; }

		public double M2 { get; set; }

		public double Ecc11 { get; set; }

		public double Ecci { get; set; }

		public double EccTot1i { get; set; }

		public double Ecc2 { get; set; }

		public double EccTot { get; set; }

		public double Rg { get; set; }

		public double A { get; set; }

		public double B { get; set; }

		public double C { get; set; }

		public double RelNormalForce { get; set; }

		public double Lambda { get; set; }

		public double LambdaLim { get; set; }

		public CheckResult CheckBuckling { get; set; }

		public double PhiEf { get; set; }

		public double Rm { get; set; }

		public double M01 { get; set; }

		public double M02 { get; set; }

		public double Kc { get; set; }

		public double Ic { get; set; }

		public double Is { get; set; }

		public double K2 { get; set; }

		public double EI { get; set; }

		public double Nb { get; set; }

		public double C0 { get; set; }

		public double Beta { get; set; }

		public double Ac { get; set; }

		public double As { get; set; }

		public double Omega { get; set; }

		public double PhiInf { get; set; }

		public double Epsyd { get; set; }

		public double K1 { get; set; }

		public double Ks { get; set; }

		public double Ecdeff { get; set; }
	}
}
