/*
 * Updates a related member point through the service in the constructor and forwards both returned
 * items to Set; the action keeps no id or other result.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Services;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class UpdateRelatedMemberPointAction : SetStorageAction
	{
		public UpdateRelatedMemberPointAction(UpdateRelatedMemberPointParameters param,
			ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			var result = service.UpdateRelatedMemberPoint(param, currentStorage);
			Set(result.Item1);
			Set(result.Item2);
		}
	}
}
