using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Takes into the state the storage that the concrete section check's editing made, where it differs from
	/// the state's storage.
	/// </summary>
	public sealed class UpdateStorageFromRcsAction : IAction
	{
		private UpdateStorageFromRcsAction(ContainerStorageImmutable storage, ChangeLogger changes)
		{
			this.Storage = storage;
			this.Changes = changes;
		}

		/// <summary>Gets the new storage, or null where the edit changed nothing (the state keeps its storage).</summary>
		public ContainerStorageImmutable Storage { get; }

		/// <summary>Gets the changes that the comparer found, or null where there are none.</summary>
		public ChangeLogger Changes { get; }

		/// <summary>Creates the action from the state's storage and the edited one, as the comparer tells them apart.</summary>
		public static UpdateStorageFromRcsAction Create(ContainerStorageImmutable storage, ContainerStorageImmutable updatedStorage, StorageComparer comparer)
		{
			ChangeLogger changes = comparer.Compare(storage, updatedStorage);
			return new UpdateStorageFromRcsAction(changes == null ? null : updatedStorage, changes);
		}
	}
}
