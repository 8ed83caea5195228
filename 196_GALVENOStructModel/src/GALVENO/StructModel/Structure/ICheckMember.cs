using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A member that a check works on, with the data of the check attached as attributes.
	/// </summary>
	public interface ICheckMember : IModelItem, IMemberAttributes
	{
		/// <summary>Returns a copy of the member.</summary>
		/// <returns>The copy.</returns>
		object Clone();
	}
}
