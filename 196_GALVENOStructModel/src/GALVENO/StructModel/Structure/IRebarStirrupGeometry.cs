using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of one stirrup laid along its member.
	/// </summary>
	public interface IRebarStirrupGeometry
	{
		/// <summary>Gets where the stirrup is along the member.</summary>
		double RelativeLocation { get; }

		/// <summary>Gets the stirrup's placement.</summary>
		IMatrix44 GetGeometricPlacement();

		/// <summary>Gets the stirrup's outline.</summary>
		IPolyLine3D GetIPolyLine3D();

		/// <summary>Makes a copy of the stirrup's geometry.</summary>
		IRebarStirrupGeometry Clone();
	}
}
