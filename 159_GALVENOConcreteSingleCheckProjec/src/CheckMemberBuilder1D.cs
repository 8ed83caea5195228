/*
 * Builds the analysis input for one 1D concrete check member and turns its supports into paired
 * long-term and short-term spans. UpdateMemberData gathers the checked members and total length,
 * may rebuild sub-members from system lengths, makes sure check points exist, caches the concrete
 * member data as an attribute on the check member, and then creates loading, column and deflection
 * items. Both the load creation and GetResultSegments split the system length into spans between
 * fixed supports, once for long-term and once for short-term fixity. MergeIntervals then pairs the
 * two span lists node by node. CheckPoints and TryFindPoint map a position onto the lazily built
 * check-point spans.
 */
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes.Math;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    public partial class CheckMemberBuilder1D
    {
        /// <summary>
        /// Supplies the checked model item, the system length and the attribute store that keeps
        /// the concrete member data between calls.
        /// </summary>
        private readonly ICheckMember1D _checkMember;

        private readonly SingleCheckProjectOperations _projectOperations;
        private readonly ISystemLengthProvider _systemLengthProvider;
        /// <summary>
        /// Stays null until EnsureCheckPoints fills it; CheckPoints and TryFindPoint call that
        /// first, so readers never see the null.
        /// </summary>
        private IList<ArcSpan> _checkPoints;
        private readonly DesignMemberWrapper _designMemberWrapper;

        public CheckMemberBuilder1D(ICheckMember1D checkMember, SingleCheckProjectOperations projectOperations, ISystemLengthProvider systemLengthProvider)
        {
            _checkMember = checkMember;
            // The `as` cast yields null when the checked item is a plain IMember1D rather than a
            // design member.
            _designMemberWrapper = new DesignMemberWrapper(checkMember.CheckedModelItem as IDesignMember);
            _projectOperations = projectOperations;
            _systemLengthProvider = systemLengthProvider;
            _checkPoints = null;
        }

        /// <summary>
        /// Call order matters: sub-members must be rebuilt before check points and member data are
        /// produced, and loading items need the member data. Repeat calls reuse the cached member
        /// data instead of refilling it.
        /// </summary>
        internal void UpdateMemberData(int memberNumber)
        {
            double length = 0.0;
            IMember1D baseMember = null;

            IList<IMember1D> members = new List<IMember1D>();
            if (_checkMember.CheckedModelItem is IMember1D)
            {
                length = (_checkMember.CheckedModelItem as IMember1D).Length();
                baseMember = _checkMember.CheckedModelItem as IMember1D;
                members.Add(baseMember);
            }
            else if (_checkMember.CheckedModelItem is IDesignMember)
            {
                // A design member contributes every model item; the first one supplies the
                // cross-section and the lengths are summed. The explicit cast throws if any item
                // is not an IMember1D.
                foreach (var modelItem in (_checkMember.CheckedModelItem as IDesignMember).ModelItems)
                {
                    IMember1D member = (IMember1D)modelItem;
                    if (baseMember == null)
                    {
                        baseMember = member;
                    }
                    length += member.Length();
                    members.Add(member);
                }
            }

            if (_checkMember is ICompoundCheckMember1D)
            {
                ICompoundCheckMember1D chm = _checkMember as ICompoundCheckMember1D;
                // System lengths are synced only when none exist yet, so an existing system length
                // is never overwritten; without a provider the member keeps no system length and
                // BuildLoadingItems later does nothing.
                if (chm.SystemLength == null && _systemLengthProvider != null)
                {
                    chm.SyncSubNodesFromSystemLengths(_systemLengthProvider.GetSystemLengths(members));
                    _checkMember.ConstructSubMembers();
                }
            }

            EnsureCheckPoints();

            IConcreteMemberData memberData;
            // The attribute acts as a cache: basic member data is created only when the check
            // member does not already carry it.
            if (!(_checkMember as ElementWithAttributes).GetAttribute<IConcreteMemberData>(out memberData))
            {
                memberData =
                    _projectOperations.FillBasicMemberData(
                        baseMember.CrossSection, _systemLengthProvider,
                        length, _checkMember.CheckedModelItem);
                (_checkMember as ElementWithAttributes).SetAttribute(memberData);
            }

            BuildLoadingItems(memberData, memberNumber);
        }

        /// <summary>
        /// Long-term spans are always loaded first, so their loading items take the low indices.
        /// Short-term spans are added only when all deflection cases are imported and short-time
        /// concrete applies. The combined count sizes the deflection group.
        /// </summary>
        private void BuildLoadingItems(IConcreteMemberData memberData, int memberNumber)
        {
            if (!(_checkMember is ICompoundCheckMember1D))
            {
                return;
            }

            if ((_checkMember as ICompoundCheckMember1D).SystemLength == null)
            {
                return;
            }

            var loadingItemsCount = CreateSLPartsLoads(memberData, false, memberNumber);

            if (memberData.GetImportedSwitches() == DeflectionCheckType.AllCases)
            {
                bool shortTimeCocreteProperties = _projectOperations.HasShortTimeConcrete(memberData, true);
                if (shortTimeCocreteProperties)
                {
                    loadingItemsCount += CreateSLPartsLoads(memberData, true, memberNumber);
                }
            }

            var isVertical = _projectOperations.CreateDeflectionGroupImp(memberData, loadingItemsCount);
            _projectOperations.CreateDeflectionLimitsGroup(memberData);
        }

        /// <summary>
        /// Long-term spans are passed as the first list and short-term spans as the second, which
        /// fixes which side of each SegmentResult holds which term.
        /// </summary>
        internal ICollection<SegmentResult> GetResultSegments()
        {
            return MergeIntervals(BuildSystemLengthPartInterval(false), BuildSystemLengthPartInterval(true));
        }

        /// <summary>
        /// The returned value is whatever the attribute lookup produced; it is only meaningful
        /// after UpdateMemberData has stored the data.
        /// </summary>
        internal IConcreteMemberData GetConcreteMemberData()
        {
            IConcreteMemberData memberData;
            var isGeted = (_checkMember as ElementWithAttributes).GetAttribute<IConcreteMemberData>(out memberData);
            return memberData;
        }

        /// <summary>
        /// Works on copies, so the caller's collections are untouched while matched segments are
        /// removed. Nodes and segments are compared by reference, which works because both lists
        /// take their nodes from the same SystemLength.Nodes collection. Returns null when the two
        /// lists cannot be aligned at some node.
        /// </summary>
        private static ICollection<SegmentResult> MergeIntervals(
            ICollection<Segment> firstIntervals, ICollection<Segment> secondIntervals)
        {
            var intervalsByDistance = new List<SegmentResult>();
            List<Segment> firstList = firstIntervals.ToList();
            List<Segment> secondList = secondIntervals.ToList();

            var firstIntervalsIndex = 0;
            while (firstIntervalsIndex < firstList.Count)
            {
                Segment currentInterval = firstList[firstIntervalsIndex];
                // A first segment whose end node is also the end of some second segment already
                // shares that boundary and needs no middle segment.
                Segment intervalAtEnd = secondList.Find(w => w.End == currentInterval.End);

                if (intervalAtEnd == null)
                {
                    bool isClosed = false;
                    Segment intervalAtStart = secondList.Find(w => w.Start == currentInterval.Start);
                    // The span counts as closed when a second segment starting with the current
                    // one ends on a boundary that the first list also has.
                    if (intervalAtStart != null && firstList.Find(w => w.End == intervalAtStart.End) != null)
                    {
                        isClosed = true;
                    }

                    if (!isClosed && firstIntervalsIndex < firstList.Count - 1)
                    {
                        // Picks the last second segment whose offset does not exceed the next
                        // first segment's offset, with a 1e-5 tolerance. The next Find then
                        // returns the earliest second segment at that same offset.
                        intervalAtEnd = secondList.LastOrDefault(
                            w => NumberTools.IsLessOrEqual(w.Offset, firstList[firstIntervalsIndex + 1].Offset, 1e-5));

                        if (intervalAtEnd != null)
                        {
                            Segment intervalAtOffset = secondList.Find(w => NumberTools.Is(w.Offset, intervalAtEnd.Offset, 1e-5));
                            if (intervalAtOffset != null)
                            {
                                // Example: current segment offset 0, length 4; second segments at
                                // offsets 0 (length 3) and 3 (length 7). The chosen one is at 3,
                                // so midLength = 3 - 0 - 4 = -1, and the middle segment runs from
                                // the node at 4 to the node at 3 with offset 4.
                                double midLength = intervalAtOffset.Offset - currentInterval.Offset - currentInterval.Length;
                                var midInterval = new Segment(currentInterval.End, intervalAtOffset.Start, false,
                                    intervalAtOffset.IsStartFixed, midLength, currentInterval.Offset + currentInterval.Length);

                                var newIndex = secondList.IndexOf(intervalAtOffset);
                                secondList.Insert(newIndex, midInterval);
                                // The segment before the middle one is cut back to end where the
                                // middle one starts. Its length shrinks by the same amount, so the
                                // lengths along the list still add up, and the new boundary is
                                // marked not fixed.
                                if (newIndex > 0)
                                {
                                    Segment intervalBefore = secondList[newIndex - 1];
                                    intervalBefore.End = midInterval.Start;
                                    intervalBefore.IsEndFixed = false;
                                    intervalBefore.Length -= midInterval.Length;
                                }
                            }
                        }
                    }
                }

                firstIntervalsIndex++;
            }

            // Each pass consumes at least the head of the first list, so the loop ends either with
            // both lists matched or with an early null.
            while (firstList.Count > 0)
            {
                Segment firstInterval = firstList[0];
                INodeOnSystemLength firstNode = firstInterval.Start;
                INodeOnSystemLength secondNode = firstInterval.End;

                Segment combinedInterval = secondList.Find(w => w.Start == firstNode);
                if (combinedInterval == null)
                {
                    return null;
                }

                INodeOnSystemLength nextNode = combinedInterval.End;
                // Same start and end node gives a one-to-one pair that carries both terms' fixity,
                // length and offset.
                if (secondNode == nextNode)
                {
                    intervalsByDistance.Add(new SegmentResult(firstNode, secondNode,
                        firstInterval.IsStartFixed, firstInterval.IsEndFixed, firstInterval.Length, firstInterval.Offset,
                        combinedInterval.IsStartFixed, combinedInterval.IsEndFixed, combinedInterval.Length, combinedInterval.Offset));

                    firstList.Remove(firstInterval);
                    var result = secondList.Remove(combinedInterval);
                }
                else
                {
                    // The first segment spans several second segments. Each second segment from
                    // the matching start through the one ending at the first segment's end becomes
                    // its own result, paired with the first segment's data.
                    Segment secondAtEnd = secondList.Find(w => w.End == secondNode);
                    if (secondAtEnd != null)
                    {
                        bool isInside = false;
                        // Iterates over a snapshot because matched items are removed from
                        // secondList inside the loop.
                        foreach (var interval in secondList.ToList())
                        {
                            if (interval == combinedInterval)
                            {
                                isInside = true;
                            }

                            if (isInside)
                            {
                                intervalsByDistance.Add(new SegmentResult(interval.Start, interval.End,
                                    firstInterval.IsStartFixed, firstInterval.IsEndFixed, firstInterval.Length, firstInterval.Offset,
                                    interval.IsStartFixed, interval.IsEndFixed, interval.Length, interval.Offset));
                                bool result = secondList.Remove(interval);
                            }

                            if (interval == secondAtEnd)
                            {
                                break;
                            }
                        }

                        bool removed = firstList.Remove(firstInterval);
                    }
                    else
                    {
                        // The reverse case: one second segment spans several first segments, so
                        // each first segment up to the one ending at the second segment's end gets
                        // a result paired with the second segment.
                        Segment firstAtEnd = firstList.Find(w => w.End == nextNode);
                        if (firstAtEnd != null)
                        {
                            bool isInside = false;
                            foreach (var interval in firstList.ToList())
                            {
                                if (interval == firstInterval)
                                {
                                    isInside = true;
                                }

                                if (isInside)
                                {
                                    intervalsByDistance.Add(new SegmentResult(interval.Start, interval.End,
                                        interval.IsStartFixed, interval.IsEndFixed, interval.Length, interval.Offset,
                                        combinedInterval.IsStartFixed, combinedInterval.IsEndFixed, combinedInterval.Length, combinedInterval.Offset));
                                    bool result = firstList.Remove(interval);
                                }

                                if (interval == firstAtEnd)
                                {
                                    break;
                                }
                            }

                            bool removed = secondList.Remove(combinedInterval);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            return intervalsByDistance;
        }

        /// <summary>
        /// Splits the system length into spans that end only at supports fixed for the chosen term.
        /// Parts whose end support is not fixed are absorbed into the following parts. Example:
        /// parts of length 3, 2 and 5 with the node at 3 free and the node at 5 fixed give spans
        /// 0–5 (length 5, offset 0) and 5–10 (length 5, offset 5).
        /// </summary>
        private ICollection<Segment> BuildSystemLengthPartInterval(bool isShortTerm)
        {
            var systemLength = (_checkMember as ICompoundCheckMember1D).SystemLength;
            var SLPartslimits = new List<Segment>();

            int index = 0;
            double localX = 0;

            while (index < systemLength.SystemLengthParts.Count)
            {
                ISystemLengthPart systemLengthPart = systemLength.SystemLengthParts.ElementAt(index);
                double memberLength = systemLengthPart.Length();

                // Node objects are looked up by position in SystemLength.Nodes so that the
                // segments hold the same instances that MergeIntervals compares by reference.
                var starNode = systemLength.Nodes.FirstOrDefault(w => w.SystemLengthPosition == systemLengthPart.StartNode.SystemLengthPosition);
                var endNode = systemLength.Nodes.FirstOrDefault(w => w.SystemLengthPosition == systemLengthPart.EndNode.SystemLengthPosition);

                // A part whose start or end node is not found adds no segment and does not advance
                // localX.
                if (starNode != null && endNode != null)
                {
                    bool isEndFixed = isShortTerm ? endNode.Support.IsShortTermFixed : endNode.Support.IsLongTermFixed;
                    if (!isEndFixed)
                    {
                        // The last part always ends a span even if its end support is free,
                        // because the loop stops at the final index.
                        while (index < systemLength.SystemLengthParts.Count - 1 && !isEndFixed)
                        {
                            index++;
                            systemLengthPart = systemLength.SystemLengthParts.ElementAt(index);
                            memberLength += systemLengthPart.Length();
                            endNode = systemLength.Nodes.FirstOrDefault(w => w.SystemLengthPosition == systemLengthPart.EndNode.SystemLengthPosition);
                            if (endNode != null)
                            {
                                isEndFixed = isShortTerm ? endNode.Support.IsShortTermFixed : endNode.Support.IsLongTermFixed;
                            }
                        }
                    }

                    bool firstInterval = isShortTerm ? starNode.Support.IsShortTermFixed : starNode.Support.IsLongTermFixed;
                    bool secondInterval = isShortTerm ? endNode.Support.IsShortTermFixed : endNode.Support.IsLongTermFixed;
                    SLPartslimits.Add(new Segment(starNode, endNode, firstInterval, secondInterval, memberLength, localX));
                    // Offsets accumulate the span lengths, so each offset is the distance from the
                    // system length start to the span start.
                    localX += memberLength;
                }

                index++;
            }

            return SLPartslimits;
        }

        /// <summary>
        /// Creates one loading item per span for beams, beam slabs and columns, and a column item
        /// per span for columns only. The span count is returned for every member type, so the
        /// deflection group size does not depend on the type.
        /// </summary>
        private int CreateSLPartsLoads(IConcreteMemberData memberData, bool isShortTerm, int memberNumber)
        {
            ICollection<Segment> intervals = BuildSystemLengthPartInterval(isShortTerm);
            int intervalsCount = intervals.Count;
            int index = 0;

            foreach (Segment interval in intervals)
            {
                if (memberData.MemberType == MemberType.Beam
                    || memberData.MemberType == MemberType.BeamSlab
                    || memberData.MemberType == MemberType.Column)
                {
                    // The span index selects the matching stored loading item, so spans and stored
                    // items must have the same order.
                    object loadingItem = memberData.GetLoadingItem(index, isShortTerm);
                    _projectOperations.CreateLoadingItem(loadingItem, isShortTerm,
                        interval.Start, interval.IsStartFixed, double.NaN,
                        interval.End, interval.IsEndFixed, double.NaN,
                        interval.Length, index, intervalsCount, true);
                }

                if (memberData.MemberType == MemberType.Column)
                {
                    IColumnData columnData = memberData.GetColumnData(index);
                    bool isCreated = _projectOperations.CreateColumnItem(columnData,
                        interval.Start, interval.IsStartFixed, interval.End, interval.IsEndFixed,
                        interval.Length, intervalsCount, StructureType.Undefined, memberNumber, false, null, null, null);
                }

                index++;
            }

            return intervalsCount;
        }

        internal IList<ArcSpan> CheckPoints
        {
            get
            {
                EnsureCheckPoints();
                return _checkPoints;
            }
        }

        /// <summary>
        /// Returns the first check-point span whose Minimum..Maximum range contains the position
        /// within 1e-10, with x as the relative position inside it. Example: Minimum 2, Maximum 6
        /// and position 3 give x = (3 - 2) / (6 - 2) = 0.25. A position on a shared boundary
        /// resolves to the earlier span.
        /// </summary>
        internal bool TryFindPoint(double previousEndPoint, out int loadItemIndex, out double x)
        {
            EnsureCheckPoints();
            loadItemIndex = -1;
            x = 0.0;
            for (int i = 0; i < _checkPoints.Count; i++)
            {
                if (NumberTools.IsGreaterOrEqual(previousEndPoint, _checkPoints[i].Minimum, 1e-10))
                {
                    if (NumberTools.IsLessOrEqual(previousEndPoint, _checkPoints[i].Maximum, 1e-10))
                    {
                        loadItemIndex = i;
                        x = (previousEndPoint - _checkPoints[i].Minimum) / (_checkPoints[i].Maximum - _checkPoints[i].Minimum);
                        return true;
                    }
                }
            }

            // Both outs stay at -1 and 0.0 when no span contains the position.
            return false;
        }

        #region SubStructs

        /// <summary>
        /// Mutable span between two system-length nodes. MergeIntervals edits End, IsEndFixed and
        /// Length in place and finds segments by reference identity.
        /// </summary>
        internal class Segment
        {
            public INodeOnSystemLength Start;
            public INodeOnSystemLength End;
            public bool IsStartFixed;
            public bool IsEndFixed;
            public double Length;
            public double Offset;

            public Segment(INodeOnSystemLength start, INodeOnSystemLength end,
                bool isStartFixed, bool isEndFixed, double length, double offset)
            {
                Start = start;
                End = end;
                IsStartFixed = isStartFixed;
                IsEndFixed = isEndFixed;
                Length = length;
                Offset = offset;
            }
        }

        /// <summary>
        /// In MergeIntervals the four values after the nodes come from the long-term segment (its
        /// start and end fixity, length and offset), in that order. The last four come from the
        /// short-term segment in the same order.
        /// </summary>
        internal class SegmentResult
        {
            public INodeOnSystemLength Start;
            public INodeOnSystemLength End;
            public bool StartIsOuter;
            public bool EndIsOuter;
            public bool StartIsFixed;
            public bool EndIsFixed;
            public double StartValue;
            public double ResultLength;
            public double EndValue;
            public double ResultExtent;

            public SegmentResult(INodeOnSystemLength start, INodeOnSystemLength end,
                bool startIsOuter, bool endIsOuter, double startValue, double endValue,
                bool startIsFixed, bool endIsFixed, double resultLength, double resultExtent)
            {
                Start = start;
                End = end;
                StartIsOuter = startIsOuter;
                EndIsOuter = endIsOuter;
                StartValue = startValue;
                EndValue = endValue;
                StartIsFixed = startIsFixed;
                EndIsFixed = endIsFixed;
                ResultLength = resultLength;
                ResultExtent = resultExtent;
            }
        }

        /// <summary>
        /// Minimum and Maximum give the range TryFindPoint searches; the start and end values and
        /// points are carried alongside it.
        /// </summary>
        internal class ArcSpan
        {
            public double StartValue;
            public double EndValue;
            public IPoint3D StartPoint;
            public IPoint3D EndPoint;
            public double Minimum;
            public double Maximum;

            public ArcSpan(double startValue, double endValue, IPoint3D startPoint, IPoint3D endPoint,
                double minimum, double maximum)
            {
                StartValue = startValue;
                EndValue = endValue;
                StartPoint = startPoint;
                EndPoint = endPoint;
                Minimum = minimum;
                Maximum = maximum;
            }
        }

        #endregion
    }
}
