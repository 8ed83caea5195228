/*
 * Fills the scene with the analysis model's points, one group element per connection and the
 * individual items of the member substructures. As in the other tasks, any previous cache is first
 * handed to RecreateSelectedModelItems and cleared. For connections, the active beams' plates and
 * the active parts are put into a GroupElement, and only that group is attached and cached. For
 * members, the same kinds of items are attached and cached one by one. When SimplifiedView is off,
 * the 2D elements of plates are added as well, either into the group or attached separately.
 */
using System.Linq;

namespace PrideZa.SMember
{
    internal class QueueSettings : SyneLin.Presentation.Scene3D.ISceneBuilderTask<PrideZa.Structure.Presentation.IPresentationData, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(PrideZa.Structure.Presentation.IPresentationData source, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
        {
            if (cache.Any())
            {
                target.RecreateSelectedModelItems(cache);
                cache.Clear();
            }

            // Without a point container no nodes are attached, but the connection and member
            // passes still run.
            if (source.GetAnalysisModel().TryGetContainer<CI.Geometry3D.IPoint3D>(out var nodesContainer))
            {
                foreach (var node in nodesContainer)
                {
                    target.Attach(node as CI.DataModel.IModelItem);
                    cache.Add(node as CI.DataModel.IModelItem);
                }
            }

            var structureModel = source.Connections.Structure as SyneLin.Connections.Structure.ISteelStructureModel;

            foreach (var connectionStructureModel in structureModel.SubStructures.ConnectionsInSubstructure)
            {
                // Each connection becomes exactly one group whose Id is the connection's Id.
                SyneLin.ConnectionPresenter.GroupElement c = new SyneLin.ConnectionPresenter.GroupElement()
                {
                    Id = connectionStructureModel.Connection.Id
                };

                foreach (var connectionBeam in connectionStructureModel.EleBbsInSubs)
                {
                    if (connectionBeam.Value.IsActive)
                    {
                        // Only active beams that are not MemberInSubstructure instances contribute
                        // their plates to the group.
                        if (!(connectionBeam.Value is SyneLin.Connections.Structure.MemberInSubstructure))
                        {
                            if (connectionBeam.Value != null)
                            {
                                foreach (var plate in connectionBeam.Value.EleBpsInMem)
                                {
                                    c.Items.Add(plate.Value as CI.DataModel.IModelItem);

                                    // In the full view a plate that is an IMember2D also adds its
                                    // elements: a plate with 4 elements adds 5 items, while the
                                    // simplified view adds only 1.
                                    if (!setup.Settings.SimplifiedView)
                                    {
                                        if (plate.Value is GALVENO.StructModel.Structure.IMember2D member)
                                        {
                                            foreach (var element2d in member.Elements)
                                            {
                                                c.Items.Add(element2d);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (var connectionPart in connectionStructureModel.EleBpsInSubs)
                {
                    if (connectionPart.Value.IsActive)
                    {
                        var modelItem = connectionPart.Value as CI.DataModel.IModelItem;
                        c.Items.Add(modelItem);

                        // Items that are IPlate are expected to also be IMember2D here, because
                        // the cast result is used without a null check.
                        if (modelItem is SyneLin.Connections.Model.IPlate && !setup.Settings.SimplifiedView)
                        {
                            foreach (var element2d in (modelItem as GALVENO.StructModel.Structure.IMember2D).Elements)
                            {
                                c.Items.Add(element2d);
                            }
                        }
                    }
                }

                // The group is attached and cached once it is filled; the items inside it are not
                // attached on their own.
                target.Attach(c);
                cache.Add(c);
            }

            foreach (var connectionStructureModel in structureModel.SubStructures.MembersInSubstructure)
            {
                foreach (var connectionBeam in connectionStructureModel.EleBbsInSubs)
                {
                    if (connectionBeam.Value.IsActive)
                    {
                        // Unlike the connection pass, this branch applies no MemberInSubstructure
                        // exclusion, so every plate of an active beam is attached directly.
                        foreach (var reinforcementPlate in connectionBeam.Value.EleBpsInMem)
                        {
                            target.Attach(reinforcementPlate.Value as CI.DataModel.IModelItem);
                            cache.Add(reinforcementPlate.Value as CI.DataModel.IModelItem);

                            if (!setup.Settings.SimplifiedView)
                            {
                                if (reinforcementPlate.Value is GALVENO.StructModel.Structure.IMember2D rbp)
                                {
                                    foreach (var element2d in rbp.Elements)
                                    {
                                        // In the full view each 2D element is attached and cached
                                        // on its own, not grouped.
                                        target.Attach(element2d);
                                        cache.Add(element2d);
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (var connectionPart in connectionStructureModel.EleBpsInSubs)
                {
                    if (connectionPart.Value.IsActive)
                    {
                        var modelItem = connectionPart.Value as CI.DataModel.IModelItem;
                        // Active member parts are attached individually, and plates expand to
                        // their elements under the same SimplifiedView rule.
                        target.Attach(modelItem);
                        cache.Add(modelItem);

                        if (modelItem is SyneLin.Connections.Model.IPlate && !setup.Settings.SimplifiedView)
                        {
                            foreach (var element2d in (modelItem as GALVENO.StructModel.Structure.IMember2D).Elements)
                            {
                                target.Attach(element2d);
                                cache.Add(element2d);
                            }
                        }
                    }
                }
            }
        }
    }
}
