/*
 * Replaces the welds drawn last time. It removes the cached items, then, for a steel structure
 * with a substructure, adds every weld of each member's connection data to the target and records
 * each one in the cache for removal on the next run.
 */
#nullable enable
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;

namespace PrideZa.SMember
{
    internal class ViewHelper : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        public ViewHelper()
        {
        }

        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                target.RemoveModelItems(cache);
                cache.Clear();
            }

            // A model that is not a steel structure yields null here, so the target is only
            // cleared.
            ISteelStructureModel? steelStructure = source.StructureModel as ISteelStructureModel;
            if (steelStructure?.Substructure != null)
            {
                foreach (var member in steelStructure.Substructure.Members)
                {
                    foreach (var weld in member.ConnectionData.Welds)
                    {
                        target.AddModelItem(weld as IModelItem);

                        cache.Add(weld as IModelItem);
                    }
                }
            }
        }
    }
}
