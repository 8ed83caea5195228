using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The source geometry of a tendon: what the user gives (spans, polygons or a pretensioned
	/// strand group), from which the tendon's path along its reference geometry is worked out.
	/// </summary>
	public interface ITendonSourceGeometry : IModelItem
	{
		/// <summary>Gets the worked-out path of the tendon in the XY projection.</summary>
		IPolyLine2D CurveXY { get; }

		/// <summary>Gets the worked-out path of the tendon in the XZ projection.</summary>
		IPolyLine2D CurveXZ { get; }

		/// <summary>Gets or sets whether the XY projection is locked against editing (1) or not (0).</summary>
		int LockedXY { get; set; }

		/// <summary>Gets or sets whether the XZ projection is locked against editing (1) or not (0).</summary>
		int LockedXZ { get; set; }

		/// <summary>Copies this source geometry onto another one, over the given reference geometry.</summary>
		void CopyTo(ITendonSourceGeometry target, ITendonReferenceGeometry referenceGeometry);
	}
}
