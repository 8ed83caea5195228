using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of a bar's axis, with the bend of the bar at it.
	/// </summary>
	public interface IRebarPoint3D : IPoint3D
	{
		/// <summary>Gets or sets the radius the bar is bent to at the point; zero keeps the corner sharp.</summary>
		double BendRadius { get; set; }

		/// <summary>Gets the radius the bar is bent to at the point (<see cref="BendRadius"/>).</summary>
		double BendingRadius { get; }

		/// <summary>Gets or sets the mandrel diameter as a multiple of the bar's diameter.</summary>
		double BendDiameterFactor { get; set; }

		/// <summary>Gets or sets the kind of the point on the bar's path.</summary>
		int PointType { get; set; }

		/// <summary>Makes a copy of the point with its bend.</summary>
		IRebarPoint3D Copy();

		/// <summary>Moves the point by the vector.</summary>
		void Translate(Vector3D translation);
	}
}
