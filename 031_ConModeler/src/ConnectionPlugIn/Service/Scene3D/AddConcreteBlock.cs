/*
 * Rebuilds the scene's concrete-block items on each run. It first removes the blocks recorded in
 * cache by the previous run. It then wraps every concrete block of the connection model in a
 * ConcreteBlockVM, adds each to the target model and records it in cache.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    internal class AddConcreteBlock : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        public AddConcreteBlock()
        {
        }

        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            // An empty ConcreteBlocks collection leaves the scene without blocks.
            foreach (IConcreteBlock data in source.ConnectionOperations.ConnectionModel.ConcreteBlocks.Values)
            {
                ConcreteBlockVM block = new ConcreteBlockVM(data);
                target.AddDataElement(block);
                cache.Add(block);
            }
        }
    }
}
