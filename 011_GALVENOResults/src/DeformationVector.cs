namespace GALVENO.Results
{
	/// <summary>
	/// The deformation of a node: three displacements and three rotations.
	/// </summary>
	public class DeformationVector
	{
		public float Dx { get; set; }

		public float Dy { get; set; }

		public float Dz { get; set; }

		public float Rx { get; set; }

		public float Ry { get; set; }

		public float Rz { get; set; }

		public void Set(float dx, float dy, float dz, float rx, float ry, float rz)
		{
			Dx = dx;
			Dy = dy;
			Dz = dz;
			Rx = rx;
			Ry = ry;
			Rz = rz;
		}

		/// <summary>
		/// Adds the other deformation multiplied by the coefficient (the deformation of a load case in a
		/// combination).
		/// </summary>
		public void AddPlus(DeformationVector other, float coefficient)
		{
			Dx += other.Dx * coefficient;
			Dy += other.Dy * coefficient;
			Dz += other.Dz * coefficient;
			Rx += other.Rx * coefficient;
			Ry += other.Ry * coefficient;
			Rz += other.Rz * coefficient;
		}
	}
}
