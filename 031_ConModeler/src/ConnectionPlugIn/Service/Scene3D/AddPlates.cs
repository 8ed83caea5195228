/*
 * Adds the plates and solids of ordinary beams, meaning beams with neither the build-up bit nor
 * the Weld flag, to the scene. Items cached by the previous run are removed first, so the cache
 * mirrors what this run added. A plate is swapped for a BoltedPlateVM when any fastener in its
 * grids has SizeFactor above 1. Solids are added unchanged.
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
	
    #region Connection Draw

    /// <summary>
    /// draws all the plates
    /// </summary>
    internal class AddPlates : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		#region constructors

		/// <summary>
		/// the constructor
		/// </summary>
		public AddPlates()
		{

        }

		#endregion

		#region Public methods

		/// <summary>
		/// executes the build task
		/// </summary>
		/// <param name="source">the source repositiory for the task</param>
		/// <param name="setup">the setup for the build task</param>
		/// <param name="target">the target data model</param>
		/// <param name="cache">the data model item cache</param>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
			List<IModelItem> cache)
        {
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            #region Plates
            // The filter leaves out build-up and weld beams, whose plates are drawn by the parts
            // task.
            foreach (IConnectedBeam beam in source.ConnectionOperations.ConnectionModel.Beams.Values.Where(beam => (beam.OperationId & ConnectionPart.BUILD_UP_PLATES_BIT) <= 0 && (beam.BeamType & BeamType.Weld) != BeamType.Weld))
            {
                // A beam that is invalid for analysis is skipped together with all of its plates
                // and solids.
                if ((beam.BeamType == BeamType.Weld) || !beam.IsValidForAnalysis)
                    continue;

                foreach (KeyValuePair<int, IPlate> platePair in beam.Plates)
                {
                    IModelItem dataElement = platePair.Value as IModelItem;
                    // These are the fastener grids attached to this plate, and they decide whether
                    // the bolted wrapper is used.
                    IEnumerable<IFastenerGrid> grids = source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(platePair.Value);
                    if (grids != null) // And is mass plate
                    {
                        if (grids.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1))) // And has weid
                        {
                            dataElement = new BoltedPlateVM(platePair.Value, grids.ToList());
                        }
                    }
                    target.AddDataElement(dataElement);
                    cache.Add(dataElement);
                }
                // Solids need no wrapper and are added as IModelItem through an "as" cast.
                foreach (ISolidBlock solid in beam.Solids)
                {
                    IModelItem dataElement = solid as IModelItem;
                    target.AddDataElement(dataElement);
                    cache.Add(dataElement);
                }
            }
            #endregion
        }
        #endregion

    }
    #endregion
}
