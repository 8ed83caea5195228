using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A lateral-torsional buckling restraint at a point of a member, or repeated from there
	/// RepeatN times at a distance (up to the member's end where it is distributed).
	/// </summary>
	public interface ILTBRestraintPoint : ILTBRestraint
	{
		IPointOnLine Point { get; set; }

		bool IsRepeated { get; set; }

		int RepeatN { get; set; }

		bool IsDistributed { get; set; }

		double Distance { get; set; }
	}
}
