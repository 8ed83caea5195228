using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The stirrup next to a cross-section of its member.
	/// </summary>
	public interface IRebarStirrupInSection
	{
		/// <summary>Gets or sets the stirrups.</summary>
		IRebarStirrups RebarStirrups { get; set; }

		/// <summary>Gets or sets the geometry of the stirrup.</summary>
		IRebarStirrupGeometry RebarStirrupGeometry { get; set; }

		/// <summary>Gets or sets the distance of the stirrup from the section.</summary>
		double DistanceToSection { get; set; }

		/// <summary>Gets or sets where the section is along the member.</summary>
		double RelativeLocationSection { get; set; }

		/// <summary>Gets or sets the direction the stirrup starts in.</summary>
		Vector3D StartDirection { get; set; }
	}
}
