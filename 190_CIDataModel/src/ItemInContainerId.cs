using System;

namespace CI.DataModel
{
	/// <summary>
	/// The place of an item in a storage: the id of its container and its own id there.
	/// </summary>
	[Serializable]
	public struct ItemInContainerId
	{
		public ItemInContainerId(Guid containerId, int id)
		{
			this.ContainerId = containerId;
			this.Id = id;
		}

		/// <summary>Gets the id of the container.</summary>
		public Guid ContainerId { get; }

		/// <summary>Gets the item's id in the container.</summary>
		public int Id { get; }
	}
}
