using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A lateral-torsional buckling restraint along a part of a member, from its begin point to
	/// its end point; its symbols are drawn at the spacing.
	/// </summary>
	public interface ILTBRestraintLine : ILTBRestraint
	{
		IPointOnLine BeginPoint { get; set; }

		IPointOnLine EndPoint { get; set; }

		double Spacing { get; set; }
	}
}
