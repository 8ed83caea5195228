using CI.Geometry3D;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// A point of a tendon's axis, with its position along the tendon.
	/// </summary>
	public interface ITendonPoint3D : IPoint3D
	{
		/// <summary>Gets or sets the position of the point along the tendon.</summary>
		double Position { get; set; }

		/// <summary>Gets the point in space.</summary>
		IPoint3D Point { get; }

		/// <summary>Gets the tangent of the tendon's axis at the point.</summary>
		Vector3D Vector { get; }
	}
}
