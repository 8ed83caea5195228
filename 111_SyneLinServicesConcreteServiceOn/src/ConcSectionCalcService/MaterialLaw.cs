using System;

namespace CI.CalcServices.Servises.ConcSectionCalcService
{
	/// <summary>
	/// A stress-strain law of a section's material (compression negative), with its tangent.
	/// </summary>
	internal abstract class MaterialLaw
	{
		/// <summary>The stress at the strain.</summary>
		public abstract double Stress(double strain);

		/// <summary>The tangent modulus at the strain.</summary>
		public abstract double Tangent(double strain);

		/// <summary>EN 1992-1-1 3.1.7 (3.17): the parabola to εc2 and the plateau at fcd; no tension.</summary>
		public static MaterialLaw ParabolaRectangle(double fcd, double epsC2, double n)
		{
			return new Law(
				e => e >= 0.0 ? 0.0 : (-e >= epsC2 ? -fcd : -fcd * (1.0 - System.Math.Pow(1.0 + e / epsC2, n))),
				e => e > 0.0 ? 0.0 : (-e >= epsC2 ? 0.0 : fcd * n / epsC2 * System.Math.Pow(1.0 + e / epsC2, n - 1.0)));
		}

		/// <summary>Linear in compression (modulus E); in tension linear too where withTension, else none.</summary>
		public static MaterialLaw Linear(double modulus, bool withTension)
		{
			return new Law(
				e => e > 0.0 && !withTension ? 0.0 : modulus * e,
				e => e > 0.0 && !withTension ? 0.0 : modulus);
		}

		/// <summary>EN 1992-1-1 3.2.7 (2) b): linear to the design yield stress, then horizontal.</summary>
		public static MaterialLaw ElasticPlastic(double modulus, double fyd)
		{
			double epsYd = fyd / modulus;
			return new Law(
				e => System.Math.Abs(e) >= epsYd ? System.Math.Sign(e) * fyd : modulus * e,
				e => System.Math.Abs(e) >= epsYd ? 0.0 : modulus);
		}

		private sealed class Law : MaterialLaw
		{
			private readonly Func<double, double> stress;
			private readonly Func<double, double> tangent;

			public Law(Func<double, double> stress, Func<double, double> tangent)
			{
				this.stress = stress;
				this.tangent = tangent;
			}

			public override double Stress(double strain) => this.stress(strain);

			public override double Tangent(double strain) => this.tangent(strain);
		}
	}
}
