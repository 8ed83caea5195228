using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D element of a member, on one segment of the member's axis.
	/// </summary>
	[System.Runtime.InteropServices.Guid("ddb020af-e4b7-d3a1-f106-45f356facf2b")]
	public interface IElement1D : IModelItem
	{
		/// <summary>Gets or sets the segment the element lies on.</summary>
		ISegment3D Segment { get; set; }

		/// <summary>Gets the segment the element lies on, where it is straight; otherwise null.</summary>
		ILineSegment3D LineSegment { get; }

		/// <summary>Gets or sets the cross-section at the element's start.</summary>
		GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionBegin { get; set; }

		/// <summary>Gets or sets the cross-section at the element's end.</summary>
		GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionEnd { get; set; }

		double EccentricityBeginY { get; set; }

		double EccentricityEndY { get; set; }

		double EccentricityBeginZ { get; set; }

		double EccentricityEndZ { get; set; }

		/// <summary>Gets or sets the rotation of the element's section about its axis, in radians.</summary>
		double RotationRx { get; set; }

		/// <summary>The element's axes at the relative position on its segment, its rotation not applied.</summary>
		IMatrix44 GetLcsOnPositionNoRotation(double relativePosition);
	}
}
