using System;
using System.Windows;

namespace CI.Common.VectorExtensions
{
	/// <summary>
	/// The shear of a section's internal forces read as a vector in the section's plane (y, z):
	/// its size and its direction.
	/// </summary>
	public static class InternalForceShearExtensions
	{
		/// <summary>Gets the resultant shear force, the size of (Qy, Qz).</summary>
		public static double GetQ(this InternalForce force)
		{
			return System.Math.Sqrt(force.Qy * force.Qy + force.Qz * force.Qz);
		}

		/// <summary>Gets the unit vector of the resultant shear (Qy, Qz); a zero vector where there is no shear.</summary>
		public static Vector GetShearDirection(this InternalForce force)
		{
			double q = force.GetQ();
			return q > 0.0 ? new Vector(force.Qy / q, force.Qz / q) : new Vector(0.0, 0.0);
		}
	}
}
