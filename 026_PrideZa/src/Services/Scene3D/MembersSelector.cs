namespace PrideZa.Services.Scene3D
{
	using System.Collections.Generic;
	using System.Linq;
	using CI.DataModel;
	using CI.DataModel.ResultsData.ConnectionPresenter;
	using GALVENO.UI.Common.Selection;
	using PrideZa.Store.States.Scene3D;
	using PrideZa.Translations;
	using SyneLin.ConnectionPresenter;

	/// <summary>
	/// Selector for member item selection.
	/// </summary>
	public class MembersSelector : ISelector
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MembersSelector"/> class.
		/// </summary>
		/// <param name="currentSelection"></param>
		public MembersSelector(ICollection<IModelItem> currentSelection = null)
		{
			this.CursorScreenTip = Assets.SelectItemDescription;

			// A passed collection is used directly, not copied, so adds and removes here change
			// the caller's collection too.
			this.SelectedItems = currentSelection ?? new List<IModelItem>();
		}

		/// <summary>
		/// Gets a set of selected items.
		/// </summary>
		public ICollection<IModelItem> SelectedItems { get; }

		/// <summary>
		/// Adding item to selection
		/// </summary>
		/// <param name="item">Item that has to be added</param>
		public virtual bool AddSelectedItem(IModelItem item)
		{
			// ToggleItem is asked first, so an item it handles never reaches the member mapping
			// below.
			if (this.ToggleItem(item))
			{
				return true;
			}

			if (item is DesignMemberVM designMemberVM)
			{
				// The BuilderStack of the member is stored, not the scene member itself. Contains
				// and RemoveItemFromSelection map members the same way so the three stay
				// consistent. No duplicate check is made here.
				this.SelectedItems.Add(designMemberVM.BuilderStack());
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if the selector contains the item
		/// </summary>
		/// <param name="item"></param>
		public bool Contains(IModelItem item)
		{
			// Only members can match, because the lookup key is their BuilderStack. Anything else
			// gives false even if it was stored directly.
			return item is DesignMemberVM dm && this.SelectedItems.Contains(dm.BuilderStack());
		}

		/// <summary>
		/// Remove item from the selection.
		/// </summary>
		/// <param name="item">Item to be removed.</param>
		public bool RemoveItemFromSelection(IModelItem item)
		{
			if (item is DesignMemberVM dm)
			{
				// Maps to the same stored object that AddSelectedItem added. Other items are
				// removed as given.
				item = dm.BuilderStack();
			}

			return this.SelectedItems.Remove(item);
		}

		/// <summary>
		/// Reset selection.
		/// </summary>
		public void Reset()
		{
			this.SelectedItems.Clear();
		}

		/// <summary>
		/// Description of the state of the Selector, displayed whenever the cursor hovers above the 3D scene.
		/// </summary>
		public string CursorScreenTip { get; }
	}
}
