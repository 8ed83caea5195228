/*
 * Rebuilds the fastener items of the 3D scene from the connector grids flagged valid for analysis.
 * Items from the previous run, held in cache, are removed first. Each anchor is then wrapped in an
 * AnchorVM and each bolt in a BoltVM, and every new item goes into both target and cache so the
 * next run can remove it.
 */
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Converts connection objects into model elements
	/// </summary>
	internal class AddAnchorResults : SyneLin.Presentation.Scene3D.ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public AddAnchorResults()
		{
		}

		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
		{
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            foreach (var grid in source.ConnectionOperations.ConnectionModel.ConnectorGrids)
            {
                if (grid.Value.IsValidForAnalysis)
                {
                    var fastenerGrid = grid.Value;
                    foreach (var fastener in fastenerGrid.Fasteners)
                    {
                        // The anchor test comes first, so a fastener that implements both IAnchor
                        // and IBolt becomes an AnchorVM; fasteners of neither type are skipped.
                        if (fastener is SyneLin.Connections.Model.IAnchor)
                        {
                            CI.DataModel.IModelItem anchorItem = new SyneLin.ConnectionPresenter.AnchorVM(fastenerGrid, fastener as SyneLin.Connections.Model.IAnchor);
                            target.AddDataElement(anchorItem);
                            cache.Add(anchorItem);
                        }
                        else if (fastener is SyneLin.Connections.Model.IBolt)
                        {
                            CI.DataModel.IModelItem boltItem = new SyneLin.ConnectionPresenter.BoltVM(fastenerGrid, fastener as SyneLin.Connections.Model.IBolt);
                            target.AddDataElement(boltItem);
                            cache.Add(boltItem);
                        }
                    }
                }
            }
        }
    }
}
