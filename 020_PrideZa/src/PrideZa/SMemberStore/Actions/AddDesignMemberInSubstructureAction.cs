/*
 * Adds a design member to a sub-structure by calling the service from the constructor; the first
 * result item is kept as the new item id and the other two are passed, in tuple order, to the
 * inherited Set.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class AddDesignMemberInSubstructureAction : SetStorageAction
	{
		private readonly int _newItemId;

		public AddDesignMemberInSubstructureAction(CreateDesignMemberInSubstructureParameters param,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			var result = service.AddDesignMemberInSubstructure(param, currentStorage);
			_newItemId = result.Item1;
			Set(result.Item2);
			Set(result.Item3);
		}

		/// <summary>
		/// Gets the new item id
		/// </summary>
		public int NewItemId => _newItemId;
	}
}
