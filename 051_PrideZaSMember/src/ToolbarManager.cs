/*
 * This scene-builder task re-adds to the target every connected beam of every member in the
 * substructure whose BeamType has the 0x40000000 bit set and which has a segment. Each run first
 * removes the items it added last time and clears the caller's cache list, so the list always
 * holds exactly the beams of the latest run. When the model is not an ISteelStructureModel or has
 * no substructure, the run only clears.
 */
namespace PrideZa.SMember
{
	using System.Collections.Generic;
	using System.Linq;

    using SyneLin.Connections.Model;
	using SyneLin.Connections.Structure;
	using SyneLin.Presentation.Scene3D;

	using PrideZa.SMember.Services;
	using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Presentation.SharedDrawers;

    /// <summary>
    /// ConnectionCubeBuild
    /// </summary>
    internal class ToolbarManager : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
        /// <summary>
        /// Build scene items from stuctural model
        /// </summary>
        /// <param name="source">The structural model</param>
        /// <param name="setup">Setup</param>
        /// <param name="target">Target model where the desiging symbols should be stored</param>
        /// <param name="cache">Cache with already converted structural items</param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                target.Remove(cache);
                cache.Clear();
            }

            ISteelStructureModel structureModel = source.Model as ISteelStructureModel;

            if (structureModel?.Substructure != null)
            {
                foreach (IMemberInSubstructureModel meberModel in structureModel.Substructure.MemberInSubstructures)
                {
                    foreach (IConnectedBeam block in meberModel.MemberModel.ConnectedBeams)
                    {
                        // Beams without a segment are skipped even when the bit is set.
                        if ((block.BeamType & 0x40000000) > 0 && block.Segment != null)
                        {
                            // The beam itself is cached as the model item, and it is also recorded
                            // in the cache list so the next run can remove it.
                            target.Cache(block as CI.DataModel.IModelItem);
                            cache.Add(block as CI.DataModel.IModelItem);
                        }
                    }
                }
            }
        }
    }
}
