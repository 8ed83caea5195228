/*
 * Defines small nested helper classes of DRDResult. Each one keeps a target key, element or node
 * pair in public fields and has instance methods that test one candidate against that target.
 * Every method works the same way: it runs a static delegate such as BushIndexLookup2,
 * JobQueueSentinel or InstanceHolder11010 on the candidate, runs the same or a paired delegate on
 * the stored target, and compares the two results with ==. Each method takes one argument and
 * returns bool, so it fits Func<T, bool>. The fields are read on every call rather than copied, so
 * they must be set before a method runs, and changing them later changes what matches.
 */
using AnalysisModel;
using Singletons;
using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Calculation's results.
    /// </summary>
    public abstract partial class DRDResult : IDisposable
    {
        private sealed partial class StressSlot
        {
            /// <summary>
            /// Runs JobQueueSentinel on ReferenceElement again on every call, so testing n elements
            /// invokes the delegate 2n times. The two methods below make the identical comparison.
            /// </summary>
            internal bool MatchesElement1DKey(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }

            internal bool MatchesElement1DKeyAlt(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }

            internal bool MatchesElement1DKeyOther(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }
        }

        /// <summary>
        /// Matches node pairs against ReferenceNodePair. The First methods use ProtectedHolder037
        /// on both sides. The Second methods use InstanceHolder0702 on the candidate but still
        /// ProtectedHolder037 on the reference.
        /// </summary>
        private sealed class StrainSlot
        {
            /// <summary>
            /// Stays null until a caller assigns it, and every method below reads it.
            /// </summary>
            public Tuple<ResultNode, ResultNode> ReferenceNodePair;

            /// <summary>
            /// Both sides go through the same chain: ProtectedHolder037 on the pair, then
            /// InstanceHolder11010 on that result. Two pairs match when the final keys are equal
            /// under ==.
            /// </summary>
            internal bool MatchesNodePairFirst(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            /// <summary>
            /// The candidate side uses InstanceHolder0702 where the reference side uses
            /// ProtectedHolder037. So a pair matches when its InstanceHolder0702 part yields the
            /// same InstanceHolder11010 key as the reference's ProtectedHolder037 part.
            /// </summary>
            internal bool MatchesNodePairSecond(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            /// <summary>
            /// Same comparison as MatchesNodePairFirst.
            /// </summary>
            internal bool MatchesNodePairFirstAlt(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            /// <summary>
            /// Same comparison as MatchesNodePairSecond.
            /// </summary>
            internal bool MatchesNodePairSecondAlt(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            /// <summary>
            /// The Other and Last variants below repeat the First and Second comparisons exactly.
            /// </summary>
            internal bool MatchesNodePairFirstOther(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            internal bool MatchesNodePairSecondOther(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            internal bool MatchesNodePairFirstLast(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }

            internal bool MatchesNodePairSecondLast(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(ReferenceNodePair));
            }
        }

        /// <summary>
        /// Tests two element kinds against one integer using BushIndexLookup2, which accepts both
        /// kinds.
        /// </summary>
        private sealed class BondMatcher
        {
            /// <summary>
            /// Defaults to 0 until assigned, so a filter left unset matches candidates whose
            /// BushIndexLookup2 value is 0.
            /// </summary>
            public int TargetId;

            internal bool MatchesBondElementId(IConcreteReinforcementBondElement element)
            {
                // For example, with TargetId 7, an element whose BushIndexLookup2 value is 7 gives
                // true and one whose value is 8 gives false.
                return BushIndexLookup2.Invoke(element) == TargetId;
            }

            internal bool MatchesFemElement2DId(IFemElement2D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetId;
            }
        }

        /// <summary>
        /// Each method reads only one of the two fields. TargetElementId is used for IFemElement1D
        /// candidates, and TargetElement for ResultElement2DNode candidates.
        /// </summary>
        private sealed class BondSlot
        {
            public int TargetElementId;
            public IFemElement1D TargetElement;

            internal bool MatchesFemElement1DId(IFemElement1D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetElementId;
            }

            /// <summary>
            /// Compares the node's InstanceHolder0317 key with ElementMaterialAccessor1D applied to
            /// TargetElement.
            /// </summary>
            internal bool MatchesNode2DElement(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == ElementMaterialAccessor1D.Invoke(TargetElement);
            }

            /// <summary>
            /// Same node key as MatchesNode2DElement, but compared with InstanceHolder0264 of
            /// TargetElement. A node can therefore match under one method and not the other.
            /// </summary>
            internal bool MatchesNode2DElementAlt(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == InstanceHolder0264.Invoke(TargetElement);
            }
        }

        /// <summary>
        /// Same layout and comparisons as BondSlot, under different field names.
        /// </summary>
        private sealed class SurfaceSlot
        {
            public int TargetElementKey;
            public IFemElement1D TargetElementNode;

            /// <summary>
            /// Uses BushIndexLookup2 on the candidate, compared with TargetElementKey.
            /// </summary>
            internal bool MatchesFemElement1DKey(IFemElement1D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetElementKey;
            }

            internal bool MatchesNode2DKey(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == ElementMaterialAccessor1D.Invoke(TargetElementNode);
            }

            /// <summary>
            /// Uses InstanceHolder0264 on TargetElementNode in place of ElementMaterialAccessor1D.
            /// </summary>
            internal bool MatchesNode2DKeyAlt(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == InstanceHolder0264.Invoke(TargetElementNode);
            }
        }

        /// <summary>
        /// InstanceHolder69 accepts both ResultBondElement2D and ResultElement2D, so one TargetKey
        /// serves both methods.
        /// </summary>
        private sealed class ElementFilterContext
        {
            public int TargetKey;
            public Func<ResultBondElement2D, bool> BondElement2DPredicate;
            public Func<ResultElement2D, bool> Element2DPredicate;

            internal bool MatchesBondElement2DKey(ResultBondElement2D element)
            {
                // True when InstanceHolder69 of the bond element equals TargetKey.
                return InstanceHolder69.Invoke(element) == TargetKey;
            }

            internal bool MatchesElement2DKey(ResultElement2D element)
            {
                return InstanceHolder69.Invoke(element) == TargetKey;
            }
        }

        /// <summary>
        /// Same comparison pattern as BondMatcher: BushIndexLookup2 compared with an integer id.
        /// </summary>
        private sealed class ReinforcementBondMatch
        {
            public int TargetId;

            internal bool MatchesReinforcementBondId(IConcreteReinforcementBondElement element)
            {
                return BushIndexLookup2.Invoke(element) == TargetId;
            }

            internal bool MatchesFemElement2DKey(IFemElement2D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetId;
            }
        }

        /// <summary>
        /// Same pairing as BondSlot. TargetElementId is used for the id test and TargetElement for
        /// the two node tests.
        /// </summary>
        private sealed class Element1DMatch
        {
            public int TargetElementId;
            public IFemElement1D TargetElement;

            internal bool MatchesElement1DNodeId(IFemElement1D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetElementId;
            }

            /// <summary>
            /// Compares the node's InstanceHolder0317 key with ElementMaterialAccessor1D of
            /// TargetElement.
            /// </summary>
            internal bool MatchesElement2DNodeFirst(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == ElementMaterialAccessor1D.Invoke(TargetElement);
            }

            internal bool MatchesElement2DNodeSecond(ResultElement2DNode node)
            {
                // Compares with InstanceHolder0264 of TargetElement instead.
                return InstanceHolder0317.Invoke(node) == InstanceHolder0264.Invoke(TargetElement);
            }
        }

        /// <summary>
        /// Same layout as SurfaceSlot.
        /// </summary>
        private sealed class Element2DMatch
        {
            public int TargetElementKey;
            public IFemElement1D TargetElementNode;

            internal bool MatchesElement1DNodeKey(IFemElement1D element)
            {
                return BushIndexLookup2.Invoke(element) == TargetElementKey;
            }

            internal bool MatchesElement2DNodeKey(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == ElementMaterialAccessor1D.Invoke(TargetElementNode);
            }

            internal bool MatchesElement2DNodeKeyAlt(ResultElement2DNode node)
            {
                return InstanceHolder0317.Invoke(node) == InstanceHolder0264.Invoke(TargetElementNode);
            }
        }

        /// <summary>
        /// Holds three independent targets. ElementIdKey is tested by the FEM and bush element
        /// methods. TargetKey is tested by the result element and node methods. TargetFemElement is
        /// tested by the list-entry and 2D-node methods.
        /// </summary>
        private sealed class ElementFilter
        {
            public int ElementIdKey;
            public IFemElement1D TargetFemElement;
            public int TargetKey;
            public Func<ResultElement1D, bool> Element1DPredicate;
            public Func<ResultNode, bool> NodePredicate;
            public Func<ResultNode, bool> ParentNodePredicate;
            public Func<ResultElement2DNode, bool> Element2DNodePredicate;
            public Func<ResultElement2DNode, bool> ChildNodePredicate;

            internal bool MatchesFemElement1DElementId(IFemElement1D element)
            {
                return BushIndexLookup2.Invoke(element) == ElementIdKey;
            }

            /// <summary>
            /// BushIndexLookup2 also accepts bush elements, and they are compared with the same
            /// ElementIdKey as 1D elements.
            /// </summary>
            internal bool MatchesBushElementId(IConcreteReinforcementBushElement element)
            {
                return BushIndexLookup2.Invoke(element) == ElementIdKey;
            }

            /// <summary>
            /// Because KeyValuePair is a struct, entry is the method's own copy. Passing it by ref
            /// to SingletonHolder0812 cannot alter the caller's collection. CachedTicket then gets
            /// that result together with TargetFemElement and returns the match.
            /// </summary>
            internal bool MatchesElementListEntry(KeyValuePair<int, IList<IFemElement1D>> entry)
            {
                return CachedTicket.Invoke(SingletonHolder0812.InvokeByRef(ref entry), TargetFemElement);
            }

            internal bool MatchesElement1DTargetKey(ResultElement1D element)
            {
                // True when the JobQueueSentinel key of the element equals TargetKey.
                return JobQueueSentinel.Invoke(element) == TargetKey;
            }

            internal bool MatchesNodeTargetKey(ResultNode node)
            {
                // Uses InstanceHolder11010 on a single node, the same delegate the pair filters
                // apply after unwrapping a pair.
                return InstanceHolder11010.Invoke(node) == TargetKey;
            }

            internal bool MatchesNodeTargetKeyAlt(ResultNode node)
            {
                return InstanceHolder11010.Invoke(node) == TargetKey;
            }

            /// <summary>
            /// Takes ResultElement2DBase, so it tests any InstanceHolder69 candidate against
            /// TargetKey.
            /// </summary>
            internal bool MatchesElement2DBaseTargetKey(ResultElement2DBase element)
            {
                return InstanceHolder69.Invoke(element) == TargetKey;
            }

            internal bool MatchesElement2DNodeTarget(ResultElement2DNode node)
            {
                // Compares InstanceHolder0317 of the node with ElementMaterialAccessor1D of
                // TargetFemElement.
                return InstanceHolder0317.Invoke(node) == ElementMaterialAccessor1D.Invoke(TargetFemElement);
            }

            internal bool MatchesElement2DNodeTargetAlt(ResultElement2DNode node)
            {
                // The variant compares with InstanceHolder0264 of TargetFemElement.
                return InstanceHolder0317.Invoke(node) == InstanceHolder0264.Invoke(TargetFemElement);
            }
        }

        /// <summary>
        /// Filters Reinforcement2D objects by the ProtectedHolder079 key.
        /// </summary>
        private sealed class Reinforcement2DFilter
        {
            public int ReinforcementKey;

            internal bool MatchesReinforcement2DKey(SyneLin.DRDesign.Reinforcement2D reinforcement)
            {
                // For example, with ReinforcementKey 3, only a reinforcement whose
                // ProtectedHolder079 value is 3 passes.
                return ProtectedHolder079.Invoke(reinforcement) == ReinforcementKey;
            }
        }

        /// <summary>
        /// Unlike the other IFemElement1D filters, this one keys elements by InstanceHolder0264
        /// rather than BushIndexLookup2.
        /// </summary>
        private sealed class ElementIdFilter
        {
            public int ElementKey;

            internal bool MatchesFemElement1DKeyOnly(IFemElement1D element)
            {
                // True when InstanceHolder0264 of the element equals ElementKey. ElementKey
                // defaults to 0 until set.
                return InstanceHolder0264.Invoke(element) == ElementKey;
            }
        }

        /// <summary>
        /// Compares result elements by their JobQueueSentinel key against the stored
        /// ReferenceElement.
        /// </summary>
        private sealed class ResultElement1DKeyFilter
        {
            public ResultElement1D ReferenceElement;

            /// <summary>
            /// Recomputes the reference key on each call. The three methods below make the
            /// identical comparison.
            /// </summary>
            internal bool MatchesReferenceElement(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }

            internal bool MatchesReferenceElementAlt(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }

            internal bool MatchesReferenceElementOther(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }

            internal bool MatchesReferenceElementLast(ResultElement1D element)
            {
                return JobQueueSentinel.Invoke(element) == JobQueueSentinel.Invoke(ReferenceElement);
            }
        }

        private sealed partial class NodePairKeyFilter
        {
            /// <summary>
            /// Reference pair read by every method below; it stays null until assigned.
            /// </summary>
            public Tuple<ResultNode, ResultNode> Pair;

            /// <summary>
            /// Runs ProtectedHolder037 and then InstanceHolder11010 on both pairs and compares the
            /// keys.
            /// </summary>
            internal bool MatchesNodePairKey(Tuple<ResultNode, ResultNode> pair)
            {
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(Pair));
            }

            internal bool MatchesNodePairKeyAlt(Tuple<ResultNode, ResultNode> pair)
            {
                // The candidate's InstanceHolder0702 part is compared against the reference's
                // ProtectedHolder037 part.
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(Pair));
            }

            internal bool MatchesNodePairKeyOther(Tuple<ResultNode, ResultNode> pair)
            {
                // Repeats MatchesNodePairKey.
                return InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(Pair));
            }

            internal bool MatchesNodePairKeyLast(Tuple<ResultNode, ResultNode> pair)
            {
                // Repeats MatchesNodePairKeyAlt.
                return InstanceHolder11010.Invoke(InstanceHolder0702.Invoke(pair)) == InstanceHolder11010.Invoke(ProtectedHolder037.Invoke(Pair));
            }
        }
    }
}
