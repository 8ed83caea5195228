/*
 * Collects plate items from the member substructures for the scene. Items cached by an earlier run
 * are first handed to RecreateSelectedModelItems and the list is cleared, so afterwards the cache
 * holds only what this run attaches. For each member in the substructure it attaches the parts
 * that are plates, plus the plates of beams whose flags have bit 0x40000000 set, and adds each of
 * them to the cache.
 */
using System.Linq;

namespace PrideZa.SMember
{
    internal class MethodQueue : SyneLin.Presentation.Scene3D.ISceneBuilderTask<PrideZa.Structure.Presentation.IPresentationData, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(PrideZa.Structure.Presentation.IPresentationData source, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
        {
            if (cache.Any())
            {
                // The recreated items are not used; the step exists to hand over the previous
                // cache before it is emptied.
                var recreatedSelectedModelItems = target.RecreateSelectedModelItems(cache);
                cache.Clear();
            }

            var structureModel = source.Connections.Structure as SyneLin.Connections.Structure.ISteelStructureModel;

            // With no steel structure model or no substructures, only the cache handover above
            // takes effect.
            if (structureModel?.SubStructures != null)
            {
                foreach (var connectionStructureModel in structureModel.SubStructures.MembersInSubstructure)
                {
                    foreach (var connectionPart in connectionStructureModel.EleBpsInSubs.Values)
                    {
                        // Parts that are not IPlate are skipped.
                        if (connectionPart is SyneLin.Connections.Model.IPlate plate)
                        {
                            target.Attach(plate as CI.DataModel.IModelItem);
                            cache.Add(plate as CI.DataModel.IModelItem);
                        }
                    }

                    foreach (var connectedBeam in connectionStructureModel.EleBbsInSubs.Values)
                    {
                        // Beams without this flag bit contribute none of their plates.
                        if ((connectedBeam.BeamFlags & 0x40000000) > 0)
                        {
                            foreach (var reinforcementPlate in connectedBeam.EleBpsInMem)
                            {
                                target.Attach(reinforcementPlate.Value as CI.DataModel.IModelItem);
                                cache.Add(reinforcementPlate.Value as CI.DataModel.IModelItem);
                            }
                        }
                    }
                }
            }
        }
    }
}
