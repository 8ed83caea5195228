using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The steel check data of a member; a new one checks the whole member.
	/// </summary>
	[Serializable]
	public class SteelMemberData : ElementBase, ISteelMemberData
	{
		public SteelMemberData()
		{
		}

		public SteelMemberData(IMember1D member)
		{
			this.CheckFieldBegin = new PointOnLine(member.Geometry, 0.0);
			this.CheckFieldEnd = new PointOnLine(member.Geometry, 1.0);
		}

		/// <inheritdoc/>
		public IPointOnLine CheckFieldBegin { get; set; }

		/// <inheritdoc/>
		public IPointOnLine CheckFieldEnd { get; set; }
	}
}
