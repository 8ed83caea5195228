using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.DataModel
{
	/// <summary>
	/// The items of a scene, telling its presenters what is added, changed and removed.
	/// </summary>
	public class DataModelBase : IDataModel
	{
		private readonly List<IModelItem> items = new List<IModelItem>();

		// Items added by AddModelItem and not yet told.
		private readonly List<IModelItem> addedNotTold = new List<IModelItem>();

		/// <inheritdoc/>
		public event EventHandler DataModelCreated;

		/// <inheritdoc/>
		public event EventHandler DataModelUpdated;

		/// <inheritdoc/>
		public event EventHandler DataModelDeleted;

		/// <inheritdoc/>
		public event EventHandler DataModelVisiblityChanged;

		/// <inheritdoc/>
		public IEnumerable<object> DataCollection => this.items;

		/// <inheritdoc/>
		public void AddDataElement(IModelItem item)
		{
			if (item == null || this.items.Contains(item))
			{
				return;
			}

			this.items.Add(item);
			if (this.DataModelCreated != null)
			{
				this.DataModelCreated.Invoke(new List<IModelItem> { item }, EventArgs.Empty);
			}
			else
			{
				// No one listens: the addition waits, as AddModelItem's, for the next Notify.
				this.addedNotTold.Add(item);
			}
		}

		/// <inheritdoc/>
		public void UpdateDataElement(IModelItem item)
		{
			this.TellUpdated(new List<IModelItem> { item });
		}

		/// <inheritdoc/>
		public void UpdateDataElements(IEnumerable<object> items)
		{
			var updated = items.OfType<IModelItem>().ToList();
			if (updated.Count > 0)
			{
				this.TellUpdated(updated);
			}
		}

		/// <inheritdoc/>
		public void RemoveDataElement(IModelItem item)
		{
			this.RemoveDataElements(new[] { item });
		}

		/// <inheritdoc/>
		public void RemoveDataElements(IEnumerable<IModelItem> items)
		{
			var removed = items.Where(this.items.Remove).ToList();
			if (removed.Count > 0)
			{
				removed.ForEach(i => this.addedNotTold.Remove(i));
				if (this.DataModelDeleted != null)
				{
					this.DataModelDeleted.Invoke(removed, EventArgs.Empty);
				}
				else
				{
					// No one listens: the removal waits in RemovedItems.
					removed.ForEach(this.RemovedItems.Add);
				}
			}
		}

		/// <inheritdoc/>
		public List<object> DeletedDataList { get; } = new List<object>();

		/// <inheritdoc/>
		public IList<IModelItem> RemovedItems { get; } = new List<IModelItem>();

		/// <inheritdoc/>
		public IList<IModelItem> UpdatedItems { get; } = new List<IModelItem>();

		/// <inheritdoc/>
		public void AddModelItem(IModelItem item)
		{
			if (item == null || this.items.Contains(item))
			{
				return;
			}

			this.items.Add(item);
			this.addedNotTold.Add(item);
		}

		/// <inheritdoc/>
		public IEnumerable<IModelItem> GetAllUpdateStructureItems()
		{
			return this.addedNotTold.ToList();
		}

		/// <inheritdoc/>
		public void Clear()
		{
			this.items.Clear();
			this.addedNotTold.Clear();
			this.DeletedDataList.Clear();
			this.ForgetChanges();
		}

		/// <inheritdoc/>
		public void Notify()
		{
			var removedNotTold = this.RemovedItems.Distinct().ToList();
			var addedNotTold = this.addedNotTold.ToList();
			var updatedNotTold = this.UpdatedItems.Distinct().ToList();
			this.addedNotTold.Clear();
			if (removedNotTold.Count > 0)
			{
				this.DataModelDeleted?.Invoke(removedNotTold, EventArgs.Empty);
			}

			if (addedNotTold.Count > 0)
			{
				this.DataModelCreated?.Invoke(addedNotTold, EventArgs.Empty);
			}

			if (updatedNotTold.Count > 0)
			{
				this.DataModelUpdated?.Invoke(updatedNotTold, EventArgs.Empty);
			}

			var deleted = this.DeletedDataList.OfType<IModelItem>().ToList();
			this.DeletedDataList.Clear();
			this.RemoveDataElements(deleted);
			this.ForgetChanges();
		}

		private void TellUpdated(List<IModelItem> updated)
		{
			if (this.DataModelUpdated != null)
			{
				this.DataModelUpdated.Invoke(updated, EventArgs.Empty);
			}
			else
			{
				// No one listens: the change waits in UpdatedItems.
				updated.ForEach(this.UpdatedItems.Add);
			}
		}

		private void ForgetChanges()
		{
			this.RemovedItems.Clear();
			this.UpdatedItems.Clear();
		}

		/// <summary>Shows or hides the items.</summary>
		public void SetVisibility(IEnumerable<IModelItem> items, bool visible)
		{
			this.DataModelVisiblityChanged?.Invoke(items.ToList(), new DataModelEventArgs(visible));
		}
	}
}
