/*
 * Supplies predicate methods, each taking one item and returning bool, for testing section
 * components, edge covers, result components, bar groups and bar layouts of a reinforced section.
 * DelegateCache holds predicates that need no state. Each nested closure class carries one or two
 * public fields that its single predicate compares every candidate against. The field is read on
 * every call, so it must be assigned before the predicate is used, and reassigning it changes what
 * the same predicate accepts. Component predicates test the CssCompModelAttribute kind first and
 * only then compare bars through BarMatcher.Matches, so GetBar is reached only for components of
 * the expected kind.
 */
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Libraries.Material;
using App.Metadata;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// True only when the cover's type is EdgeCoverType.eNominal; eMinimal or any other
            /// type gives false.
            /// </summary>
            internal bool IsNoEdgeCover(ICssEdgeCover cover)
            {
                return InstanceHolder0152.GetEdgeCoverType(cover) == EdgeCoverType.eNominal;
            }

            /// <summary>
            /// Compares the distance with 0 using tolerance 1e-05 rather than an exact equality
            /// test, so rounding noise in a stored distance need not make it count as nonzero.
            /// </summary>
            internal bool IsZeroEdgeDistance(ICssEdgeCover cover)
            {
                return InstanceHolder90.IsEqual(InstanceHolder73.GetDistance(cover), 0d, 1e-05);
            }

            /// <summary>
            /// True only for covers of type eMinimal, the counterpart of IsNoEdgeCover.
            /// </summary>
            internal bool IsSingleEdgeCover(ICssEdgeCover cover)
            {
                return InstanceHolder0152.GetEdgeCoverType(cover) == EdgeCoverType.eMinimal;
            }

            /// <summary>
            /// Going by the code, this accepts components of kind eCover, whatever the numbered
            /// name suggests.
            /// </summary>
            internal bool IsCompTypeTwo(ISectCompModel component)
            {
                return InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eCover;
            }

            /// <summary>
            /// Accepts components of kind eStirrup.
            /// </summary>
            internal bool IsCompTypeEight(ISectCompModel component)
            {
                return InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eStirrup;
            }

            /// <summary>
            /// Accepts components of kind eReinfBar.
            /// </summary>
            internal bool IsCompTypeFour(ISectCompModel component)
            {
                return InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eReinfBar;
            }

            /// <summary>
            /// Point is a struct, so point is already the caller's copy; passing it by ref to
            /// PointXAccessor.GetX cannot alter the caller's value.
            /// </summary>
            internal double GetPointCoordinate(Point point)
            {
                return PointXAccessor.GetX(ref point);
            }
        }

        /// <summary>
        /// Holds the bar that mounting-bar components are matched against.
        /// </summary>
        private sealed class BarGroupClosure
        {
            public IReinfBarBase Bar;

            internal bool IsPlainBar(ISectCompModel component)
            {
                // The kind check comes first, so components of any other kind return false without
                // GetBar being called.
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eMountingBar)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);

                return false;
            }
        }

        /// <summary>
        /// Same shape as BarGroupClosure but accepts eReinfBar components instead of eMountingBar
        /// ones.
        /// </summary>
        private sealed class ArrangedBarFilter
        {
            public IReinfBarBase Bar;

            internal bool IsArrangedBar(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eReinfBar)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);

                return false;
            }
        }

        private sealed class BarItemClosure
        {
            public IReinfBarBase Bar;

            internal bool IsCornerBar(ISectCompModel component)
            {
                // The && short-circuits, so the bar is fetched and matched only after the kind is
                // confirmed as eReinfBarsGroup.
                return InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eReinfBarsGroup
                    && BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);
            }
        }

        private sealed class StirrupClosure
        {
            public IOneStirrup Stirrup;

            /// <summary>
            /// Matches eStirrup components whose bar matches the stored stirrup.
            /// </summary>
            internal bool IsStirrupMatch(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eStirrup)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Stirrup);

                return false;
            }
        }

        private sealed class LoopBarClosure
        {
            public IOneLoopedBar LoopedBar;

            /// <summary>
            /// Looped bars are also looked for among components of kind eStirrup, so a looped bar
            /// and a stirrup can be found in the same component set.
            /// </summary>
            internal bool IsLoopedBarMatch(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eStirrup)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), LoopedBar);

                return false;
            }
        }

        private sealed class PolygonResultFilter
        {
            public ISectCompModel Component;

            /// <summary>
            /// A null result, or one that is not a ResultPolygonComponent, fails the is test and
            /// returns false; otherwise the component from InstanceHolder17 is compared with the
            /// one from InstanceHolder068 using ==.
            /// </summary>
            internal bool IsPolygonResult(IResultComponentBase result)
            {
                if (result is ResultPolygonComponent)
                    return InstanceHolder17.GetComponent(result) == InstanceHolder068.GetComponent(Component);

                return false;
            }
        }

        private sealed class GroupContainsFilter
        {
            public ISectCompModel Component;

            internal bool ContainsGroupMember(IReinfBarsGroupBase group)
            {
                // Enumerable.Contains with the default equality comparer, so a bar matches by its
                // Equals; an empty group returns false.
                return InstanceHolder1462.GetBars(group).Contains<object>(SingletonHolder053.GetBar(Component));
            }
        }

        private sealed class ConcreteClosure
        {
            public ISectCompModel Component;

            /// <summary>
            /// Performs the same test as PolygonResultFilter.IsPolygonResult.
            /// </summary>
            internal bool IsPolygonResultMatch(IResultComponentBase result)
            {
                if (result is ResultPolygonComponent)
                    return InstanceHolder17.GetComponent(result) == InstanceHolder068.GetComponent(Component);

                return false;
            }
        }

        private sealed class BarRowHolder
        {
            public BarLayoutBase Other;

            /// <summary>
            /// Runs up to four checks, each only if the previous one passed: keys equal by
            /// SingletonHolder0562.AreEqual, first values within 1e-05, second values within 1e-10,
            /// then extra values within 1e-06. The extra values come after casting both rows with
            /// as ExtendedBarRow, which yields null for a row of another type; what GetExtraValue
            /// returns for null is decided by SingletonHolder011.
            /// </summary>
            internal bool IsSameGeometry(BarLayoutBase row)
            {
                if (SingletonHolder0562.AreEqual(InstanceHolder1032.GetKey(row), InstanceHolder1032.GetKey(Other)))
                {
                    if (InstanceHolder105.IsEqual(SingletonHolder0092.GetFirstValue(row), SingletonHolder0092.GetFirstValue(Other), 1e-05))
                    {
                        if (InstanceHolder105.IsEqual(SingletonHolder014.GetSecondValue(row), SingletonHolder014.GetSecondValue(Other), 1e-10))
                            return InstanceHolder105.IsEqual(SingletonHolder011.GetExtraValue(row as ExtendedBarRow), SingletonHolder011.GetExtraValue(Other as ExtendedBarRow), 1e-06);
                    }
                }

                return false;
            }

            /// <summary>
            /// Identical to IsSameGeometry without the extra-value step, so rows that differ only
            /// there still match, and rows that are not ExtendedBarRow never reach that cast.
            /// </summary>
            internal bool IsSameGeometryNoLabel(BarLayoutBase row)
            {
                if (SingletonHolder0562.AreEqual(InstanceHolder1032.GetKey(row), InstanceHolder1032.GetKey(Other)))
                {
                    if (InstanceHolder105.IsEqual(SingletonHolder0092.GetFirstValue(row), SingletonHolder0092.GetFirstValue(Other), 1e-05))
                        return InstanceHolder105.IsEqual(SingletonHolder014.GetSecondValue(row), SingletonHolder014.GetSecondValue(Other), 1e-10);
                }

                return false;
            }
        }

        private sealed class CoordinateMatcher
        {
            public BarLayoutBase Other;

            /// <summary>
            /// Key equality, then first values within 1e-05, then second values within 1e-10; the
            /// second value is held to a far tighter tolerance than the first.
            /// </summary>
            internal bool IsSameCoordinates(BarLayoutBase row)
            {
                if (SingletonHolder0562.AreEqual(InstanceHolder1032.GetKey(row), InstanceHolder1032.GetKey(Other)))
                {
                    if (InstanceHolder105.IsEqual(SingletonHolder0092.GetFirstValue(row), SingletonHolder0092.GetFirstValue(Other), 1e-05))
                        return InstanceHolder105.IsEqual(SingletonHolder014.GetSecondValue(row), SingletonHolder014.GetSecondValue(Other), 1e-10);
                }

                return false;
            }
        }

        private sealed class BarSummaryHolder
        {
            public BarLayoutBase Other;

            /// <summary>
            /// Applies exactly the key, first-value and second-value checks used by
            /// CoordinateMatcher.IsSameCoordinates.
            /// </summary>
            internal bool IsCoordinateOnlySame(BarLayoutBase row)
            {
                if (SingletonHolder0562.AreEqual(InstanceHolder1032.GetKey(row), InstanceHolder1032.GetKey(Other)))
                {
                    if (InstanceHolder105.IsEqual(SingletonHolder0092.GetFirstValue(row), SingletonHolder0092.GetFirstValue(Other), 1e-05))
                        return InstanceHolder105.IsEqual(SingletonHolder014.GetSecondValue(row), SingletonHolder014.GetSecondValue(Other), 1e-10);
                }

                return false;
            }
        }

        private sealed class SimilarCoordinatesMatcher
        {
            public BarLayoutBase Other;

            /// <summary>
            /// Skips the key comparison, so rows with different keys still match when first values
            /// agree within 1e-05 and second values within 1e-10.
            /// </summary>
            internal bool IsSimilarCoordinates(BarLayoutBase row)
            {
                if (InstanceHolder105.IsEqual(SingletonHolder0092.GetFirstValue(row), SingletonHolder0092.GetFirstValue(Other), 1e-05))
                    return InstanceHolder105.IsEqual(SingletonHolder014.GetSecondValue(row), SingletonHolder014.GetSecondValue(Other), 1e-10);

                return false;
            }
        }

        private sealed class CompAttributeFilter
        {
            /// <summary>
            /// The kind to accept is a field rather than fixed, so one class can filter for any
            /// CssCompModelAttribute paired with Bar.
            /// </summary>
            public CssCompModelAttribute AttributeKind;
            public IReinfBarBase Bar;

            internal bool IsTypedBar(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == AttributeKind)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);

                return false;
            }
        }

        private sealed class BarMatchFilter
        {
            public IReinfBarBase Bar;

            /// <summary>
            /// Accepts eReinfBar components whose bar matches Bar, the same test as
            /// ArrangedBarFilter.
            /// </summary>
            internal bool IsPlacedBar(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eReinfBar)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);

                return false;
            }
        }

        private sealed class BarCompFilter
        {
            public IReinfBarBase Bar;

            /// <summary>
            /// Accepts eReinfBarsGroup components whose bar matches Bar, the same test as
            /// BarItemClosure.IsCornerBar.
            /// </summary>
            internal bool IsReinforcedCorner(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eReinfBarsGroup)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Bar);

                return false;
            }
        }

        private sealed class StirrupFilter
        {
            public IOneStirrup Stirrup;

            /// <summary>
            /// Matches eStirrup components whose bar matches the stored stirrup.
            /// </summary>
            internal bool IsStirrupOfType(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eStirrup)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), Stirrup);

                return false;
            }
        }

        private sealed class LoopedBarFilter
        {
            public IOneLoopedBar LoopedBar;

            /// <summary>
            /// Looks for the looped bar among eStirrup components, like LoopBarClosure.
            /// </summary>
            internal bool IsLoopedBarOfType(ISectCompModel component)
            {
                if (InstanceHolder31.GetCompModelKind(component) == CssCompModelAttribute.eStirrup)
                    return BarMatcher.Matches(SingletonHolder053.GetBar(component), LoopedBar);

                return false;
            }
        }

        private sealed class EdgeCoverMismatch
        {
            public ICssEdgeCover EdgeCover;

            /// <summary>
            /// True only for eNominal covers whose distance differs from EdgeCover's distance by
            /// more than the 1e-05 tolerance allows; covers of any other type return false even
            /// when their distances differ.
            /// </summary>
            internal bool IsNonZeroEdgeCover(ICssEdgeCover cover)
            {
                if (InstanceHolder0152.GetEdgeCoverType(cover) == EdgeCoverType.eNominal)
                    return !InstanceHolder105.IsEqual(InstanceHolder73.GetDistance(cover), InstanceHolder73.GetDistance(EdgeCover), 1e-05);

                return false;
            }
        }

        private sealed class EdgeCoverCheck
        {
            public double Spacing;

            internal bool IsEdgeSpacingDiffers(ICssEdgeCover cover)
            {
                // Unlike EdgeCoverMismatch, ignores the cover type and compares every cover's
                // distance with Spacing at tolerance 1e-05, returning true when they differ.
                return !InstanceHolder105.IsEqual(InstanceHolder73.GetDistance(cover), Spacing, 1e-05);
            }
        }

        private sealed partial class ReinforcementBarFilter
        {
            /// <summary>
            /// Reinforcement material carried by this filter instance, a public field assigned
            /// after construction like the fields of the other closure classes.
            /// </summary>
            public IMatReinforcement Reinforcement;
        }
    }
}
