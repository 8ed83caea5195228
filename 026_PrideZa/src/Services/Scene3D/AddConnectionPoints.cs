/*
 * Builds one ConnectionCube for each connection point found in the source's container storage and
 * adds it to both the target model and the shared cache. Each cube is given its connection point
 * and a boolean that is false only when the point's connection data has a bailout command and its
 * condition value is true. The task returns without adding anything when the storage or the
 * connection point container cannot be obtained.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using PrideZa.Store.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Services.Scene3D
{
	public partial class AddConnectionPoints : ISceneBuilderTask<IPresentationData, SceneBuilderSetup>
	{
		private IModuleService moduleService;

		public AddConnectionPoints(IModuleService moduleService)
		{
			this.moduleService = moduleService;
		}

		/// <summary>
		/// Adds ConnectionPoints to the target data model.
		/// </summary>
		public void ExecuteTask(IPresentationData source, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Grid systems are handled first, and only when this count is positive, so they run
			// even if the connection point steps below return early.
			if (GetGridSystems(cache) > 0)
			{
				GetGridSystems(target, cache);
				GetGridSystemTags(cache);
			}
			IContainerStorage containerStorage = GetContainerStorage(source);
			if (containerStorage == null)
			{
				return;
			}
			IContainer<IConnectionPoint> container;
			if (!containerStorage.TryGetContainer(out container))
			{
				return;
			}
			foreach (IConnectionPoint item in container)
			{
				// A point with no ProjItemConnectionData leaves both bailouts and bailoutCondition
				// null, and flag then stays false.
				ProjItemConnectionData projItemConnectionData = GetPropertyCache(moduleService, GetSettings(source), item, true) as ProjItemConnectionData;
				Dictionary<int, OpCommandData> bailouts = (projItemConnectionData == null) ? null : GetPropertyItem(GetData(projItemConnectionData));
				bool? bailoutCondition = (projItemConnectionData == null) ? ((bool?)null) : GetPropertyValue(GetData(projItemConnectionData));
				// The null check on projItemConnectionData comes first, so bailoutCondition.Value
				// is read only after the other three conditions hold.
				bool flag = projItemConnectionData != null && bailouts != null && Enumerable.Any(GetItemsOrEmpty(bailouts), (OpCommandData x) => IsBailout(x)) && bailoutCondition.Value;
				ConnectionCube connectionCube = CreateConnectionCube();
				SetPropertyValue(connectionCube, item);
				// This is the inverse of the bailout flag: a point with no connection data gets
				// true.
				SetPropertyValue(connectionCube, !flag);
				AddToModel(target, connectionCube);
				cache.Add(connectionCube);
			}
		}
	}
}
