using CI.DataModel;

namespace GALVENO.UI.Common.Selection
{
	/// <summary>
	/// Decides which of the items in the scene may be picked at all during a selection.
	/// </summary>
	public interface ISelectionRule
	{
		/// <summary>
		/// True when the user may pick the item.
		/// </summary>
		bool CanSelect(IModelItem item);
	}
}
