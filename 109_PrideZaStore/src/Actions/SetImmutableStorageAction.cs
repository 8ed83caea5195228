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
			// If the container is not a ContainerStorageImmutable, the cast yields null and that
			// null is passed to the constructor.
			Storage = new ContainerStorageImmutable(container as ContainerStorageImmutable);
		}
	}
}
