using System;

namespace CI.DataModel
{
	/// <summary>
	/// Base of the model items: a stored object with an id and a name.
	/// </summary>
	[Serializable]
	public class ElementBase : PersistentBase, IModelItem, ICopyable
	{
		private int id;
		private string name;

		/// <inheritdoc/>
		public Guid ContainerID { get; set; }

		/// <inheritdoc/>
		public virtual int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		/// <inheritdoc/>
		public virtual string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				if (this.name != value)
				{
					this.name = value;
					this.NotifyPropertyChanged(nameof(this.Name));
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the item was edited and its change not yet sent out: an editor sets it,
		/// and clears it once it has sent the item's change notification.
		/// </summary>
		public bool IsDirty { get; set; }

		/// <summary>The name the item takes when its user gives it none: its type's name and its id.</summary>
		public virtual string DefaultName
		{
			get { return this.GetType().Name + " " + this.Id.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		}

		/// <summary>Places the item in a storage: it takes the id of its container and its own id there.</summary>
		/// <param name="storage">The storage the item is put in.</param>
		/// <param name="itemId">The item's container and id in the storage.</param>
		public void Initialize(IContainerStorage storage, ItemInContainerId itemId)
		{
			this.ContainerID = itemId.ContainerId;
			this.Id = itemId.Id;
		}

		/// <summary>Orders the items by id; an item comes after anything that is no model item.</summary>
		/// <param name="obj">The item to compare with.</param>
		/// <returns>Less than 0, 0 or more than 0 as this item's id is lower, equal or higher.</returns>
		public int CompareTo(object obj)
		{
			return obj is IModelItem other ? this.Id.CompareTo(other.Id) : 1;
		}

		/// <summary>Returns a copy that shares the values of this item, without its listeners.</summary>
		/// <returns>The copy.</returns>
		public virtual object GetShallowCopy()
		{
			var copy = (ElementBase)this.MemberwiseClone();
			copy.UnRegisterEvents();
			return copy;
		}
	}
}
