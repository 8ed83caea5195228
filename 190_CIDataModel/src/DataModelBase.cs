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

		// Items added by AddModelItem and not yet told; removals and changes already told when made.
		private readonly List<IModelItem> addedNotTold = new List<IModelItem>();
		private readonly HashSet<IModelItem> toldRemoved = new HashSet<IModelItem>();
		private readonly HashSet<IModelItem> toldUpdated = new HashSet<IModelItem>();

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
			this.DataModelCreated?.Invoke(new List<IModelItem> { item }, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public void UpdateDataElement(IModelItem item)
		{
			this.RecordUpdated(new[] { item });
			this.DataModelUpdated?.Invoke(new List<IModelItem> { item }, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public void UpdateDataElements(IEnumerable<object> items)
		{
			var updated = items.OfType<IModelItem>().ToList();
			if (updated.Count > 0)
			{
				this.RecordUpdated(updated);
				this.DataModelUpdated?.Invoke(updated, EventArgs.Empty);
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
				foreach (IModelItem item in removed)
				{
					this.addedNotTold.Remove(item);
					this.RemovedItems.Add(item);
					this.toldRemoved.Add(item);
				}

				this.DataModelDeleted?.Invoke(removed, EventArgs.Empty);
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
			var removedNotTold = this.RemovedItems.Where(i => !this.toldRemoved.Contains(i)).Distinct().ToList();
			var addedNotTold = this.addedNotTold.ToList();
			var updatedNotTold = this.UpdatedItems.Where(i => !this.toldUpdated.Contains(i) && !this.items.Contains(i)).Distinct().ToList();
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
			this.DataModelUpdated?.Invoke(this.items.ToList(), EventArgs.Empty);
		}

		private void RecordUpdated(IEnumerable<IModelItem> updated)
		{
			foreach (IModelItem item in updated)
			{
				this.UpdatedItems.Add(item);
				this.toldUpdated.Add(item);
			}
		}

		private void ForgetChanges()
		{
			this.RemovedItems.Clear();
			this.UpdatedItems.Clear();
			this.toldRemoved.Clear();
			this.toldUpdated.Clear();
		}

		/// <summary>Shows or hides the items.</summary>
		public void SetVisibility(IEnumerable<IModelItem> items, bool visible)
		{
			this.DataModelVisiblityChanged?.Invoke(items.ToList(), new DataModelEventArgs(visible));
		}
	}
}
