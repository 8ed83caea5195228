using CI.DataModel;

namespace CI.ProjectData
{
	/// <summary>
	/// The design data of a member, kept as an item of the model under its id and name.
	/// </summary>
	public interface IMemberData : IModelItem
	{
		/// <summary>Gets the kind of members the data is for (beams or columns).</summary>
		GALVENO.StructModel.Structure.MemberType MemberType { get; }
	}
}
