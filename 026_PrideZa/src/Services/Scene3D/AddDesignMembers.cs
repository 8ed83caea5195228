/*
 * Turns the source's design members into DesignMemberVM items and the end points of their 1D
 * members into StructureNodeVM items, adding each to the target model and the cache. When
 * connection points are also stored, each one first gets a ConnectionPointVM holding one
 * descriptor for every connected design member that has segments. The descriptor records the
 * position along that member and a size taken from the cross-section there. Each design member's
 * points are then sorted along it, and a neighbouring pair's sizes are cut to a third of their gap
 * when they would overlap. Structure nodes are built even when no connection point container
 * exists.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Store.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Services.Scene3D
{
    internal partial class AddDesignMembers : ISceneBuilderTask<IPresentationData, SceneBuilderSetup>
    {
        /// <summary>
        /// Tolerance for plane intersection and for the 0 and 1 checks on tapered elements.
        /// </summary>
        private const double LengthTolerance = 1E-06;

        public void ExecuteTask(IPresentationData source, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (GetGridSystems(cache) > 0)
            {
                GetGridSystems(target, cache);
                GetGridSystemTags(cache);
            }
            IContainerStorage containerStorage = GetContainerStorage(source);
            if (containerStorage == null)
            {
                return;
            }
            IContainer<IDesignMember> container;
            if (containerStorage.TryGetContainer(out container))
            {
                IContainer<IConnectionPoint> container2;
                Matrix44 matrix;
                Dictionary<IConnectionPoint, ConnectionPointVM> dictionary;
                if (containerStorage.TryGetContainer(out container2))
                {
                    // Descriptors for every connection point are built once here and then looked
                    // up by point for each design member.
                    dictionary = GetCache(GetAllConnectionPointsMemberInClose(container2));
                    foreach (IConnectionPoint item in container2)
                    {
                        ConnectionPointVM connectionPointVM = CreateConnectionPointVM(item);
                        SetPropertyItem(dictionary, item, connectionPointVM);
                    }
                    foreach (IDesignMember dm in container)
                    {
                        // Design members with no members get no DesignMemberVM.
                        if (GetMembers(dm).Count == 0)
                        {
                            continue;
                        }
                        // Only points with a connected member that resolves to this design member
                        // are kept, then sorted by position relative to it so neighbours in the
                        // list are neighbours along the member.
                        List<IConnectionPoint> list = container2.Where((IConnectionPoint c) => GetConnectedMembers(c).Any((IConnectedMember cm) => GetPropertyItem(cm) == dm)).ToList();
                        IComparer<IConnectionPoint> comparer = CreateRelativePositionComparer(dm);
                        HandleMethod(list, comparer);
                        int elementCount = GetElementCount(list);
                        List<DesignMemberVM.ConnectionPointDescriptor> connectionPointDescriptors = new List<DesignMemberVM.ConnectionPointDescriptor>(elementCount);
                        for (int i = 0; i < elementCount; i++)
                        {
                            // The descriptor for this design member is picked from the point's
                            // descriptors, as a point may join several members.
                            List<DesignMemberDescriptor> obj = dictionary[GetOptionItem(list, i)].FlatConnectionPointNodeDescriptors;
                            DesignMemberDescriptor designMemberDescriptor = obj.Find((DesignMemberDescriptor d) => GetPropertyItem(d) == dm);
                            if (i < elementCount - 1)
                            {
                                // The gap to the next point is the straight distance between the
                                // two positions.
                                Vector3D vector3D = GetPosition(GetOptionItem(list, i + 1)).Minus(GetPosition(GetOptionItem(list, i)));
                                double num = GetLength(ref vector3D);
                                List<DesignMemberDescriptor> nextDescriptors = dictionary[GetOptionItem(list, i + 1)].FlatConnectionPointNodeDescriptors;
                                DesignMemberDescriptor designMemberDescriptor2 = nextDescriptors.Find((DesignMemberDescriptor d) => GetPropertyItem(d) == dm);
                                // Overlap check: this point's width plus the next point's height
                                // plus a tolerance from the two sizes must not exceed the gap. For
                                // example, with sizes 0.2 and 0.2 and a gap of 0.3, the sum is at
                                // least 0.4, so both sizes become 0.1.
                                if (GetWidthWithoutMargin(designMemberDescriptor) + GetHeightWithoutMargin(designMemberDescriptor2) + GetReceptionTolerance(GetWidthWithoutMargin(designMemberDescriptor), GetHeightWithoutMargin(designMemberDescriptor2)) > num)
                                {
                                    double thirdOfGap = num / 3.0;
                                    DesignMemberDescriptor designMemberDescriptor3 = designMemberDescriptor;
                                    SetHeight(designMemberDescriptor2, thirdOfGap);
                                    SetWidth(designMemberDescriptor3, thirdOfGap);
                                }
                            }
                            // Sizes are read again after the overlap step, so a width cut above is
                            // used here.
                            connectionPointDescriptors.Add(new DesignMemberVM.ConnectionPointDescriptor(GetOptionItem(list, i), GetTransformed(designMemberDescriptor), GetHeightWithoutMargin(designMemberDescriptor), GetWidthWithoutMargin(designMemberDescriptor)));
                        }
                        DesignMemberVM designMemberVM = new DesignMemberVM(dm, connectionPointDescriptors);
                        AddToModel(target, designMemberVM);
                        cache.Add(designMemberVM);
                    }
                }
                // Takes the start point of each member's first element and the end point of its
                // last element; Distinct drops points shared by members, so a joint gets one node.
                IEnumerable<IPoint3D> enumerable = container.SelectMany((IDesignMember x) => GetMembers(x).Select((IModelItem y) => y as IMember1D))
                    .SelectMany((IMember1D m) => new IPoint3D[]
                    {
                        GetStartPoint(GetSegment(GetElements(m)[0])),
                        GetEndPoint(GetSegment(GetElements(m)[GetElements(m).Count - 1]))
                    }).Distinct();
                // One Matrix44 instance is passed to every structure node.
                matrix = new Matrix44();
                foreach (IPoint3D item3 in enumerable)
                {
                    IModelItem nodeItem = item3 as IModelItem;
                    string text = GetPropertyName(nodeItem);
                    // Nodes with no name are named by their id.
                    if (string.IsNullOrEmpty(text))
                    {
                        int id = GetId(nodeItem);
                        text = id.ToString();
                    }
                    StructureNodeVM structureNodeVM = new StructureNodeVM();
                    SetId(structureNodeVM, GetId(nodeItem));
                    SetPoint(structureNodeVM, item3);
                    SetMatrix(structureNodeVM, matrix);
                    SetName(structureNodeVM, text);
                    AddToModel(target, structureNodeVM);
                    cache.Add(structureNodeVM);
                }
            }
        }

        /// <summary>
        /// Builds the descriptors for one connection point, skipping connected items that are not
        /// design members or have no 1D segments.
        /// </summary>
        private static ConnectionPointVM CreateConnectionPointVM(IConnectionPoint cp)
        {
            List<DesignMemberDescriptor> list = new List<DesignMemberDescriptor>();
            foreach (IConnectedMember item in GetConnectedMembers(cp))
            {
                if (!(GetPropertyItem(item) is IDesignMember designMember))
                {
                    continue;
                }
                ISegment3D[] segments = GetMembers(designMember)?.OfType<IMember1D>().SelectMany((IMember1D m) => GetSegments(GetGeometry(m))).ToArray();
                if (segments == null || segments.Length == 0)
                {
                    continue;
                }
                PolyLine3D polyLine = new PolyLine3D(segments);
                StraightLine straightLine = segments[0].ToStraightLine();
                // The plane through the point is normal to the first segment's direction; this
                // gives the relative position along the whole polyline.
                Vector3D direction = GetDirectionVector(straightLine.Direction);
                PlaneIntersectionOperation operation = new PlaneIntersectionOperation(polyLine);
                PlaneIntersectionOperation.PlaneIntersection intersection = new PlaneIntersectionOperation.PlaneIntersection();
                // When the intersection fails, the shift is clamped into 0 to 1, so -0.2 becomes 0
                // and 1.3 becomes 1; a successful shift is kept as it is.
                if (!operation.IntersectWithPlane(direction, GetPosition(cp), ref intersection, LengthTolerance))
                {
                    if (intersection.ShiftAlongMemberPct < 0.0)
                    {
                        intersection.SetShift(0.0);
                    }
                    else if (intersection.ShiftAlongMemberPct > 1.0)
                    {
                        intersection.SetShift(1.0);
                    }
                }
                // Both sizes start at the bigger dimension of the section at the point (zero where
                // no section is found there); the neighbour check may shrink them later.
                ICrossSection css = GetCrossSection(ProcessDesignMember(designMember), intersection.ShiftAlongMemberPct, true);
                double widthWithoutMargin = css == null ? 0.0 : GetBiggerCssDimension(css);
                double heightWithoutMargin = widthWithoutMargin;
                list.Add(new DesignMemberDescriptor(designMember, intersection.ShiftAlongMemberPct, widthWithoutMargin, heightWithoutMargin));
            }
            return new ConnectionPointVM(cp, list);
        }

        /// <summary>
        /// For a margin of 0.3 by 0.5 this returns 0.5.
        /// </summary>
        private static double GetBiggerCssDimension(ICrossSection css)
        {
            System.Windows.Rect validMargin = GetValidMargin(css);
            return Math.Max(validMargin.Width, validMargin.Height);
        }

        /// <summary>
        /// Finds the member and then the element at the relative position, both with a tolerance of
        /// 1E-10. Tapered elements use the start section at about 0 and the end section at about 1,
        /// and otherwise an offset result between the two at that percent. A missing element gives
        /// null, and any other element gives its start section.
        /// </summary>
        private static ICrossSection GetCrossSection(DesignMemberWrapper dmw, double relativePosition, bool firstMember)
        {
            IMember1D member1D = GetMemberAt(dmw, relativePosition, getSilent: true, firstMember, out double memberPosition, out double _, 1E-10);
            IElement1D element1D = GetElementAt(dmw, member1D, memberPosition, getSilent: true, firstMember, out double percent, out double _, 1E-10);
            if (element1D is ITaperedElement)
            {
                if (IsZero(percent, LengthTolerance))
                {
                    return GetCrossSectionBegin(element1D);
                }
                if (IsInRange(percent, 1.0, LengthTolerance))
                {
                    return GetCrossSectionEnd(element1D);
                }
                return GetOffsetCrossSectionResult(GetCrossSectionBegin(element1D), GetCrossSectionEnd(element1D), true, percent);
            }
            if (element1D == null)
            {
                return null;
            }
            return GetCrossSectionBegin(element1D);
        }
    }
}
