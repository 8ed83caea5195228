using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The steel check data of a member, attached to it: the part of the member that is checked,
	/// from the begin to the end of its check field.
	/// </summary>
	public interface ISteelMemberData : IModelItem
	{
		IPointOnLine CheckFieldBegin { get; set; }

		IPointOnLine CheckFieldEnd { get; set; }
	}
}
