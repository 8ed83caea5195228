/*
 * Navigates a structural model's grouping hierarchy, where physical IMember1D members sit inside
 * design members and design members or members sit inside check members that also act as design
 * groups. Lookups use one of two paths: the model's index parts search (sDesign from a physical
 * member to its design member, sCheck from a design member to its check member), or a linear scan
 * of a container in the container storage that compares sub-items. The found groups are then used
 * to read steel design option attributes, to report a changed member's group through CustomData,
 * and to sort the support nodes of a compound check member into added, removed and unchanged. The
 * class holds no state, so each call depends only on the model, storage or parameters passed in.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CheckMember;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructureOverlap;
using GALVENO.SWCCCheckData;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using CI.ProjectData;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Types;
using CI.Geometry3D;
using static GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer;
using CallanixTools.Extensions;
using CI.ServicesCommon;
using GALVENO.StructModel.Structure.Prestress.Tools;
using SyneLin.StructModel;
using SyneLin.StructModel.Geometry;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace StructuralModelTools {
    public static class MemberDesignGroupTools {

        /// <summary>
        /// Throws when either argument is null. Otherwise it takes the first hit of the index
        /// search for mb as IMember1D and returns it as IDesignMember. It returns null when the
        /// search gives null or nothing, or when the hit is not a design member.
        /// </summary>
        public static IDesignMember GetDesignMember(IStructuralModel structModel, IModelItem mb) {

            if (mb == null || structModel == null) {
                // The single string argument is the paramName of ArgumentNullException, so it
                // names the class and method, not the null parameter.
                throw new ArgumentNullException($"{nameof(MemberDesignGroupTools)}.{nameof(GetDesignMember)}");
            }

            IEnumerable<IModelItem> search = structModel
                       .GetIndexParts()
                       .Search(IndexParts.eType.sDesign,mb as IMember1D);
            
            if (search == null) {
                    return null;
                } else {
                var a = search.FirstOrDefault();
                if (a == null) {
                    return null;
                } else {
                    return a as IDesignMember;
                }
            }
        }

        /// <summary>
        /// Scans the design members in container order and returns the first one holding any
        /// sub-item whose Id equals mbId. Only the Id is compared, so items of different types that
        /// share an Id match alike. Returns null when nothing matches.
        /// </summary>
        public static IDesignMember GetDesignMemberSafeByMemeberId(IStructuralModel structModel, int mbId) {
            foreach (IDesignMember dmSm in structModel.GetContainerStorage().GetContainer<IDesignMember>()) {
                if (dmSm.GetSubItems().Any(c => c.Id == mbId)) {
                    return dmSm;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches by mb.Id like the by-id overload, but goes through TryGetContainer, so a storage
        /// that reports no design member container yields null.
        /// </summary>
        public static IDesignMember GetDesignMemberSafe(IContainerStorage containerStorage, IMember1D mb) {

            if (containerStorage.TryGetContainer<IDesignMember>(out var container) == true) {
                return container.FirstOrDefault(dmSm => dmSm.GetSubItems().Any(c => c.Id == mb.Id));
            }
            return null;
        }

        /// <summary>
        /// Uses two paths. A design member is resolved through the sCheck index search. Any other
        /// item is found by scanning every check member's direct sub-items, so a physical member
        /// that sits only inside a design member is not reached by the scan.
        /// </summary>
        public static ICheckMember GetCheckMember(IStructuralModel structModel, IModelItem mb) {

            if (mb is IDesignMember) {
                IEnumerable<IModelItem> search = structModel
                           .GetIndexParts()?
                           .Search(IndexParts.eType.sCheck, mb as IDesignMember);

                // search is also null when GetIndexParts returns null, because of the
                // null-conditional call above.
                if (search == null) {
                    return null;
                } else {
                    var a = search.FirstOrDefault();
                    if (a == null) {
                        return null;
                    } else {
                        return a as ICheckMember;
                    }
                }
            } else {
                foreach (ICheckMember dg in structModel.GetContainerStorage().GetContainer<ICheckMember>()) {
                    var designGroup = dg as IDesignGroup;
                    foreach (var modelItem in designGroup.GetSubItems()) {
                        // Interfaces cannot overload ==, so this is a reference comparison: the
                        // same object must be in the group.
                        if (modelItem == mb)
                            return dg;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Flattens the group whose Id equals DesignGroupId. For sub-items [DM1{B1,B2}, B3] the
        /// result is [B1, B2, B3], because design members are replaced by their own sub-items.
        /// </summary>
        public static IList<IModelItem> GetMembersForDesignGroup(IContainerStorage containerStorage, int DesignGroupId) {
            IList<IModelItem> list = new List<IModelItem>();
            foreach (KeyValuePair<int, ICheckMember> checkMemberItem in containerStorage.GetContainer<ICheckMember>()) {
                var designGroup = checkMemberItem.Value as IDesignGroup;
                if (designGroup.Id != DesignGroupId)
                {
                    continue;
                }

                foreach (var modelItem in designGroup.GetSubItems()) {
                    if (modelItem is IDesignMember) {
                        foreach (var subItem in ((IDesignMember)modelItem).GetSubItems()) {
                            list.Add(subItem);
                        }
                        continue;
                    }
                    list.Add(modelItem);
                }

                // Stops after the first group with a matching Id. A later duplicate Id is ignored,
                // and when no group matches the list comes back empty.
                break;
            }
            return list;
        }

        /// <summary>
        /// Finds the design group that holds the changed member and hands it to sip.CustomData. A
        /// design member, or the design member found for a physical member, goes through the sCheck
        /// index. Otherwise the check members are scanned.
        /// </summary>
        public static void CheckChangedMemberInDesignGroup(IServiceInputParam sip, IModelItem member) {
            var cma = sip.GetStructuralModel().GetContainerStorage().GetContainer<ICheckMember>();
            IDesignMember dmSm = null;

            // if changed member is physical IMember1D find relevant design member SM
            if (member is IMember1D) {

                IEnumerable<IModelItem> search = sip.GetStructuralModel().GetIndexParts().Search(IndexParts.eType.sDesign, member);

                if (search != null) {
                    dmSm = search.FirstOrDefault() as IDesignMember;
                }
            }

            // if changed member is design IMember1D find check member design group
            if (member is IDesignMember) {
                // An item that is both IMember1D and IDesignMember ends up as itself here,
                // overriding the index result.
                dmSm = member as IDesignMember;
            }

            // Once a design member is known the method returns here, even when the check search
            // finds nothing. The scan below then never runs for it.
            if (dmSm != null) {
                IEnumerable<IModelItem> search = sip.GetStructuralModel().GetIndexParts().Search(IndexParts.eType.sCheck, dmSm);

                if (search != null) {
                    var checkMember = search.FirstOrDefault() as ICheckMember;
                    // CustomData receives null when the first hit is missing or is not an
                    // IDesignGroup.
                    sip.CustomData(checkMember as IDesignGroup);
                }
                return;
            }


            // The fallback requires both the same Id and the exact same runtime type. The first
            // match is reported, and when nothing matches CustomData is not called at all.
            foreach (var checkMemberItem in cma) {
                var designGroup = checkMemberItem.Value as IDesignGroup;

                foreach (var modelItem in designGroup.GetSubItems()) {

                    if (modelItem.Id != member.Id)
                    {
                        continue;
                    }
                    if (modelItem.GetType() != member.GetType())
                    {
                        continue;
                    }

                    sip.CustomData(designGroup);
                    return;
                }
            }
        }

        /// <summary>
        /// Walks the check-member container from its last element to its first. When mb belongs to
        /// several groups, the group later in container order supplies the attribute.
        /// </summary>
        public static IDesignOptionSteelData GetDesignOptionSteelData(IContainerStorage containerStorage, IMember1D mb) {
            var cma = containerStorage.GetContainer<ICheckMember>();

            for (int index = cma.Count - 1; index >= 0; index--) {
                var designGroup = cma.ElementAt(index) as IDesignGroup;

                foreach (var modelItem in designGroup.GetSubItems()) {

                    if (modelItem == mb) {
                        return (designGroup as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
                    } else if (modelItem is IDesignMember) {
                        // Covers a member held one level down, inside a design member of the
                        // group; deeper nesting is not searched.
                        if ((modelItem as IDesignMember).GetSubItems().Contains(mb)) {
                            return (designGroup as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Chains the two index lookups, physical member to design member to check member. It
        /// returns null as soon as a link is missing, although GetDesignMember still throws on null
        /// arguments. A member placed directly in a group without a design member is not found
        /// here, unlike with the container overload.
        /// </summary>
        public static IDesignOptionSteelData GetDesignOptionSteelData(IStructuralModel structModel, IMember1D mb) {
            var dm = GetDesignMember(structModel, mb);
            if (dm == null)
                return null;
            var cm = GetCheckMember(structModel, dm);
            if (cm == null)
                return null;

            return (cm as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
        }

        /// <summary>
        /// Compares DesignGroupId with the Id of each group's IDesignOptionSteelData attribute, not
        /// with the group's own Id. Groups without the attribute are skipped. Every matching group
        /// contributes its direct sub-items, with design members left unflattened.
        /// </summary>
        public static IList<IModelItem> GetMembersForDesignOptionSteelData(IContainerStorage containerStorage,
            int DesignGroupId) {
            IList<IModelItem> list = new List<IModelItem>();
            foreach (KeyValuePair<int, ICheckMember> checkMemberItem in containerStorage.GetContainer<ICheckMember>()) {
                var designGroup = checkMemberItem.Value as IDesignGroup;
                var dosd =  (designGroup as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
                if (dosd == null)
                    continue;

                if (dosd.Id != DesignGroupId)
                    continue;


                foreach (var modelItem in designGroup.GetSubItems()) {
                    list.Add(modelItem);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns only the design-member sub-items of every group with this Id; physical members
        /// placed directly in a group are left out. Unlike GetMembersForDesignGroup, it does not
        /// stop at the first match.
        /// </summary>
        public static IList<IModelItem> GetDesignMembersForDesignGroup(IContainerStorage containerStorage,
            int DesignGroupId) {
            IList<IModelItem> list = new List<IModelItem>();
            foreach (KeyValuePair<int, ICheckMember> checkMemberItem in containerStorage.GetContainer<ICheckMember>()) {
                var designGroup = checkMemberItem.Value as IDesignGroup;
                if (designGroup.Id != DesignGroupId)
                    continue;

                foreach (var modelItem in designGroup.GetSubItems()) {
                    if (modelItem is IDesignMember) {
                        list.Add(modelItem);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns false, with three empty lists, unless the check member is an
        /// ICompoundCheckMember1D with a compound member and it and its compound member are both
        /// an ISameMember1DValidator.
        /// Otherwise it sorts the support nodes of each design member into added, removed and
        /// unchanged.
        /// </summary>
        public static bool GetModifiedSupportsForCheckMember(ICheckMember checkMember, IServiceInputParam serviceInputParam, Projection2D projection,
        out IList<IPoint3D> added, out IList<IPoint3D> removed, out IList<IPoint3D> withoutChange) {
            // The out lists are created before any check because C# requires them assigned on
            // every return path. The nodes of all design members accumulate in these same three
            // lists.
            added = new List<IPoint3D>();
            removed = new List<IPoint3D>();
            withoutChange = new List<IPoint3D>();

            if (checkMember is ICompoundCheckMember1D == false)
                return false;

            if ((checkMember as ICompoundCheckMember1D).GetCompMem() == null)
                return false;

            if ((checkMember as IDesignGroup) is ISameMember1DValidator == false)
                return false;

            if ((checkMember as ICompoundCheckMember1D).GetCompMem() is ISameMember1DValidator == false)
                return false;

            SystemLengthProvider slProvider = new SystemLengthProvider(serviceInputParam);
            IConstructionStage lastStage = null;

            // lastStage stays null when the library has no stages or an empty list; it is passed
            // on to the structure node lookup.
            var stages = serviceInputParam.GetStructuralModel().GetLibraryStorage().GetConstructionStages();
            if (stages != null) {
                if (stages.Any()) {
                    lastStage = stages.LastOrDefault();
                }
            }

            foreach (var item in (checkMember as IDesignGroup).GetSubItems()) {

                if (item is IDesignMember dm) {

                    // The compound member's validator checks this design member's IMember1D
                    // sub-items before the support nodes are gathered.
                    var beams = dm.GetSubItems();

                    ((checkMember as ICompoundCheckMember1D).GetCompMem() as ISameMember1DValidator).CheckMember(slProvider,
                        beams.OfType<IMember1D>());

                    // nodAndAtt holds supports with a MarkedNode and a Position. The out value nod
                    // holds further tuples whose Item1 is a node point; both are matched against
                    // attIndexes below.
                    var nodAndAtt = StructureHelper.GetStructureNode(beams.ToList().OfType<IMember1D>().ToList(), projection,
                        serviceInputParam.GetStructuralModel(), lastStage, out var nod);

                    // Rebuilt for each design member from the compound member's nodes. Each tuple
                    // pairs OriginalNode.Index with an attachment flag, which is taken from
                    // OurNode except in the XZ projection, where OriginalNode's flag is used.
                    var attIndexes = new List<Tuple<int, bool>>();

                    foreach (var n in ((checkMember as ICompoundCheckMember1D).GetCompMem() as ICompoundMember1D).GetNodes()) {
                        bool flag = n.OurNode.IsAttachment;
                        if (projection == Projection2D.XZ)
                            flag = n.OriginalNode.IsAttachment;

                        attIndexes.Add(new Tuple<int, bool>(n.OriginalNode.Index, flag));
                    }

                    foreach (var sup in nodAndAtt) {
                        // The support's node is matched by its model item Id against the stored
                        // OriginalNode.Index.
                        Tuple<int, bool> attIndex = attIndexes.FirstOrDefault(r => r.Item1 == (sup.MarkedNode as IModelItem).Id);
                        if (attIndex != null) {
                            var np = sup.Position;
                            bool hasOffset = false;

                            // Any other projection leaves hasOffset false.
                            switch (projection) {
                                case Projection2D.XZ:
                                    // hasOffset is true when the position projected onto the plane is
                                    // not zero. With the attachment flag: true and true gives
                                    // unchanged, true and false gives removed, false and true
                                    // gives added, false and false gives unchanged.
                                    hasOffset = !(new CI.Geometry3D.Point3D(np.X, 0, np.Z)).IsEqual(0.0);
                                break;
                                case Projection2D.XY:
                                    // Dropping Z tests the offset in plan; for example a position
                                    // (0, 0, 2.5) counts as no offset in XY.
                                    hasOffset = !(new CI.Geometry3D.Point3D(np.X, np.Y, 0)).IsEqual(0.0);
                                break;
                            }

                            if (hasOffset) {
                                if (attIndex.Item2)
                                    withoutChange.Add(sup.MarkedNode);
                                else
                                    removed.Add(sup.MarkedNode);
                            } else {
                                if (attIndex.Item2)
                                    added.Add(sup.MarkedNode);
                                else
                                    withoutChange.Add(sup.MarkedNode);
                            }

                            // Removing the matched tuple keeps the same node from being classified
                            // again in the loop over nod. A second support with the same Id can
                            // still match any duplicate tuple.
                            bool rem = attIndexes.Remove(attIndex);
                        }
                    }

                    // Nodes left unmatched by the supports are sorted by their attachment flag
                    // alone, with no offset test: true gives added, false gives unchanged. Nodes
                    // with no tuple are ignored.
                    foreach (var nod2 in nod) {
                        var p = nod2.Item1;

                        Tuple<int, bool> bb = attIndexes.FirstOrDefault(r => r.Item1 == (p as IModelItem).Id);
                        if (bb != null) {
                            if (bb.Item2)
                                added.Add(nod2.Item1);
                            else
                                withoutChange.Add(nod2.Item1);
                        }
                    }
                }
            }

            // Also true when the group has no design members, in which case all three lists stay
            // empty.
            return true;

        }
        
        /// <summary>
        /// For each design member, builds text with one line per sub-item in the form "Member:
        /// &lt;runtime type&gt; Id:&lt;id&gt;" followed by a newline. Each StringBuilder is local
        /// to its own loop iteration.
        /// </summary>
        public static void ReportDesignMember(IServiceInputParam serviceInputParam) {
            foreach (var i in serviceInputParam.GetStructuralModel().GetContainerStorage()
                         .GetContainer<IDesignMember>()) {
                StringBuilder sb = new StringBuilder();
                foreach (var item in i.GetSubItems()) {
                        sb.AppendFormat("Member: {0} Id:{1}\n", item.GetType(), item.Id);
                }
            }

        }
    }
}
