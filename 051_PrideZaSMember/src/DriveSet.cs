/*
 * For steel models only, this scene-builder task marks each connection in the substructure that
 * has no members, no plates and no operations by adding an empty-flagged ConnectionCube at that
 * connection's layout. Every run first takes the items it added last time out of the target and
 * clears the caller's cache list, so the list always holds exactly the cubes of the latest run.
 * Models that are not steel, or not an ISteelStructureModel, end with no cubes.
 */
namespace PrideZa.SMember
{
    using System.Collections.Generic;
    using System.Linq;

    using SyneLin.ConnectionPresenter;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;

    using PrideZa.Structure.Presentation;

    /// <summary>
    /// StructureBuilder
    /// </summary>
    internal class DriveSet : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Build scene items from stuctural model
        /// </summary>
        /// <param name="source">The structural model</param>
        /// <param name="target">Target model where the desiging symbols should be stored</param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            // Removing before the material check means switching away from steel still clears the
            // old cubes.
            if (cache.Count > 0)
            {
                target.Remove(cache);
                cache.Clear();
            }

            if (source.MaterialType != SyneLin.WsLibCssService.MaterialType.Steel)
            {
                return;
            }

            ISteelStructureModel structureModel = source.Model as ISteelStructureModel;

            if (structureModel != null)
            {
                foreach (IConnInSubstructModel interactionModel in structureModel.Substructure.ConnInSubstructures)
                {
                    // A connection counts as empty only when all three collections are empty; any
                    // member, plate or operation skips it.
                    if (interactionModel.GetConnInMembers().Count == 0 &&
                        interactionModel.Plates.Count == 0 &&
                        interactionModel.Operations.Count == 0)
                    {
                        ConnectionCube cube = new ConnectionCube();
                        cube.Layout = interactionModel.Layout;
                        cube.IsEmpty = true;

                        ConnectionCube item = cube;
                        // Each cube goes into both the target and the cache list, which is what
                        // lets the next run remove it.
                        target.Cache(item);
                        cache.Add(item);
                    }
                }
            }
        }
    }
}
