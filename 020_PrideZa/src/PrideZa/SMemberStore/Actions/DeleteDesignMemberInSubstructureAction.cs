/*
 * Deletes a design member from a sub-structure by calling the service in the constructor; unlike
 * the add actions it keeps no id, and both result items go to Set in order.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class DeleteDesignMemberInSubstructureAction : SetStorageAction
	{
		public DeleteDesignMemberInSubstructureAction(DeleteDesignMemberInSubstructureParameters param,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			var result = service.DeleteDesignMemberInSubstructure(param, currentStorage);
			Set(result.Item1);
			Set(result.Item2);
		}
	}
}
