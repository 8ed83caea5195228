using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A run of stirrups along a member: from where to where, at which spacing, in absolute lengths
	/// or in parts of the member's length.
	/// </summary>
	public class RebarStirrupPattern : IRebarStirrupPattern
	{
		/// <summary>Gets or sets where the run begins (<see cref="StartLocation"/>, <see cref="StartPosition"/>).</summary>
		public double Begin { get; set; }

		/// <summary>Gets or sets where the run ends (<see cref="EndLocation"/>, <see cref="EndPosition"/>).</summary>
		public double End { get; set; }

		/// <summary>Gets or sets whether the locations are parts of the member's length.</summary>
		public bool IsRelative { get; set; }

		/// <summary>Gets or sets whether the run is the first one of its stirrups.</summary>
		public bool IsFirst { get; set; }

		/// <summary>Gets or sets the direction the stirrups are laid in.</summary>
		public Vector3D Direction { get; set; }

		/// <inheritdoc/>
		public RebarStirrupPatternAlignment Alignment { get; set; }

		/// <summary>Gets or sets the spacing of the stirrups.</summary>
		public double Distance { get; set; }

		/// <summary>Gets or sets the spacing of the stirrups, as <see cref="Distance"/>.</summary>
		public double Step { get => this.Distance; set => this.Distance = value; }

		/// <inheritdoc/>
		public double StartLocation { get => this.Begin; set => this.Begin = value; }

		/// <inheritdoc/>
		public double EndLocation { get => this.End; set => this.End = value; }

		/// <inheritdoc/>
		public double StartPosition { get => this.Begin; set => this.Begin = value; }

		/// <inheritdoc/>
		public double EndPosition { get => this.End; set => this.End = value; }

		/// <inheritdoc/>
		public double AbsoluteBeginPosition { get => this.Begin; set => this.Begin = value; }

		/// <inheritdoc/>
		public double AbsoluteEndPosition { get => this.End; set => this.End = value; }

		/// <inheritdoc/>
		public bool Relative { get => this.IsRelative; set => this.IsRelative = value; }

		/// <inheritdoc/>
		public bool UseRelativePosition { get => this.IsRelative; set => this.IsRelative = value; }

		/// <inheritdoc/>
		public bool StartOffset { get; set; }

		/// <inheritdoc/>
		public bool IsSmoothened { get; set; }

		/// <inheritdoc/>
		public bool IsAbsoluteCoordinates { get; set; }

		/// <inheritdoc/>
		public double UnitCoordinateStart { get; set; }

		/// <inheritdoc/>
		public double UnitCoordinateEnd { get; set; }

		/// <summary>
		/// Turns absolute locations and spacing into parts of the given length; a run already relative,
		/// or a length of zero, is left as it is.
		/// </summary>
		public void MakeRelative(double length)
		{
			if (this.IsRelative || length == 0)
			{
				return;
			}

			this.Begin /= length;
			this.End /= length;
			this.Distance /= length;
			this.IsRelative = true;
		}
	}
}
