using System;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Concrete of EN 1992-1-1: the strength and deformation characteristics of Table 3.1, worked
	/// out from fck (Pa; the table's formulas take MPa).
	/// </summary>
	[Serializable]
	public class MatConcreteECEN : MaterialConcrete, IMatConcreteECEN, IMatConcreteEN2004
	{
		private const double MPa = 1e6;

		public double Fck { get; set; }

		public override double Fc => Fck;

		/// <summary>The values that follow from fck are always calculated from it here.</summary>
		public bool CalculateDependentValues => true;

		/// <summary>Mean compressive strength: fck + 8 MPa.</summary>
		public double Fcm => Fck + 8.0 * MPa;

		public double Fctm
		{
			get
			{
				double fck = Fck / MPa;
				return (fck <= 50.0 ? 0.30 * Math.Pow(fck, 2.0 / 3.0) : 2.12 * Math.Log(1.0 + Fcm / MPa / 10.0)) * MPa;
			}
		}

		public double Ecm => 22.0e3 * Math.Pow(Fcm / MPa / 10.0, 0.3) * MPa;

		public double EpsCu2 => HighStrength ? (2.6 + 35.0 * Math.Pow((90.0 - Fck / MPa) / 100.0, 4.0)) * 1e-3 : 3.5e-3;

		public double eu => Fck;

		public ConcDiagramType DiagramType { get; set; }

		/// <summary>fctk,0.05 = 0.7 fctm.</summary>
		public double Fctk_0_05 => 0.7 * Fctm;

		/// <summary>fctk,0.95 = 1.3 fctm.</summary>
		public double Fctk_0_95 => 1.3 * Fctm;

		public double Epsc2 => (HighStrength ? 2.0 + 0.085 * Math.Pow(Fck / MPa - 50.0, 0.53) : 2.0) * 1e-3;

		public double Epscu2 => EpsCu2;

		public double Epsc3 => (HighStrength ? 1.75 + 0.55 * (Fck / MPa - 50.0) / 40.0 : 1.75) * 1e-3;

		/// <summary>εcu3, which Table 3.1 gives equal to εcu2.</summary>
		public double Epscu3 => EpsCu2;

		public double NFactor => GetN();

		public double StoneDiameter { get; set; }

		public ConcCementClass CementClass { get; set; }

		/// <summary>
		/// s of EN 1992-1-1 3.1.2(6): 0.38 for class S, 0.25 for N, 0.20 for R. With the flag (an
		/// annex's NCI to 3.1.2(6), as the German one), a high-strength concrete (above C50/60) takes
		/// 0.20 whatever its cement.
		/// </summary>
		public double GetCementClassCoeff(bool highStrength)
		{
			if (highStrength && HighStrength)
			{
				return 0.20;
			}

			switch (CementClass)
			{
				case ConcCementClass.S:
					return 0.38;
				case ConcCementClass.N:
					return 0.25;
				default:
					return 0.20;
			}
		}

		private bool HighStrength => Fck > 50.0 * MPa;

		public ConcDiagramType GetConcDiagramType()
		{
			return DiagramType;
		}

		public double GetEc()
		{
			double fck = Fck / MPa;
			if (DiagramType == ConcDiagramType.Bilinear)
			{
				return (HighStrength ? 1.75 + 0.55 * (fck - 50.0) / 40.0 : 1.75) * 1e-3;
			}

			return (HighStrength ? 2.0 + 0.085 * Math.Pow(fck - 50.0, 0.53) : 2.0) * 1e-3;
		}

		/// <summary>εcu3, which Table 3.1 gives equal to εcu2.</summary>
		public double GetEcu()
		{
			return EpsCu2;
		}

		public double GetEcu1()
		{
			return HighStrength ? (2.8 + 27.0 * Math.Pow((98.0 - Fcm / MPa) / 100.0, 4.0)) * 1e-3 : 3.5e-3;
		}

		public double GetN()
		{
			return HighStrength ? 1.4 + 23.4 * Math.Pow((90.0 - Fck / MPa) / 100.0, 4.0) : 2.0;
		}

		public double GetEcuReduced(double fac, double gamma)
		{
			return fac * Fck / gamma;
		}
	}
}
