using System;

namespace CI.Common
{
	/// <summary>
	/// The internal forces per unit width in a 2D member (a slab or a wall): the bending moments
	/// Mx, My and the twisting moment Mxy, the membrane forces Nx, Ny, Nxy, and the shear forces
	/// Qx, Qy.
	/// </summary>
	[Serializable]
	public class InternalForceMember2D : IInternalForceMember2D
	{
		/// <summary>Initializes a new instance of the <see cref="InternalForceMember2D"/> class with zero forces.</summary>
		public InternalForceMember2D()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="InternalForceMember2D"/> class.</summary>
		public InternalForceMember2D(double mx, double my, double mxy, double nx, double ny, double nxy, double qx, double qy)
		{
			this.Mx = mx;
			this.My = my;
			this.Mxy = mxy;
			this.Nx = nx;
			this.Ny = ny;
			this.Nxy = nxy;
			this.Qx = qx;
			this.Qy = qy;
		}

		/// <summary>Gets or sets the bending moment in the x direction.</summary>
		public double Mx { get; set; }

		/// <summary>Gets or sets the bending moment in the y direction.</summary>
		public double My { get; set; }

		/// <summary>Gets or sets the twisting moment.</summary>
		public double Mxy { get; set; }

		/// <summary>Gets or sets the membrane force in the x direction.</summary>
		public double Nx { get; set; }

		/// <summary>Gets or sets the membrane force in the y direction.</summary>
		public double Ny { get; set; }

		/// <summary>Gets or sets the membrane shear force.</summary>
		public double Nxy { get; set; }

		/// <summary>Gets or sets the shear force in the x direction.</summary>
		public double Qx { get; set; }

		/// <summary>Gets or sets the shear force in the y direction.</summary>
		public double Qy { get; set; }
	}
}
