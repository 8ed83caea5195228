using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>What a tendon is laid along: the curve its source geometry is measured on.</summary>
	public interface ITendonReferenceGeometry
	{
		/// <summary>Gets the curve the tendon is laid along.</summary>
		IPolyLine3D ReferenceCurve { get; }
	}
}
