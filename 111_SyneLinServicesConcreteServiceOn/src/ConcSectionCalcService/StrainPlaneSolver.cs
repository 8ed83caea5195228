using System;
using System.Collections.Generic;
using CI.Common;

namespace CI.CalcServices.Servises.ConcSectionCalcService
{
	/// <summary>
	/// Finds the plane of strain under which a section's fibres carry given internal forces.
	/// The strain in a point (y, z) is ε = EpsX + EpsY·y + EpsZ·z (tension positive). The section
	/// carries N = Σσ·A, My = −Σσ·A·z (positive where the fibres below the axis are in tension) and
	/// Mz = Σσ·A·y. Newton's method with the tangent moduli, halving a step that does not lessen the
	/// misfit.
	/// </summary>
	internal class StrainPlaneSolver
	{
		private readonly List<(SectionFibre Fibre, MaterialLaw Law)> parts = new List<(SectionFibre, MaterialLaw)>();
		private readonly double forceScale;
		private readonly double lengthScale;

		public StrainPlaneSolver(IEnumerable<SectionFibre> concrete, MaterialLaw concreteLaw, IEnumerable<SectionFibre> bars, IList<MaterialLaw> barLaws, double forceScale, double lengthScale)
		{
			foreach (SectionFibre fibre in concrete)
			{
				this.parts.Add((fibre, concreteLaw));
			}

			int i = 0;
			foreach (SectionFibre bar in bars)
			{
				this.parts.Add((bar, barLaws[i++]));
			}

			this.forceScale = forceScale;
			this.lengthScale = lengthScale;
		}

		/// <summary>The strain in a point of the plane.</summary>
		public static double Strain(PlaneDeformation plane, double y, double z)
		{
			return plane.EpsX + plane.EpsY * y + plane.EpsZ * z;
		}

		/// <summary>The internal forces (N, My, Mz) the fibres carry under the plane.</summary>
		public InternalForce Forces(PlaneDeformation plane)
		{
			double n = 0, my = 0, mz = 0;
			foreach (var (fibre, law) in this.parts)
			{
				double force = law.Stress(Strain(plane, fibre.Y, fibre.Z)) * fibre.Area;
				n += force;
				my -= force * fibre.Z;
				mz += force * fibre.Y;
			}

			return new InternalForce(n, 0, 0, 0, my, mz);
		}

		/// <summary>
		/// The plane under which the section carries the forces, started from the given plane;
		/// null where no plane is found (the section cannot carry them). From an unstrained plane the
		/// step takes the concrete's compressive stiffness over the whole section, which under tension
		/// with bending lessens no misfit; a start at 1 ‰ tension (the bars' stiffness) is tried then.
		/// </summary>
		public PlaneDeformation Solve(InternalForce target, PlaneDeformation start)
		{
			return this.Newton(target, start) ?? this.Newton(target, new PlaneDeformation(1e-3, 0, 0));
		}

		private PlaneDeformation Newton(InternalForce target, PlaneDeformation start)
		{
			var plane = new PlaneDeformation(start ?? new PlaneDeformation());
			double misfit = this.Misfit(plane, target);
			for (int iteration = 0; iteration < 200; iteration++)
			{
				if (misfit < 1e-9)
				{
					return plane;
				}

				double[] step = this.Step(plane, target);
				if (step == null)
				{
					return null;
				}

				double factor = 1.0;
				PlaneDeformation trial = null;
				double trialMisfit = double.MaxValue;
				for (int halving = 0; halving < 30; halving++)
				{
					trial = new PlaneDeformation(plane.EpsX + factor * step[0], plane.EpsY + factor * step[1], plane.EpsZ + factor * step[2]);
					trialMisfit = this.Misfit(trial, target);
					if (trialMisfit < misfit)
					{
						break;
					}

					factor /= 2.0;
				}

				if (trialMisfit >= misfit)
				{
					return null;
				}

				plane = trial;
				misfit = trialMisfit;
			}

			return misfit < 1e-6 ? plane : null;
		}

		private double Misfit(PlaneDeformation plane, InternalForce target)
		{
			InternalForce forces = this.Forces(plane);
			double dn = (forces.N - target.N) / this.forceScale;
			double dmy = (forces.My - target.My) / (this.forceScale * this.lengthScale);
			double dmz = (forces.Mz - target.Mz) / (this.forceScale * this.lengthScale);
			return System.Math.Sqrt(dn * dn + dmy * dmy + dmz * dmz);
		}

		/// <summary>The Newton step: the tangent stiffness solved for the forces still missing.</summary>
		private double[] Step(PlaneDeformation plane, InternalForce target)
		{
			var k = new double[3, 3];
			double regular = 0;
			foreach (var (fibre, law) in this.parts)
			{
				double e = law.Tangent(Strain(plane, fibre.Y, fibre.Z)) * fibre.Area;
				double[] row = { 1.0, fibre.Y, fibre.Z };
				double[] col = { 1.0, -fibre.Z, fibre.Y };
				for (int r = 0; r < 3; r++)
				{
					for (int c = 0; c < 3; c++)
					{
						k[r, c] += e * col[r] * row[c];
					}
				}

				regular = System.Math.Max(regular, System.Math.Abs(e));
			}

			InternalForce forces = this.Forces(plane);
			double[] rhs = { target.N - forces.N, target.My - forces.My, target.Mz - forces.Mz };
			double[] solution = Solve3(k, rhs);
			if (solution == null)
			{
				// Where the tangent has lost its stiffness (plastic fibres only), a small elastic part
				// of the stiffest fibre keeps the step defined.
				for (int d = 0; d < 3; d++)
				{
					k[d, d] += regular * 1e-6 * (d == 0 ? 1.0 : this.lengthScale * this.lengthScale);
				}

				solution = Solve3(k, rhs);
			}

			return solution;
		}

		private static double[] Solve3(double[,] a, double[] b)
		{
			double det = Det(a);
			double scale = System.Math.Abs(a[0, 0] * a[1, 1] * a[2, 2]);
			if (System.Math.Abs(det) <= 1e-14 * System.Math.Max(scale, 1e-300) || double.IsNaN(det))
			{
				return null;
			}

			var x = new double[3];
			for (int c = 0; c < 3; c++)
			{
				var m = (double[,])a.Clone();
				for (int r = 0; r < 3; r++)
				{
					m[r, c] = b[r];
				}

				x[c] = Det(m) / det;
			}

			return x;
		}

		private static double Det(double[,] m)
		{
			return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
				- m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
				+ m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
		}
	}
}
