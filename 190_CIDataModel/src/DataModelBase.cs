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
			this.DataModelUpdated?.Invoke(new List<IModelItem> { item }, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public void UpdateDataElements(IEnumerable<object> items)
		{
			var updated = items.OfType<IModelItem>().ToList();
			if (updated.Count > 0)
			{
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
				this.DataModelDeleted?.Invoke(removed, EventArgs.Empty);
			}
		}

		/// <inheritdoc/>
		public List<object> DeletedDataList { get; } = new List<object>();

		/// <inheritdoc/>
		public void Notify()
		{
			var deleted = this.DeletedDataList.OfType<IModelItem>().ToList();
			this.DeletedDataList.Clear();
			this.RemoveDataElements(deleted);
			this.DataModelUpdated?.Invoke(this.items.ToList(), EventArgs.Empty);
		}

		/// <summary>Shows or hides the items.</summary>
		public void SetVisibility(IEnumerable<IModelItem> items, bool visible)
		{
			this.DataModelVisiblityChanged?.Invoke(items.ToList(), new DataModelEventArgs(visible));
		}
	}
}
