using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// An opening in a steel member's web (an attribute of the member): its place along the member,
	/// its shape and size, its eccentricity from the web's centre, and the stiffeners around it.
	/// </summary>
	public interface IWebOpening : IModelItem
	{
		/// <summary>Gets or sets the opening's place on the member's line.</summary>
		IPointOnLine XPosition { get; set; }

		WebOpeningShape Shape { get; set; }

		double ExcentricityZ { get; set; }

		/// <summary>Gets or sets the width of a rectangular opening.</summary>
		double Width { get; set; }

		/// <summary>Gets or sets the height of a rectangular opening.</summary>
		double Height { get; set; }

		/// <summary>Gets or sets the radius of a circular opening.</summary>
		double Radius { get; set; }

		WebOpeningStiffener StiffenerType { get; set; }

		double StiffenerThickness { get; set; }

		double StiffenerWidth { get; set; }

		double StiffenerDistance { get; set; }
	}
}
