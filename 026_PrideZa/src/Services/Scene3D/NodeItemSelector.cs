namespace PrideZa.Services.Scene3D
{
	using System.Collections.Generic;
	using System.Linq;
	using CI.DataModel;
	using CI.DataModel.ResultsData.ConnectionPresenter;
	using GALVENO.StructModel.Structure;

	using GALVENO.UI.Common.Selection;
	using PrideZa.Store.States.Scene3D;
	using PrideZa.Translations;
	using SyneLin.ConnectionPresenter;

	/// <summary>
	/// Selector for node selection.
	/// </summary>
	public class NodeItemSelector : ISelector
	{
		/// <summary>
		/// Connections already representing existing nodes.
		/// </summary>
		private readonly IEnumerable<IConnectionPoint> currentConnections;

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeItemSelector"/> class.
		/// </summary>
		/// <param name="currentConnections"></param>
		public NodeItemSelector(IEnumerable<IConnectionPoint> currentConnections)
		{
			this.CursorScreenTip = Assets.SelectNodeDescription;

			this.SelectedItems = new List<IModelItem>();

			// Held lazily, so the query runs again on each add. A null sequence would throw on the
			// first node check.
			this.currentConnections = currentConnections;
		}

		/// <summary>
		/// Description of the state of the Selector, displayed whenever the cursor hovers above the 3D scene.
		/// </summary>
		public string CursorScreenTip { get; }

		/// <summary>
		/// Gets a set of selected items.
		/// </summary>
		public ICollection<IModelItem> SelectedItems { get; }

		/// <summary>
		/// Adding item to selection
		/// </summary>
		/// <param name="item">Item that has to be added</param>
		public bool AddSelectedItem(IModelItem item)
		{
			// ToggleItem runs before the node filter, so anything it handles skips the filter.
			if (this.ToggleItem(item))
			{
				return true;
			}

			if (item is StructureNodeVM nodeViewModel)
			{
				// Only nodes with no existing connection at their position may be picked. For
				// example, if a connection already resolves to this node's Position, the node is
				// rejected and false is returned.
				if (!this.currentConnections.Any(cp => cp.AsNodeId() == nodeViewModel.Position))
				{
					// The scene node itself is stored, unlike MembersSelector, so Contains and
					// Remove compare the item directly.
					this.SelectedItems.Add(item);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true if the selector contains the item
		/// </summary>
		/// <param name="item"></param>
		public bool Contains(IModelItem item)
		{
			return this.SelectedItems.Contains(item);
		}

		/// <summary>
		/// Remove item from the selection.
		/// </summary>
		/// <param name="item">Item to be removed.</param>
		public bool RemoveItemFromSelection(IModelItem item)
		{
			return this.SelectedItems.Remove(item);
		}

		/// <summary>
		/// Reset selection.
		/// </summary>
		public void Reset()
		{
			this.SelectedItems.Clear();
		}
	}
}
