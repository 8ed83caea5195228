using System;

namespace CI.DataModel
{
	/// <summary>
	/// An item of a model: a container keeps it under its id; items compare by id.
	/// </summary>
	public interface IModelItem : IComparable
	{
		/// <summary>Gets the id of the container that keeps the item.</summary>
		Guid ContainerID { get; }

		/// <summary>Gets or sets the id under which the item is kept.</summary>
		int Id { get; set; }

		/// <summary>Gets or sets the name of the item.</summary>
		string Name { get; set; }

		/// <summary>Marks the item changed, so that the next save writes it.</summary>
		void Modify();

		/// <summary>Tells the listeners that all the properties of the item changed.</summary>
		void NotifyAllChanges();
	}
}
