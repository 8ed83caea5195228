namespace CI.Geometry3D
{
	/// <summary>
	/// A point that lies on a polyline. Its position is relative to the polyline's length (0 at
	/// the start, 1 at the end) or a length, and is measured from the start or from the end.
	/// </summary>
	public interface IPointOnLine : IPoint3D
	{
		IPolyLine3D PolyLine { get; set; }

		double Position { get; set; }

		/// <summary>Gets or sets whether the position is relative to the polyline's length.</summary>
		bool IsRelative { get; set; }

		/// <summary>Gets or sets whether the position is measured from the polyline's start.</summary>
		bool IsFromStart { get; set; }

		/// <summary>Gets the position relative to the length, measured from the start.</summary>
		double RelativePositionFromStart { get; }

		/// <summary>Gets the distance from the polyline's start along it.</summary>
		double AbsolutePositionFromStart { get; }

		/// <summary>Gets the position as a length, measured from the start or the end it is measured from.</summary>
		double GetAbsolutePosition();
	}
}
