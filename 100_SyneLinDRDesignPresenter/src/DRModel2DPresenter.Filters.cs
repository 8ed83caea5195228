/*
 * Private helper classes that each hold one value to compare against: a wall id, a relative input
 * point, or a reinforcement or hanging target. Their instance methods act as predicates for
 * filtering walls, point ids or model groups. The public fields must be set before any predicate
 * is called, because every method reads them on each call. The group filters get a group's
 * children from InstanceHolder59 and report true as soon as InstanceHolder1214 accepts a child
 * paired with Target.
 */
using GALVENO.Presenter;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using SyneLin.DRDesign;
using SyneLin.Controls;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Serialization;
using Singletons;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        private sealed class WallIdFilter
        {
            /// <summary>
            /// Must be assigned before MatchesWallId is used; the match is plain integer equality,
            /// so any wall whose computed id differs is rejected.
            /// </summary>
            public int WallId;

            internal bool MatchesWallId(Wall2D wall)
            {
                // The wall's id is recomputed through CedarCache on every call; nothing is stored
                // between calls.
                return CedarCache.Invoke(wall) == WallId;
            }
        }

        private sealed class RelativePointFilter
        {
            /// <summary>
            /// The two match methods derive different ids from this same point, so one filter
            /// instance can test both kinds of point id.
            /// </summary>
            public IRelativeInputPointParam InputPoint;

            internal bool MatchesPointIdA(int pointId)
            {
                // The id is obtained by passing InputPoint through Sentinel144 and then
                // CedarCache.
                return pointId == CedarCache.Invoke(Sentinel144.Invoke(InputPoint));
            }

            internal bool MatchesPointIdB(int pointId)
            {
                // This id comes by another route, InstanceHolder0664 followed by PointEndIdReader,
                // so it can differ from the one MatchesPointIdA uses.
                return pointId == PointEndIdReader.Invoke(InstanceHolder0664.Invoke(InputPoint));
            }
        }

        private sealed class ReinforcementGroupFilter
        {
            public Reinforcement2D Target;
            /// <summary>
            /// Starts null; the first call to AnyChildMatchesTarget stores a delegate for
            /// IsTargetReinforcement here, and later calls reuse it instead of making a new
            /// delegate each time.
            /// </summary>
            public Func<Model2DBase, bool> Predicate;

            internal bool AnyChildMatchesTarget(Model2DGroup group)
            {
                IList<Model2DBase> items = InstanceHolder59.Invoke(group);
                // Any stops at the first child that matches, and an empty child list yields false.
                return items.Any(Predicate ?? (Predicate = IsTargetReinforcement));
            }

            internal bool IsTargetReinforcement(Model2DBase item)
            {
                // The item comes first and Target second; the outcome depends only on what
                // InstanceHolder1214 returns for that pair.
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class ReinforcementAnyFilter
        {
            public Reinforcement2D Target;
            public Func<Model2DBase, bool> Predicate;

            internal bool HasChildMatchingTarget(Model2DGroup group)
            {
                // The same lazy delegate caching as in ReinforcementGroupFilter; a Predicate
                // assigned from outside before the first call would be used in place of
                // IsTargetReinforcementItem.
                return InstanceHolder59.Invoke(group).Any(Predicate ?? (Predicate = IsTargetReinforcementItem));
            }

            internal bool IsTargetReinforcementItem(Model2DBase item)
            {
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class ReinforcementListFilter
        {
            public Reinforcement2D Target;
            public Func<Model2DBase, bool> Predicate;

            internal bool ListHasMatchingTarget(Model2DGroup group)
            {
                IList<Model2DBase> items = InstanceHolder59.Invoke(group);
                return items.Any(Predicate ?? (Predicate = IsListItemTarget));
            }

            internal bool IsListItemTarget(Model2DBase item)
            {
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class ReinforcementGroupProbe
        {
            public Reinforcement2D Target;
            public Func<Model2DBase, bool> Predicate;

            internal bool ProbeChildrenForTarget(Model2DGroup group)
            {
                return InstanceHolder59.Invoke(group).Any(Predicate ?? (Predicate = IsProbedTarget));
            }

            internal bool IsProbedTarget(Model2DBase item)
            {
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class ReinforcementListProbe
        {
            public Reinforcement2D Target;
            public Func<Model2DBase, bool> Predicate;

            internal bool ListProbeForTarget(Model2DGroup group)
            {
                IList<Model2DBase> items = InstanceHolder59.Invoke(group);
                // If the list holds several matching children, the result is still a single true.
                return items.Any(Predicate ?? (Predicate = IsProbedListTarget));
            }

            internal bool IsProbedListTarget(Model2DBase item)
            {
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class ReinforcementGroupSearch
        {
            public Reinforcement2D Target;
            public Func<Model2DBase, bool> Predicate;

            internal bool SearchChildrenForTarget(Model2DGroup group)
            {
                IList<Model2DBase> items = InstanceHolder59.Invoke(group);
                return items.Any(Predicate ?? (Predicate = IsSearchedTarget));
            }

            internal bool IsSearchedTarget(Model2DBase item)
            {
                return InstanceHolder1214.Invoke(item, Target);
            }
        }

        private sealed class HangingGroupFilter
        {
            public Hanging Target;
            /// <summary>
            /// Filled with IsHangingTarget on first use; unlike the reinforcement filters, the
            /// target here is a Hanging.
            /// </summary>
            public Func<Model2DBase, bool> Predicate;

            internal bool HasChildHangingTarget(Model2DGroup group)
            {
                return InstanceHolder59.Invoke(group).Any(Predicate ?? (Predicate = IsHangingTarget));
            }

            internal bool IsHangingTarget(Model2DBase item)
            {
                // InstanceHolder1214 also accepts a Hanging as its second argument, as this call
                // shows.
                return InstanceHolder1214.Invoke(item, Target);
            }
        }
    }
}
