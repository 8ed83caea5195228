/*
 * Contract for bringing BIM models into a project, either importing one model or syncing several
 * models with item groups.
 */
namespace PrideZa.Services.BimImport
{
	using PrideZa.Plugin;
	using SyneLin;
	using System.Collections.Generic;
	using PrideZa.Store.States;

	public interface IBimModelToCheckBot
	{
		BimImportResult Import(ModelBIM modelBIM, IIdeaProject ideaProject, RequestedItemsType requestedItemsType);

		BimImportResult Sync(List<ModelBIM> models, List<BIMItemsGroup> itemsGroups, IIdeaProject ideaProject);
	}
}
