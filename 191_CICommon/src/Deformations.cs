namespace CI.Common
{
	/// <summary>
	/// The displacements and rotations at a point of a member.
	/// </summary>
	public class Deformations
	{
		/// <summary>Gets or sets the displacement in x.</summary>
		public double Ux { get; set; }

		/// <summary>Gets or sets the displacement in y.</summary>
		public double Uy { get; set; }

		/// <summary>Gets or sets the displacement in z.</summary>
		public double Uz { get; set; }

		/// <summary>Gets or sets the rotation about x.</summary>
		public double Fix { get; set; }

		/// <summary>Gets or sets the rotation about y.</summary>
		public double Fiy { get; set; }

		/// <summary>Gets or sets the rotation about z.</summary>
		public double Fiz { get; set; }
	}
}
