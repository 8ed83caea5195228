using CI.DataModel;

namespace GALVENO.SWCCCheckData
{
	/// <summary>
	/// A design group's steel design options: an item of the model's storage, given to the members
	/// of its design group as their attribute.
	/// </summary>
	public interface IDesignOptionSteelData : IModelItem
	{
	}
}
