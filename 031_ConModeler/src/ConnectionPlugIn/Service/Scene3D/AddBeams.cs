/*
 * Adds every primary beam of the connection model to the 3D scene after removing the items its
 * previous run stored in cache. The added items are stored in cache again so the next run can
 * remove them, and all other beam types are left to AddAddedBeams.
 */
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Converts connection objects into model elements
	/// </summary>
	internal class AddBeams : SyneLin.Presentation.Scene3D.ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public AddBeams()
		{
		}

		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
		{
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            foreach (var beam in source.ConnectionOperations.ConnectionModel.Beams)
            {
                if (beam.Value.BeamType == SyneLin.Connections.Model.BeamType.Primary)
                {
                    target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                    cache.Add(beam.Value as CI.DataModel.IModelItem);
                }
            }
        }
    }
}
