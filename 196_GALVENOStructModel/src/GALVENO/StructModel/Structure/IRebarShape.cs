using CI.Geometry3D;
using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The shape of a bar: its axis, its hooks and the extensions at its ends.
	/// </summary>
	public interface IRebarShape
	{
		/// <summary>Gets or sets the axis.</summary>
		IRebarPolyLine3D Geometry { get; set; }

		/// <summary>Gets or sets the hook at the start, or null.</summary>
		IRebarHookBase StartHook { get; set; }

		/// <summary>Gets or sets the hook at the end, or null.</summary>
		IRebarHookBase EndHook { get; set; }

		/// <summary>Gets the points of the axis.</summary>
		IList<IRebarPoint3D> RebarPointsPrimary { get; }

		/// <summary>Gets the point of the start hook.</summary>
		IRebarPoint3D HookPoint1 { get; }

		/// <summary>Gets the point of the end hook.</summary>
		IRebarPoint3D HookPoint2 { get; }

		/// <summary>Gets the axis as a plain polyline.</summary>
		IPolyLine3D GetAxis();

		/// <summary>Gets the axis with its bends.</summary>
		IRebarPolyLine3D GetRebarPolyLine3D();

		/// <summary>Gets the axis with its bends, as <see cref="Geometry"/>.</summary>
		IRebarPolyLine3D PolyLine { get; }

		/// <summary>Takes the axis and the hooks of another shape.</summary>
		void CopyFrom(IRebarShape source);
	}
}
