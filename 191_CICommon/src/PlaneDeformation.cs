using System;

namespace CI.Common
{
	/// <summary>
	/// The plane of strains over a cross-section: the strain EpsX at the origin and the curvatures
	/// EpsY and EpsZ, by which the strain changes along the section's axes.
	/// </summary>
	[Serializable]
	public class PlaneDeformation : ICloneable
	{
		/// <summary>Initializes a new instance of the <see cref="PlaneDeformation"/> class with no strain.</summary>
		public PlaneDeformation()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="PlaneDeformation"/> class.</summary>
		public PlaneDeformation(double epsX, double epsY, double epsZ)
		{
			this.EpsX = epsX;
			this.EpsY = epsY;
			this.EpsZ = epsZ;
		}

		/// <summary>Initializes a new instance of the <see cref="PlaneDeformation"/> class with the values of another plane.</summary>
		public PlaneDeformation(PlaneDeformation source)
			: this(source.EpsX, source.EpsY, source.EpsZ)
		{
		}

		/// <summary>Gets or sets the strain at the origin.</summary>
		public double EpsX { get; set; }

		/// <summary>Gets or sets the curvature along the y axis.</summary>
		public double EpsY { get; set; }

		/// <summary>Gets or sets the curvature along the z axis.</summary>
		public double EpsZ { get; set; }

		/// <summary>Tells whether the plane has no strain.</summary>
		public bool IsZero()
		{
			return this.EpsX == 0 && this.EpsY == 0 && this.EpsZ == 0;
		}

		/// <summary>Adds the strains of another plane to this one.</summary>
		public void Add(PlaneDeformation other)
		{
			this.EpsX += other.EpsX;
			this.EpsY += other.EpsY;
			this.EpsZ += other.EpsZ;
		}

		/// <inheritdoc/>
		public object Clone()
		{
			return new PlaneDeformation(this);
		}
	}
}
