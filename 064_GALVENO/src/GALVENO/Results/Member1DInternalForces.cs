namespace GALVENO.Results
{
	/// <summary>
	/// A member's internal forces at one section: the normal force, the shear forces (Qy/Qz, also read
	/// as Vy/Vz) and the moments.
	/// </summary>
	public class Member1DInternalForces
	{
		public double N { get; set; }

		public double Qy { get; set; }

		public double Qz { get; set; }

		public double Mx { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }

		/// <summary>
		/// The shear force along y, the same value as <see cref="Qy"/>.
		/// </summary>
		public double Vy { get => Qy; set => Qy = value; }

		/// <summary>
		/// The shear force along z, the same value as <see cref="Qz"/>.
		/// </summary>
		public double Vz { get => Qz; set => Qz = value; }
	}
}
