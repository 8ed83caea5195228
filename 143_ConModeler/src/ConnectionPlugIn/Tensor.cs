using System;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A plane stress state of a plate surface: the normal stresses SigmaX and SigmaY and the
	/// shear stress TauXY, in the element's coordinate system.
	/// </summary>
	public class Tensor
	{
		public Tensor()
		{
		}

		public Tensor(double sigmaX, double sigmaY, double tauXY)
		{
			SigmaX = sigmaX;
			SigmaY = sigmaY;
			TauXY = tauXY;
		}

		public double SigmaX { get; set; }

		public double SigmaY { get; set; }

		public double TauXY { get; set; }

		/// <summary>
		/// The same stress state in axes turned by the angle (radians):
		/// σx' = (σx+σy)/2 + (σx−σy)/2·cos2θ + τ·sin2θ, σy' = (σx+σy)/2 − (σx−σy)/2·cos2θ − τ·sin2θ,
		/// τ' = −(σx−σy)/2·sin2θ + τ·cos2θ.
		/// </summary>
		public Tensor Transformation(double angle)
		{
			double mean = (SigmaX + SigmaY) / 2.0;
			double half = (SigmaX - SigmaY) / 2.0;
			double cos2 = Math.Cos(2.0 * angle);
			double sin2 = Math.Sin(2.0 * angle);
			return new Tensor(mean + half * cos2 + TauXY * sin2, mean - half * cos2 - TauXY * sin2, -half * sin2 + TauXY * cos2);
		}

		public static Tensor operator +(Tensor a, Tensor b)
		{
			return new Tensor(a.SigmaX + b.SigmaX, a.SigmaY + b.SigmaY, a.TauXY + b.TauXY);
		}

		public static Tensor operator -(Tensor a, Tensor b)
		{
			return new Tensor(a.SigmaX - b.SigmaX, a.SigmaY - b.SigmaY, a.TauXY - b.TauXY);
		}
	}
}
