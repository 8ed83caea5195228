using System;
using CI.Geometry3D;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// A point of a tendon's axis, with its position along the tendon.
	/// </summary>
	public class TendonPoint3D : Point3D, ITendonPoint3D, ICloneable
	{
		/// <inheritdoc/>
		public double Position { get; set; }

		/// <summary>Returns a copy of the point.</summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
