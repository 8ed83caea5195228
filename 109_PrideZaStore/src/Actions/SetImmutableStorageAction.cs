/*
 * Wraps any container storage in a new immutable storage and carries it as the action's storage.
 */
using CI.DataModel;
using GALVENO.StructModel;
using SyneLin.OpenModel;
using PrideZa.Store.Model;

namespace PrideZa.Store.Actions
{
	public sealed class SetImmutableStorageAction : SetStorageAction
	{
		public SetImmutableStorageAction(IContainerStorage container)
		{
			Storage = new ContainerStorageImmutable(container);
		}
	}
}
