using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support or restraint of the structure.
	/// </summary>
	public interface ISupportGeneral : IModelItem
	{
	}
}
