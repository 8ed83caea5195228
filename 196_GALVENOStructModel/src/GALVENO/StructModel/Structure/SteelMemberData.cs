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
