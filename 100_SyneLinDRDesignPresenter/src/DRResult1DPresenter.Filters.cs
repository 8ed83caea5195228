/*
 * Small capture classes, each holding a few public fields that are set first and then read by
 * instance methods handed on as predicates or value selectors. Position readers pull one float
 * from a ResultElement1DPosition by passing the position and a stored index to a shared indexed
 * reader in Singletons. Isoband filters test one stored level or threshold against two values
 * taken from each band. Scene and element filters compare or look up a stored tendon,
 * reinforcement, id set or scene dictionary. No method assigns a field, so one instance can serve
 * a whole sequence once its fields are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ServiceTypes.DRDesign;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes.DRDesign;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Data.Materials;
using CI.Presenter2D;
using SyneLin.DRDesignCalculator.Result;
using CI.GraphicModel.Serializer;
using SyneLin.DRDesign.View;
using CI.Geometry3D;
using CI.ServicesPresentTypes.DRDesign.Results;
using SyneLin.DRDesignCalculator.Data.Elements;
using CI.GraphicModel.Rendering.Elements;
using CI.PresenterForms;
using SyneLin.DRDesign.Enums;
using SyneLin.DRDesignCalculator.Result.Enums;
using CI.GraphicModel.GUI.ColorScale;
using CI.GraphicModel.GUI.ContourCurve;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.Presentation2D.Result.Curves;
using CI.GraphicModel.Strategy.TextureStrategy;
using CI.GraphicModel.Strategy.Strategies2D;
using CI.Presentation2D.Grid2D.Elements;
using CI.GraphicModel.GUI.Legend;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult1DPresenter
    {
        private sealed partial class PositionReader
        {
            /// <summary>
            /// Reads the value at FirstIndex through the shared indexed reader. ReadSecondValue
            /// below passes ColorIndex to the same reader, so the two methods differ only in the
            /// index they pass.
            /// </summary>
            internal float ReadFirstValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, FirstIndex);
            }

            internal float ReadSecondValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, ColorIndex);
            }
        }

        /// <summary>
        /// Matches a bar when the key InstanceHolder26 gives for it equals, by ==, the key it gives
        /// for the value LagoonHolder takes from BarAndElement. BarAndElement must be assigned
        /// before the first call.
        /// </summary>
        private sealed class BarMatchFilter
        {
            public Tuple<IBaseBar2D, ResultElement1D> BarAndElement;

            internal bool MatchesBar(IBaseBar2D bar)
            {
                return Singletons.InstanceHolder26.Invoke(bar) == Singletons.InstanceHolder26.Invoke(Singletons.LagoonHolder.Invoke(BarAndElement));
            }
        }

        /// <summary>
        /// Passes a band when BandLevel lies in the closed range between its two values: the
        /// SingletonHolder972 value must be at least BandLevel, and the IsobandBoundHolder value at
        /// most BandLevel. With values 5 and 2, levels 2, 3 and 5 pass, while 1 and 6 fail.
        /// </summary>
        private sealed class IsobandContext
        {
            public float BandLevel;

            internal bool IsInBand(Isoband band)
            {
                return Singletons.SingletonHolder972.Invoke(band) >= BandLevel && Singletons.IsobandBoundHolder.Invoke(band) <= BandLevel;
            }
        }

        /// <summary>
        /// Applies the same test as IsobandContext using nested ifs. The bound is read only when
        /// the first check passes, just as &amp;&amp; short-circuits there, so both versions call
        /// the delegates in the same order.
        /// </summary>
        private sealed class LevelBandCheckFilter
        {
            public float BandLevel;

            internal bool IsWithinBand(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= BandLevel)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= BandLevel;
                }
                return false;
            }
        }

        /// <summary>
        /// Also applies the inclusive level test. A band whose two values are equal passes only
        /// when BandLevel equals that value exactly.
        /// </summary>
        private sealed class LevelWindowFilter
        {
            public float BandLevel;

            internal bool IsWithinLevel(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= BandLevel)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= BandLevel;
                }
                return false;
            }
        }

        /// <summary>
        /// Holds two indexes into a position's values. ReadFirstValue uses FirstIndex, while
        /// ReadSecondValue and ReadSecondValueCopy both use SecondIndex and so return the same
        /// value for a given position. With both indexes left at zero, all three methods read the
        /// same value.
        /// </summary>
        private sealed class PositionSeriesReader
        {
            public int FirstIndex;
            public int SecondIndex;
            public Func<ResultElement1DPosition, float> FirstValueReader;
            public Func<ResultElement1DPosition, float> SecondValueReader;
            public Func<ResultElement1DPosition, float> ThirdValueReader;

            internal float ReadFirstValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, FirstIndex);
            }

            internal float ReadSecondValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, SecondIndex);
            }

            internal float ReadSecondValueCopy(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, SecondIndex);
            }
        }

        /// <summary>
        /// Applies the inclusive band test against a double Threshold. The four methods share one
        /// body, so any of them can be passed on as the predicate with the same outcome. A band
        /// with values 4 and 1 passes for thresholds from 1 to 4 and fails for 0.5 or 4.5.
        /// </summary>
        private sealed class ThresholdBandFilters
        {
            public double Threshold;

            internal bool IsAtThreshold(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }

            internal bool IsWithinThreshold(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }

            internal bool IsInsideThresholdBand(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }

            internal bool IsWithinBound(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }
        }

        /// <summary>
        /// Has the same layout and reads as PositionSeriesReader: one value at FirstIndex and two
        /// identical reads at SecondIndex.
        /// </summary>
        private sealed class PositionSeriesSelector
        {
            public int FirstIndex;
            public int SecondIndex;
            public Func<ResultElement1DPosition, float> FirstValueReader;
            public Func<ResultElement1DPosition, float> SecondValueReader;
            public Func<ResultElement1DPosition, float> ThirdValueReader;

            internal float ReadFirstValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, FirstIndex);
            }

            internal float ReadSecondValue(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, SecondIndex);
            }

            internal float ReadSecondValueCopy(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, SecondIndex);
            }
        }

        /// <summary>
        /// IsWithinThresholdRange uses &amp;&amp; and the other three methods use nested ifs. All
        /// four return true only when the first band value is at least Threshold and the bound is
        /// at most Threshold.
        /// </summary>
        private sealed class ThresholdFilters
        {
            public double Threshold;

            internal bool IsWithinThresholdRange(Isoband band)
            {
                return Singletons.SingletonHolder972.Invoke(band) >= Threshold && Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
            }

            internal bool IsWithinThresholdNested(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }

            internal bool IsWithinThresholdStrict(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }

            internal bool IsWithinThresholdBounds(Isoband band)
            {
                if (Singletons.SingletonHolder972.Invoke(band) >= Threshold)
                {
                    return Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
                }
                return false;
            }
        }

        /// <summary>
        /// Single-method form of the inclusive threshold test. A Threshold left at its default of
        /// zero passes only bands whose range contains zero.
        /// </summary>
        private sealed class ThresholdWindowFilter
        {
            public double Threshold;

            internal bool IsInRangeOfThreshold(Isoband band)
            {
                return Singletons.SingletonHolder972.Invoke(band) >= Threshold && Singletons.IsobandBoundHolder.Invoke(band) <= Threshold;
            }
        }

        /// <summary>
        /// Both methods read the value at Index. When UseTransform is false, that value is returned
        /// as read. Otherwise it is first passed through SingletonHolder403.Apply, and that result
        /// is returned instead. Because UseTransform defaults to false, a reader whose flag was
        /// never set returns raw values.
        /// </summary>
        private sealed class ConditionalValueReader
        {
            public bool UseTransform;
            public int Index;
            public Func<ResultElement1DPosition, float> ValueSelector;
            public Func<ResultElement1DPosition, float> AltValueSelector;

            internal float ReadValue(ResultElement1DPosition position)
            {
                if (!UseTransform)
                {
                    return Singletons.SingletonHolder922.Invoke(position, Index);
                }
                return Singletons.SingletonHolder403.Apply(Singletons.SingletonHolder922.Invoke(position, Index));
            }

            internal float ReadValueAlternate(ResultElement1DPosition position)
            {
                if (!UseTransform)
                {
                    return Singletons.SingletonHolder922.Invoke(position, Index);
                }
                return Singletons.SingletonHolder403.Apply(Singletons.SingletonHolder922.Invoke(position, Index));
            }
        }

        /// <summary>
        /// All four read methods pass the same Index to the same reader, so they return one value
        /// for a given position. Which method a caller picks makes no difference to the result.
        /// </summary>
        private sealed class PositionProjectionSet
        {
            public int Index;
            public Func<ResultElement1DPosition, float> ReadA;
            public Func<ResultElement1DPosition, float> ReadB;
            public Func<ResultElement1DPosition, float> ReadC;
            public Func<ResultElement1DPosition, float> ReadD;

            internal float ReadPrimary(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, Index);
            }

            internal float ReadSecondary(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, Index);
            }

            internal float ReadTertiary(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, Index);
            }

            internal float ReadQuaternary(ResultElement1DPosition position)
            {
                return Singletons.SingletonHolder922.Invoke(position, Index);
            }
        }

        /// <summary>
        /// Reads the point's value at Index and returns the negation of what InstanceHolder008
        /// reports for it. Points for which that check holds are therefore dropped when this method
        /// is used as a Where predicate.
        /// </summary>
        private sealed class SegmentPointFilter
        {
            public int Index;
            public Func<SegmentPointValue, bool> PointPredicate;

            internal bool IsNotMatchingPoint(SegmentPointValue point)
            {
                return !Singletons.InstanceHolder008.Apply(Singletons.SingletonHolder1362.Invoke(point, Index));
            }
        }

        /// <summary>
        /// Reads each point at the index stored in PointFilter and multiplies it by Scale, so a
        /// value of 2.5 with Scale 1000 gives 2500 from either method. PointFilter must be assigned
        /// first, since reading Index from a null PointFilter throws NullReferenceException. A
        /// Scale left at zero makes every result zero.
        /// </summary>
        private sealed class SegmentPointScaler
        {
            public double Scale;
            public SegmentPointFilter PointFilter;

            internal double ScaledPointValue(SegmentPointValue point)
            {
                return Singletons.SingletonHolder1362.Invoke(point, PointFilter.Index) * Scale;
            }

            internal double ScaledPointAlternate(SegmentPointValue point)
            {
                return Singletons.SingletonHolder1362.Invoke(point, PointFilter.Index) * Scale;
            }
        }

        /// <summary>
        /// Reads the Tendon of the object InstanceHolder0555 returns for the pair and compares it
        /// with the stored Tendon through SingletonHolder1322. The pair is passed by ref, but it is
        /// this method's own by-value parameter, so the caller's pair is never touched.
        /// </summary>
        private sealed class TendonSceneMatcher
        {
            public ITendon2D Tendon;

            internal bool IsTendonMatch(KeyValuePair<Scene2D, TendonScene> pair)
            {
                return Singletons.SingletonHolder1322.Invoke(Singletons.InstanceHolder0555.Apply(ref pair).Tendon, Tendon);
            }
        }

        /// <summary>
        /// Reinforcement counterpart of TendonSceneMatcher. Ebony supplies the object whose
        /// Reinforcement is compared, through InstanceHolder1072, with the stored one.
        /// </summary>
        private sealed class ReinforcementSceneMatcher
        {
            public IReinforcement2D Reinforcement;

            internal bool IsReinforcementMatch(KeyValuePair<Scene2D, ReinforcementScene> pair)
            {
                return Singletons.InstanceHolder1072.Invoke(Singletons.Ebony.Apply(ref pair).Reinforcement, Reinforcement);
            }
        }

        /// <summary>
        /// Reduces the element through two chained delegates, InstanceHolder0652 and then
        /// SharedInstanceHolder078. It hands the result, together with ElementIds, to
        /// ServiceHolder078 for the yes-or-no answer.
        /// </summary>
        private sealed class ElementIdMembershipFilter
        {
            public HashSet<int> ElementIds;
            public Func<ResultElement1D, bool> ElementFilter;

            internal bool IsElementIdInSet(ResultElement1D element)
            {
                return Singletons.ServiceHolder078.Invoke(ElementIds, Singletons.SharedInstanceHolder078.Invoke(Singletons.InstanceHolder0652.Invoke(element)));
            }
        }

        /// <summary>
        /// Answers through SingletonHolder0982 using SceneElements and the value LanternHandle
        /// takes from the pair. Since only a reference to the dictionary is held, the answer
        /// reflects its contents at call time, not when the instance was built.
        /// </summary>
        private sealed class TendonSceneLookup
        {
            public IDictionary<Scene2D, IList<AnalysisModel.IFemElement1D>> SceneElements;
            public Func<KeyValuePair<Scene2D, TendonScene>, bool> ScenePredicate;

            internal bool HasTendonElements(KeyValuePair<Scene2D, TendonScene> pair)
            {
                return Singletons.SingletonHolder0982.Invoke(SceneElements, Singletons.LanternHandle.Apply(ref pair));
            }
        }

        /// <summary>
        /// Makes the same tendon comparison as TendonSceneMatcher over the same kind of scene pair.
        /// </summary>
        private sealed class TendonSceneFilter
        {
            public ITendon2D Tendon;

            internal bool IsTendonScene(KeyValuePair<Scene2D, TendonScene> pair)
            {
                return Singletons.SingletonHolder1322.Invoke(Singletons.InstanceHolder0555.Apply(ref pair).Tendon, Tendon);
            }
        }

        /// <summary>
        /// Uses the same chained lookup as ElementIdMembershipFilter, with ElementIds supplying the
        /// set that is checked.
        /// </summary>
        private sealed class ElementIdLookupFilter
        {
            public HashSet<int> ElementIds;
            public Func<ResultElement1D, bool> ElementFilter;

            internal bool HasElementId(ResultElement1D element)
            {
                return Singletons.ServiceHolder078.Invoke(ElementIds, Singletons.SharedInstanceHolder078.Invoke(Singletons.InstanceHolder0652.Invoke(element)));
            }
        }

        /// <summary>
        /// Reinforcement counterpart of TendonSceneLookup. The scene-side value comes from
        /// ServiceHolder080 instead of LanternHandle.
        /// </summary>
        private sealed class ReinforcementSceneLookup
        {
            public IDictionary<Scene2D, IList<AnalysisModel.IFemElement1D>> SceneElements;

            internal bool HasReinforcementElements(KeyValuePair<Scene2D, ReinforcementScene> pair)
            {
                return Singletons.SingletonHolder0982.Invoke(SceneElements, Singletons.ServiceHolder080.Apply(ref pair));
            }
        }

        private sealed partial class ReinforcementReference
        {
            /// <summary>
            /// Public and mutable, so the code that creates the instance sets it. It stays null
            /// until then.
            /// </summary>
            public IReinforcement2D Reinforcement;
        }
    }
}
