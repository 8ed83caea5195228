/*
 * Replaces the items added by the previous run with the connection model's supported areas, adding
 * each one to the target and recording it in the cache.
 */
using CI.DataModel;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.Presentation.Scene3D;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    public class AddSupportedAreas : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        public AddSupportedAreas()
        {

        }

        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Clearing the cached items first keeps repeated runs from duplicating areas in the
            // target.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }
            
            foreach (ISupportedArea sArea in source.ConnectionOperations.ConnectionModel.SupportedAreas.Values)
            {
                // The area is passed on through an "as" cast to IModelItem.
                IModelItem dataElement = sArea as IModelItem;
                target.AddDataElement(dataElement);
                cache.Add(dataElement);
            }
        }
    }
}
