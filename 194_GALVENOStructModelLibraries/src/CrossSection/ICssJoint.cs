using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A joint between the components of a cross-section.
	/// </summary>
	public interface ICssJoint
	{
		string Name { get; set; }

		CssJointType Type { get; set; }

		/// <summary>True where the joint carries its own weight.</summary>
		bool OwnWeight { get; set; }

		IPolyLine2D Geometry { get; set; }
	}
}
