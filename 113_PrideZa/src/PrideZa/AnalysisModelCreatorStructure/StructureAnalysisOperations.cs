/*
 * Exposes static structure-analysis helpers; four of them forward directly to Singletons
 * delegates. GetSupports collects the support nodes that sit on a member's points. It walks each
 * IMember1D reached from the member model and flattens every segment of its polyline into two
 * points. For each point it keeps the first support whose point compares equal, using a fresh
 * SupportPointMatcher that carries the target point.
 */
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public static class StructureAnalysisOperations
    {
        public static int GetProperWeldPlateId(int uniqueId, bool opositeSide)
        {
            return Singletons.Holder123.InvokeStatic(uniqueId, opositeSide);
        }

        public static IDictionary<int, IList<int>> Rbe3Tree(IAnalysisModel analysisModel)
        {
            return Singletons.Rbe3TreeHolder.InvokeStatic(analysisModel);
        }

        public static IMatrix44 GetCoordSystemFE(SyneLin.Connections.Model.IPlate plate)
        {
            return Singletons.CoordSystemHolder.InvokeStatic(plate);
        }

        public static IDictionary<int, IList<IList<ForceInNode>>> GetNodeWeightSection(IAnalysisModel analysisModel, SyneLin.Connections.Model.IConnectedBeam beam, IEnumerable<double> absPositions)
        {
            return Singletons.NodeWeightHolder.InvokeStatic(analysisModel, beam, absPositions);
        }

        /// <summary>
        /// Returns null, not an empty list, when supports is null or Holder138 yields zero or less.
        /// Matches are added in walk order with no deduplication, so a support matched by two
        /// points is added twice.
        /// </summary>
        public static IList<IPointSupportNode> GetSupports(IMemberInSubstructureModel memberModel, ICollection<IPointSupportNode> supports)
        {
            if (supports != null && Singletons.Holder138.Invoke(supports) > 0)
            {
                List<IPointSupportNode> supportList = Singletons.SupportListFactory.InvokeStatic();
                IEnumerator<IMember1D> enumerator = Singletons.Holder037.Invoke(Enumerable.OfType<IMember1D>(Singletons.Holder130.Invoke(Singletons.DesignMemberItemSource.Invoke(Singletons.ServiceHolder82.Invoke(memberModel)))));
                try
                {
                    while (Singletons.EnumeratorMoveNext.Invoke(enumerator))
                    {
                        // Each segment contributes exactly two points, from Holder144 and
                        // SingletonHolder010, so a point shared by the end of one segment and the
                        // start of the next is checked twice.
                        IEnumerator<IPoint3D> pointEnumerator = Singletons.SingletonHolder040.Invoke(Enumerable.SelectMany<ISegment3D, IPoint3D>(Singletons.PolyLineSegments.Invoke(Singletons.SingletonHolder018.Invoke(Singletons.MemberEnumeratorCurrent.Invoke(enumerator))), new Func<ISegment3D, IEnumerable<IPoint3D>>((ISegment3D segment) => {
                            return new IPoint3D[]
                            {
                                Singletons.Holder144.Invoke(segment),
                                Singletons.SingletonHolder010.Invoke(segment)
                            };
                        }
                        )));
                        try
                        {
                            while (Singletons.EnumeratorMoveNext.Invoke(pointEnumerator))
                            {
                                // TargetPoint must be set before MatchesSupportNode is handed to
                                // FirstOrDefault. Only the first support equal to it is taken, and
                                // later supports at the same point are ignored.
                                StructureAnalysisOperations.SupportPointMatcher matcher = Singletons.Holder033.InvokeStatic();
                                matcher.TargetPoint = Singletons.ServiceHolder36.Invoke(pointEnumerator);
                                IPointSupportNode supportNode = Enumerable.FirstOrDefault<IPointSupportNode>(supports, new Func<IPointSupportNode, bool>(matcher.MatchesSupportNode));
                                if (supportNode != null)
                                {
                                    Singletons.Holder113.Invoke(supportList, supportNode);
                                }
                            }
                        }
                        finally
                        {
                            // Both finally blocks pass their enumerator to Holder045 even when
                            // matching throws, inner before outer.
                            if (pointEnumerator != null)
                            {
                                Singletons.Holder045.Invoke(pointEnumerator);
                            }
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        Singletons.Holder045.Invoke(enumerator);
                    }
                }
                return supportList;
            }
            return null;
        }

        [Serializable]
        internal sealed class SegmentPointCache
        {
            public static readonly SegmentPointCache Instance = Singletons.SingletonHolder021.InvokeStatic();
            public static Func<ISegment3D, IEnumerable<IPoint3D>> SegmentPoints;

            public SegmentPointCache()
            {
            }
        }

        internal sealed class SupportPointMatcher
        {
            public IPoint3D TargetPoint;

            internal bool MatchesSupportNode(IPointSupportNode supportNode)
            {
                // Uses ==, so the match follows whatever equality that operator gives for these
                // operand types rather than a coordinate comparison written here.
                return Singletons.SingletonHolder104.Invoke(supportNode) == TargetPoint;
            }
        }
    }
}
