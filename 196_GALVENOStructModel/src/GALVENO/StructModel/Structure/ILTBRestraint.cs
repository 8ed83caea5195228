using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A lateral-torsional buckling restraint on a member: its kind, the flange it holds, the
	/// length of its symbol and its offset from the member's axis.
	/// </summary>
	public interface ILTBRestraint : IModelItem
	{
		LTBRestraintType RestraintType { get; set; }

		LTBRestraintOrientation RestraintOrientation { get; set; }

		double RestraintLength { get; set; }

		double Offset { get; set; }
	}
}
