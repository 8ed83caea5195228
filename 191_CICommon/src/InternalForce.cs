using System;

namespace CI.Common
{
	/// <summary>
	/// The internal forces in a section: the normal force N, the shear forces Qy and Qz, the
	/// torsional moment Mx and the bending moments My and Mz.
	/// </summary>
	[Serializable]
	public class InternalForce : GALVENO.Analysis.IInternalForce
	{
		/// <summary>Initializes a new instance of the <see cref="InternalForce"/> class with zero forces.</summary>
		public InternalForce()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="InternalForce"/> class.</summary>
		public InternalForce(double n, double qy, double qz, double mx, double my, double mz)
		{
			this.N = n;
			this.Qy = qy;
			this.Qz = qz;
			this.Mx = mx;
			this.My = my;
			this.Mz = mz;
		}

		/// <summary>Gets or sets the normal force.</summary>
		public double N { get; set; }

		/// <summary>Gets the eccentricity of the normal force in y, the one that gives Mz (Mz / N).</summary>
		public double EccY => Mz / N;

		/// <summary>Gets the eccentricity of the normal force in z, the one that gives My (My / N).</summary>
		public double EccZ => My / N;

		/// <summary>Gets or sets the shear force in the y direction.</summary>
		public double Qy { get; set; }

		/// <summary>Gets or sets the shear force in the z direction.</summary>
		public double Qz { get; set; }

		/// <summary>Gets or sets the torsional moment.</summary>
		public double Mx { get; set; }

		/// <summary>Gets or sets the bending moment about the y axis.</summary>
		public double My { get; set; }

		/// <summary>Gets or sets the bending moment about the z axis.</summary>
		public double Mz { get; set; }

		/// <summary>Gets or sets the normal force, under its name in the analysis results.</summary>
		public double Fx { get => N; set => N = value; }

		/// <summary>Gets or sets the shear force in the y direction, under its name in the analysis results.</summary>
		public double Fy { get => Qy; set => Qy = value; }

		/// <summary>Gets or sets the shear force in the z direction, under its name in the analysis results.</summary>
		public double Fz { get => Qz; set => Qz = value; }

		public GALVENO.Analysis.IInternalForce Copy()
		{
			return new InternalForce(N, Qy, Qz, Mx, My, Mz);
		}

		/// <summary>Initializes a new instance of the <see cref="InternalForce"/> class with a copy of the given forces.</summary>
		public InternalForce(GALVENO.Analysis.IInternalForce force)
			: this(force.N, force.Qy, force.Qz, force.Mx, force.My, force.Mz)
		{
		}

		/// <summary>
		/// Returns these forces with their point of action moved by (dy, dz) in the section's plane:
		/// the forces stay, and the moments take in those of N, Qy and Qz about the new point.
		/// </summary>
		public InternalForce Move(double dy, double dz)
		{
			return new InternalForce(N, Qy, Qz, Mx + Qz * dy - Qy * dz, My + N * dz, Mz - N * dy);
		}

		/// <summary>
		/// Returns the sum of these forces and <paramref name="force"/>, both acting at the same point.
		/// </summary>
		public InternalForce Add(InternalForce force)
		{
			return new InternalForce(N + force.N, Qy + force.Qy, Qz + force.Qz, Mx + force.Mx, My + force.My, Mz + force.Mz);
		}

		/// <summary>Adds <paramref name="force"/>, acting at the same point, to these forces.</summary>
		public void AddAssign(InternalForce force)
		{
			N += force.N; Qy += force.Qy; Qz += force.Qz; Mx += force.Mx; My += force.My; Mz += force.Mz;
		}

		/// <summary>Takes <paramref name="force"/>, acting at the same point, from these forces.</summary>
		public void SubtractAssign(InternalForce force)
		{
			N -= force.N; Qy -= force.Qy; Qz -= force.Qz; Mx -= force.Mx; My -= force.My; Mz -= force.Mz;
		}

		/// <summary>Returns these forces times the factor.</summary>
		public InternalForce Multiply(double factor)
		{
			return new InternalForce(N * factor, Qy * factor, Qz * factor, Mx * factor, My * factor, Mz * factor);
		}

		/// <summary>True where every force and moment is zero.</summary>
		public bool IsZero()
		{
			return N == 0 && Qy == 0 && Qz == 0 && Mx == 0 && My == 0 && Mz == 0;
		}
	}
}
