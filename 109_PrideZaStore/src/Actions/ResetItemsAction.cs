/*
 * Asks the structural model service to reset the given items into a new storage. It then has the
 * connection project creator set up a connection in every connection point of that storage, using
 * a snapshot of its values.
 */
using CI.DataModel;
using CI.Geometry3D;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Store.Actions
{
    public sealed class ResetItemsAction : SetStorageAction
    {
        public ResetItemsAction(IStructuralModelService service, GALVENO.StructModel.IStructuralModel currentStructModel, IEnumerable<IModelItem> items, SyneLin.IIdeaProject project, IConnProjectCreator conProjectCreator)
        {
            Storage = service.ResetItems(currentStructModel, items, project);

            Storage.ConnectionPoints.Values.ToList().ForEach(cp => conProjectCreator.CreateIdeaConInConnectionPoint(project, this.Storage, cp));
        }
    }
}
