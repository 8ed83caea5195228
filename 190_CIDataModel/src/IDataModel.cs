using System;
using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The items of a scene: the presenters draw what is added, redraw what is updated and take
	/// away what is removed. Each event hands the changed items on as a List of IModelItem.
	/// </summary>
	public interface IDataModel
	{
		/// <summary>Raised when items are added.</summary>
		event EventHandler DataModelCreated;

		/// <summary>Raised when items change.</summary>
		event EventHandler DataModelUpdated;

		/// <summary>Raised when items are removed.</summary>
		event EventHandler DataModelDeleted;

		/// <summary>Raised when items are shown or hidden, with a DataModelEventArgs.</summary>
		event EventHandler DataModelVisiblityChanged;

		/// <summary>Gets the items of the scene.</summary>
		IEnumerable<object> DataCollection { get; }

		/// <summary>Adds an item (told at once, or at the next Notify while no one listens).</summary>
		void AddDataElement(IModelItem item);

		/// <summary>Tells that an item changed.</summary>
		void UpdateDataElement(IModelItem item);

		/// <summary>Tells that the items changed.</summary>
		void UpdateDataElements(IEnumerable<object> items);

		/// <summary>Removes an item.</summary>
		void RemoveDataElement(IModelItem item);

		/// <summary>Removes the items.</summary>
		void RemoveDataElements(IEnumerable<IModelItem> items);

		/// <summary>Items to take away at the next Notify.</summary>
		List<object> DeletedDataList { get; }

		/// <summary>Items taken away and not yet told (no one listened then); told at the next Notify.</summary>
		IList<IModelItem> RemovedItems { get; }

		/// <summary>Items changed and not yet told (no one listened then); told at the next Notify.</summary>
		IList<IModelItem> UpdatedItems { get; }

		/// <summary>Adds an item without telling: it is told as added at the next Notify.</summary>
		void AddModelItem(IModelItem item);

		/// <summary>The items added since the last Notify and not yet told (by AddModelItem, or while no one listened), still in the model.</summary>
		IEnumerable<IModelItem> GetAllUpdateStructureItems();

		/// <summary>Forgets every item and every change not yet told, telling nobody.</summary>
		void Clear();

		/// <summary>
		/// Tells the changes not yet told (the removed, the added and the changed items) and takes away
		/// the items of DeletedDataList; a caller that wants every item redrawn updates DataCollection first.
		/// </summary>
		void Notify();
	}
}
