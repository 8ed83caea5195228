using System;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace CI.ProjectData
{
	/// <summary>
	/// The design data of members of one kind (beams or columns).
	/// </summary>
	[Serializable]
	public class MemberData : ElementBase, IMemberData
	{
		/// <inheritdoc/>
		public MemberType MemberType { get; set; }
	}
}
