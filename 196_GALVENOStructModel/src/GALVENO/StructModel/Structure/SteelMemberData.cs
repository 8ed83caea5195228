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
			// The end is kept back from the member's end, as the member data editor reads and sets it.
			this.CheckFieldEnd = new PointOnLine(member.Geometry, 0.0, true, false);
		}

		/// <inheritdoc/>
		public IPointOnLine CheckFieldBegin { get; set; }

		/// <inheritdoc/>
		public IPointOnLine CheckFieldEnd { get; set; }

		/// <summary>
		/// A copy with check-field points of its own: the member data editor moves the copy's
		/// points, which must leave this data's range as it is until the edit is taken.
		/// </summary>
		public override object GetShallowCopy()
		{
			var copy = (SteelMemberData)base.GetShallowCopy();
			copy.CheckFieldBegin = (this.CheckFieldBegin as ICopyable)?.GetShallowCopy() as IPointOnLine ?? this.CheckFieldBegin;
			copy.CheckFieldEnd = (this.CheckFieldEnd as ICopyable)?.GetShallowCopy() as IPointOnLine ?? this.CheckFieldEnd;
			return copy;
		}
	}
}
