/*
 * Sets a design member's X rotation by running the service in the constructor and passing both
 * returned items to the inherited Set, in tuple order.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class SetDesignMemberRotationXAction : SetStorageAction
	{
		public SetDesignMemberRotationXAction(SetDesignMemberRotationXParams param,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			var result = service.SetDesignMemberRotationX(param, currentStorage);
			Set(result.Item1);
			Set(result.Item2);
		}
	}
}
