/*
 * Checks whether newly imported BIM models still match the connection points picked for geometry
 * sync, and adds a marker to a result object for each mismatch. Validate stores the structural
 * model and selection in fields and finds each selected connection point in the new models by Id.
 * It then compares connected-member counts and passes matching points to ValidateConnectedMembers,
 * which compares members, element counts and element end points. A moved point is tolerated when
 * every design member using it belongs to the selection; the point helpers decide this from the
 * stored fields, so they rely on Validate having run first. ValidateMergedDesignMembers is
 * independent and flags a merged design member whose new elements carry differing cross-sections.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Helpers;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.BimImporter;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.States;
using PrideZa.Store.Validators;
using System;
using System.Collections.Generic;
using System.Linq;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Segment3D = SyneLin.OpenModel.Geometry3D.Segment3D;
using ConnectionPoint = SyneLin.OpenModel.Connection.ConnectionPoint;

namespace PrideZa.Validators
{
    internal sealed class BimGeometrySyncValidator : IBimGeometrySyncValidator
    {
        private static readonly IIdeaLogger ideaLogger = LoggerFactory.CreateDefaultIdeaLogger();
        /// <summary>
        /// Set on each Validate call and read by AffectsPointNonSyncItem and its helpers; null
        /// until Validate has run once.
        /// </summary>
        private IStructuralModel currentStructuralModel;
        /// <summary>
        /// Selection from the latest Validate call; only the connection points in it count when
        /// deciding whether a moved point touches unselected design members.
        /// </summary>
        private IList<SelectedItem> items2sync;

        public BimGeometrySyncValidator()
        {
        }

        public IBimEntitySyncValidatorResult Validate(
          IList<SelectedItem> items2sync,
          IList<ModelBIM> newBimModels,
          IStructuralModel currentStructuralModel)
        {
            ideaLogger.LogDebug($"\t{nameof(Validate)}");
            // These must be stored before ValidateConnectedMembers runs, because its point checks
            // read both fields.
            this.currentStructuralModel = currentStructuralModel;
            this.items2sync = items2sync;
            BimGeometrySyncValidatorResult validatorResult = new BimGeometrySyncValidatorResult();
            foreach (var selItem in items2sync)
            {
                // Resolves the selection entry to the current model item; only items that are
                // connection points are checked further, others get no marker.
                IModelItem modelItem = currentStructuralModel.GetContainers().GetModelItem(selItem);
                
                if(modelItem is IConnectionPoint currentConnectionPoint)
                {
                    // openModel is the model holding the matching point; element, segment and
                    // point references are later resolved only within it.
                    var (newConnectionPoint, openModel) = GetBimConnectionPoint(modelItem, newBimModels);
                    if (newConnectionPoint == null)
                    {
                        ideaLogger.LogDebug($"ValroTra.{nameof(ConditionResolve.GEOMETRY_SYNC_NODE_NOT_FOUND)}: {EntityResolver.GetShortId(currentConnectionPoint)}");
                        // The point no longer exists in any new model, so the marker refers to the
                        // current point alone.
                        validatorResult.Add(EntityResolver.GetConnectionPointMarker(currentConnectionPoint));
                    }
                    else
                    {
                        // A continuous support whose design member is merged (more than one
                        // member) adds one to the expected count. Example: 3 supports, one of them
                        // continuous and merged, means the new point must list 4 connected
                        // members.
                        int merged = currentConnectionPoint.Supports.Count<IConnectedMember>((i => i.IsContinuous && IsMerged(i.DesignMember)));
                        if (newConnectionPoint.ConnectedMembers.Count != currentConnectionPoint.Supports.Count + merged)
                        {
                            ideaLogger.LogDebug($"ValroTra.{nameof(ConditionResolve.GEOMETRY_SYNC_WRONG_CONNECTED_MEMBER_COUNT)}: currentCount =  {currentConnectionPoint.Supports.Count} !=  {newConnectionPoint.ConnectedMembers.Count} newCount");
                            // This marker carries both the current and the new point.
                            validatorResult.Add(EntityResolver.GetConnectionPointMarker(currentConnectionPoint, newConnectionPoint));
                        }
                        else
                        {
                            // Reached only when the counts agree; per-member problems are added to
                            // validatorResult inside the call.
                            bool allMemberAreValid = ValidateConnectedMembers(currentConnectionPoint, newConnectionPoint, openModel, ref validatorResult);
                        }
                    }
                }
            }
            return validatorResult;
        }

        /// <summary>
        /// Does not read or set the stored fields, so it works without a prior Validate call.
        /// </summary>
        public IBimEntitySyncValidatorResult ValidateMergedDesignMembers(
          IList<SelectedItem> items2sync,
          List<ModelBIM> modelBIMs,
          IStructuralModel structuralModel)
        {
            // Without a design member container, or without any merged design member, there is
            // nothing to check and a result built from a null list is returned.
            IContainer<IDesignMember> container;
            if (!structuralModel.GetContainers().TryGetContainer(out container))
                return new BimGeometrySyncValidatorResult(default(List<IDesignMember>));
            var mergedDesignMembers = container.Where(dm => IsMerged(dm)).ToArray();
            if (mergedDesignMembers.Length == 0)
                return new BimGeometrySyncValidatorResult(default(List<IDesignMember>));
            ideaLogger.LogDebug($"\t{nameof(ValidateMergedDesignMembers)} - {mergedDesignMembers.Length}");
            var wrongDesignMembers = new List<IDesignMember>();
            // Any stops at the first selected item whose lambda returns true, and the list is
            // appended only just before that return, so at most one design member is reported.
            if (items2sync.Any<SelectedItem>(i =>
            {
                IModelItem modelItem = structuralModel.GetContainers().GetModelItem(i);
                if (modelItem is IConnectionPoint connectionPoint)
                {
                    // Keeps only supports whose design member is one of the merged design members
                    // found above.
                    IEnumerable<IConnectedMember> mergedMembers = connectionPoint.Supports.Where(cm => mergedDesignMembers.Contains<IModelItem>(cm.DesignMember));
                    if (mergedMembers.Any())
                    {
                        // A selected point with no corresponding new model is skipped rather than
                        // flagged.
                        OpenModel openModel = GetCorrespondingModel(modelItem, modelBIMs);
                        if (openModel == null)
                            return false;
                        foreach (IConnectedMember cm in mergedMembers)
                        {
                            IDesignMember designMember = cm.DesignMember as IDesignMember;
                            // The current member Ids select the matching Member1D entries of the
                            // new model.
                            var currentMembers = designMember.Members.OfType<IMember1D>().ToArray();
                            // Collects the begin and end cross-section of every element of those
                            // members, dropping null references; the query is lazy and is
                            // enumerated again by each of the two calls below.
                            IEnumerable<CrossSection> crossSections = openModel.Member1D
                                .Where(m => currentMembers.Any(mm => mm.Id == m.Id))
                                .SelectMany(m => m.Element1D)
                                .Select(e => openModel.GetItem(e) as Element1D)
                                .SelectMany(e => new ReferenceElement[] { e.CrossSectionBegin, e.CrossSectionEnd })
                                .Where(c => c != null)
                                .Select(c => openModel.GetItem(c) as CrossSection);
                            CrossSection firstCss = crossSections.FirstOrDefault();
                            if (firstCss != null)
                            {
                                // Example: cross-section Ids 5, 5, 7 fail because 7 differs from
                                // the first Id 5; a member whose elements have no cross-section
                                // references passes.
                                if (!crossSections.Skip<CrossSection>(1).All<CrossSection>(c => c.Id == firstCss.Id))
                                {
                                    wrongDesignMembers.Add(designMember);
                                    return true;
                                }
                            }
                        }
                    }
                }
                // Non-connection items and points without merged supports never mark anything.
                return false;
            }))
                return new BimGeometrySyncValidatorResult(wrongDesignMembers);
            // Reached when no selected item produced a mismatch.
            return new BimGeometrySyncValidatorResult(default(List<IDesignMember>));
        }

        /// <summary>
        /// Each coordinate must agree within 1e-06 as judged by MathF.cmp before Ids are
        /// considered.
        /// </summary>
        private static bool CompareNode(IPoint3D point1, Point3D point2)
        {
            if (!MathF.cmp(point1.X, point2.X, 1e-06) || !MathF.cmp(point1.Y, point2.Y, 1e-06) || !MathF.cmp(point1.Z, point2.Z, 1e-06))
                return false;
            // A current point that is not a model item has no Id to compare, so matching
            // coordinates are enough; otherwise the Ids must also be equal.
            IModelItem idea1 = point1 as IModelItem;
            return idea1 == null || idea1.Id == point2.Id;
        }

        /// <summary>
        /// Searches the new models in list order and returns the first connection point with the
        /// same Id, together with the model that holds it; both are null when none matches.
        /// </summary>
        private static (ConnectionPoint newPoint, OpenModel newModel) GetBimConnectionPoint(
          IModelItem modelItem,
          IList<ModelBIM> newBimModels)
        {
            foreach (ModelBIM newBimModel in (IEnumerable<ModelBIM>)newBimModels)
            {
                ConnectionPoint connectionPoint = newBimModel.Model.ConnectionPoint.Find(c => c.Id == modelItem.Id);
                if (connectionPoint != null)
                    return (connectionPoint, newBimModel.Model);
            }
            return ((ConnectionPoint)null, (OpenModel)null);
        }

        /// <summary>
        /// Returns only the model, and also accepts a model whose Items list has a Node entry with
        /// the Id of the connection point's own point.
        /// </summary>
        private static OpenModel GetCorrespondingModel(
          IModelItem modelItem,
          IList<ModelBIM> newBimModels)
        {
            foreach (ModelBIM newBimModel in (IEnumerable<ModelBIM>)newBimModels)
            {
                // Within each model a direct connection point Id match is tried before the node
                // fallback; models are tried in list order and the first hit wins.
                if (newBimModel.Model.ConnectionPoint.Find(c => c.Id == modelItem.Id) != null)
                    return newBimModel.Model;
                if (modelItem is IConnectionPoint controlPoint)
                {
                    IPoint3D point3d = controlPoint.Point;
                    if (point3d is IModelItem imodelItem && Enumerable.Any<BIMItemId>((IEnumerable<BIMItemId>)newBimModel.Items, (Func<BIMItemId, bool>)(i => i.Type == BIMItemType.Node && i.Id == imodelItem.Id)))
                        return newBimModel.Model;
                }
            }
            return (OpenModel)null;
        }

        /// <summary>
        /// Merged means a design member made of more than one member; any other item gives false.
        /// </summary>
        private static bool IsMerged(IModelItem designMember)
        {
            return designMember is IDesignMember designMember1 && designMember1.Members.Count > 1;
        }

        /// <summary>
        /// Returns false when a support is missing, its member Id is unknown, or a point move is
        /// reported; an element-count mismatch adds a marker but leaves the return value as it is.
        /// </summary>
        private bool ValidateConnectedMembers(
          IConnectionPoint currentConnectionPoint,
          ConnectionPoint newConnectionPoint,
          OpenModel openModel,
          ref BimGeometrySyncValidatorResult result)
        {
            bool allMemberAreValid = true;
            foreach (IConnectedMember support in currentConnectionPoint.Supports)
            {
                IDesignMember currentDesignMember = support.DesignMember as IDesignMember;
                // Pairs the current support with the first new connected member whose member Id
                // equals any member Id of the support's design member.
                ConnectedMember supportedMember = newConnectionPoint.ConnectedMembers.Find(i => currentDesignMember.Members.Any<IModelItem>(m => m.Id == i.MemberId.Id));
                if (supportedMember == null)
                {
                    ideaLogger.LogDebug($"ValroTra.ValidateConnectedMembers: {nameof(ConditionResolve.GEOMETRY_SYNC_MEMBER_NOT_FOUND)} - {EntityResolver.GetShortId(currentConnectionPoint)}. New generated connection point has different supported member {EntityResolver.GetShortId(support.DesignMember)}");
                    result.Add(EntityResolver.GetConnectedMemberMarker(currentConnectionPoint, support));
                    allMemberAreValid = false;
                }
                else
                {
                    // The new member is resolved through the model's references and its Id is
                    // looked up among the current design member's one-dimensional members; if
                    // found, element counts must agree before elements are compared.
                    Member1D newMember = openModel.GetItem(supportedMember.MemberId) as Member1D;
                    IMember1D member1D = currentDesignMember.Members.OfType<IMember1D>().FirstOrDefault<IMember1D>(i => i.Id == newMember.Id);
                    if (member1D == null)
                    {
                        ideaLogger.LogDebug($"ValroTra.ValidateConnectedMembers: {nameof(ConditionResolve.GEOMETRY_SYNC_MEMBER_ID_NOT_FOUND)} - {EntityResolver.GetShortId(currentConnectionPoint)} - not found in original design member {EntityResolver.GetShortId(newMember)}");
                        result.Add(EntityResolver.GetConnectedMemberMarker(currentConnectionPoint, support));
                        allMemberAreValid = false;
                    }
                    else if (newMember.Element1D.Count != member1D.Elements.Count)
                    {
                        ideaLogger.LogDebug($"ValroTra.ValidateConnectedMembers: {nameof(ConditionResolve.GEOMETRY_SYNC_WRONG_ELEMENTS_COUNT)} - {EntityResolver.GetShortId(member1D)} - Invalid number of elements: generated = {member1D.Elements.Count} != original = {newMember.Element1D.Count}");
                        result.Add(EntityResolver.GetConnectedMemberMarker(currentConnectionPoint, member1D));
                    }
                    else
                    {
                        // Elements are paired by position: the first current element with the
                        // first new element, and so on.
                        for (int index = 0; index < member1D.Elements.Count; ++index)
                        {
                            IElement1D element1D = member1D.Elements[index];
                            // Each new element is resolved from its reference, then its segment,
                            // then its two points, all within openModel.
                            Element1D element = openModel.GetItem(newMember.Element1D[index]) as Element1D;
                            Segment3D geometry = openModel.GetItem(element.Segment) as Segment3D;
                            Point3D newStartPoint = openModel.GetItem(geometry.StartPoint) as Point3D;
                            Point3D newEndPoint = openModel.GetItem(geometry.EndPoint) as Point3D;
                            // A moved end point is only reported when some design member touching
                            // it is not among the selected connection points; if every affected
                            // member is being synced, the move is accepted. The end point is checked
                            // unless the start point was reported, and the first reported element
                            // stops the scan of this member.
                            if (!CompareNode(element1D.Segment.StartPoint, newStartPoint))
                            {
                                if (AffectsPointNonSyncItem(element1D.Segment.StartPoint))
                                {
                                    ideaLogger.LogDebug($"ValroTra.ValidateConnectedMembers: {nameof(ConditionResolve.GEOMETRY_SYNC_ELEMENTS_START_POINT)} - {EntityResolver.GetShortId(member1D)} has invalid point {PointHelper.GetDescription(element1D.Segment.StartPoint as IModelItem, default(PointDetails), null)}");
                                    result.Add(EntityResolver.GetEntityInBimGeometrySyncValidators(currentConnectionPoint, member1D, element1D.Segment.StartPoint));
                                    allMemberAreValid = false;
                                    // break leaves only the element loop; the remaining supports
                                    // are still checked.
                                    break;
                                }
                            }
                            if (!CompareNode(element1D.Segment.EndPoint, newEndPoint) && AffectsPointNonSyncItem(element1D.Segment.EndPoint))
                            {
                                ideaLogger.LogDebug($"ValroTra.ValidateConnectedMembers: {nameof(ConditionResolve.GEOMETRY_SYNC_ELEMENTS_END_POINT)} - {EntityResolver.GetShortId(member1D)} has invalid point {PointHelper.GetDescription(element1D.Segment.EndPoint as IModelItem, default(PointDetails), null)}");
                                result.Add(EntityResolver.GetEntityInBimGeometrySyncValidators(currentConnectionPoint, member1D, element1D.Segment.EndPoint));
                                allMemberAreValid = false;
                                break;
                            }
                        }
                    }
                }
            }
            return allMemberAreValid;
        }

        /// <summary>
        /// True when at least one design member that uses the point is outside the selection.
        /// Example: a point shared by design members A and B, where only A supports a selected
        /// connection point, gives true; a point used by no design member gives false.
        /// </summary>
        private bool AffectsPointNonSyncItem(IPoint3D point)
        {
            IEnumerable<IDesignMember> affectsPoint = GetDesignMembersAffectedBy(point);
            return !AreAllDesignMembersInSyncItems(affectsPoint);
        }

        private bool AreAllDesignMembersInSyncItems(IEnumerable<IDesignMember> designMembers)
        {
            // Design members supporting any selected connection point; as a lazy query it is
            // rebuilt each time Contains runs in the loop below.
            IEnumerable<IDesignMember> designMembers1 = currentStructuralModel.GetContainers().GetModelItems(items2sync).OfType<IConnectionPoint>().SelectMany<IConnectionPoint, IConnectedMember>((Func<IConnectionPoint, IEnumerable<IConnectedMember>>)(c => c.Supports)).Select<IConnectedMember, IDesignMember>((Func<IConnectedMember, IDesignMember>)(cm => cm.DesignMember as IDesignMember));
            foreach (IDesignMember designMember in designMembers)
            {
                // An empty input skips the loop and returns true.
                if (!designMembers1.Contains(designMember))
                    return false;
            }
            return true;
        }

        private IEnumerable<IDesignMember> GetDesignMembersAffectedBy(IPoint3D point)
        {
            List<IDesignMember> source = new List<IDesignMember>();
            // Every design member in the model is scanned for each point checked.
            foreach (IDesignMember designMember in currentStructuralModel.GetContainers().GetContainer<IDesignMember>())
            {
                // Contains uses the points' own equality, not the 1e-06 coordinate tolerance of
                // CompareNode.
                if (GetAllPoints(designMember).Contains(point))
                    source.Add(designMember);
            }
            return source.Distinct();
        }

        private IEnumerable<IPoint3D> GetAllPoints(IDesignMember dm)
        {
            // Only IMember1D members contribute points; other member kinds are ignored.
            return dm.Members.OfType<IMember1D>().SelectMany<IMember1D, IPoint3D>(new Func<IMember1D, IEnumerable<IPoint3D>>(GetAllPoints));
        }

        private IEnumerable<IPoint3D> GetAllPoints(IMember1D member)
        {
            // Each element contributes its start and end point, so a point shared by neighbouring
            // elements appears twice; callers only test membership.
            return member.Elements.SelectMany<IElement1D, IPoint3D>((Func<IElement1D, IEnumerable<IPoint3D>>)(e => (IEnumerable<IPoint3D>)new IPoint3D[2]
            {
        e.Segment.StartPoint,
        e.Segment.EndPoint
            }));
        }
    }
}
