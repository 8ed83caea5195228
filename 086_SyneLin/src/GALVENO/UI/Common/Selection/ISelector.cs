using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.UI.Common.Selection
{
	/// <summary>
	/// Collects the items that the user picks in the scene and decides which of them it takes.
	/// </summary>
	public interface ISelector
	{
		/// <summary>
		/// The hint shown beside the cursor while picking.
		/// </summary>
		string CursorScreenTip { get; }

		/// <summary>
		/// The items taken so far.
		/// </summary>
		ICollection<IModelItem> SelectedItems { get; }

		/// <summary>
		/// Takes a picked item; false when the selector does not take it.
		/// </summary>
		bool AddSelectedItem(IModelItem item);

		/// <summary>
		/// True when the item is taken.
		/// </summary>
		bool Contains(IModelItem item);

		/// <summary>
		/// Gives a taken item back; false when it was not taken.
		/// </summary>
		bool RemoveItemFromSelection(IModelItem item);

		/// <summary>
		/// Gives all the items back.
		/// </summary>
		void Reset();
	}
}
