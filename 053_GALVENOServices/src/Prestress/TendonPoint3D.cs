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

		/// <summary>Gets the point in space (this point), or sets its coordinates from another point.</summary>
		public IPoint3D Point
		{
			get
			{
				return this;
			}

			set
			{
				this.X = value.X;
				this.Y = value.Y;
				this.Z = value.Z;
			}
		}

		/// <inheritdoc/>
		public Vector3D Vector { get; set; }

		/// <summary>Returns a copy of the point.</summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
