/*
 * Nested helper classes each hold one public field (a shape, a distance, a coordinate, a layer
 * index, an X range or a reinforcement type) and expose instance methods that test or shift a
 * value against it, shaped to serve as predicates or mappings. Each field must be assigned before
 * its methods are called, since every call reads it afresh. Coordinate tests go through
 * DoubleComparer.Call with a fixed margin, while type tests use plain equality.
 */
using System;

using SyneLin.Services.Concrete.ReinforcedDetail;

using CI.Geometry2D;
using CI.Presentation2DSupportTypes;
using CI.Presentation2D;
using CI.Presentation2D.Data;

using DetailsModeler.Bracket;
using DetailsModeler.Bracket.Data;
using DetailsModeler.Computation;
using CI.SceneDrw2D;
using System.Windows;

using App.Singletons;

namespace DetailsModeler.Bracket
{
    /// <summary>
    /// Static class, which draw geometry of bracket reinforcement
    /// </summary>
    public static partial class ReinforcementDrawing
    {
        internal sealed class RectTopMatcher
        {
            /// <summary>
            /// Each call rebuilds the rect from this field, so reassigning it changes later
            /// results; the methods add no null check of their own.
            /// </summary>
            public IDetailReinfShapeData shape;

            internal bool MatchesRectTop(double z)
            {
                Rect rect = Sentinel143.Invoke(InstanceHolder089.Invoke(shape));
                // The rect is a local struct copy passed by ref, so the accessor works on this
                // local and not on any stored rect.
                return DoubleComparer.Call(z, GraniteAnchorHolder.Call(ref rect), 1e-05);
            }

            /// <summary>
            /// Same flow as MatchesRectTop; only the accessor applied to the rect differs.
            /// </summary>
            internal bool MatchesRectTopAlt(double z)
            {
                Rect rect = Sentinel143.Invoke(InstanceHolder089.Invoke(shape));
                return DoubleComparer.Call(z, SingletonHolder582.Call(ref rect), 1e-05);
            }
        }

        internal sealed class RectBottomMatcher
        {
            public IDetailReinfShapeData shape;

            internal bool MatchesRectBottom(double y)
            {
                Rect rect = Sentinel143.Invoke(InstanceHolder089.Invoke(shape));
                return DoubleComparer.Call(y, RectAccessor.Call(ref rect), 1e-05);
            }
        }

        internal sealed class CenterYMatcher
        {
            public IDetailReinfShapeData shape;

            /// <summary>
            /// CenterYMatcher, PointYMatcher and PointYAltMatcher have identical bodies: z is
            /// compared with the Y of the point derived from shape, using 1e-05.
            /// </summary>
            internal bool MatchesCenterY(double z)
            {
                IdaComPoint2D point = InstanceHolder123.Invoke(InstanceHolder0942.Invoke(shape));
                return DoubleComparer.Call(z, point.Y, 1e-05);
            }
        }

        internal sealed class PointYMatcher
        {
            public IDetailReinfShapeData shape;

            internal bool MatchesPointY(double z)
            {
                IdaComPoint2D point = InstanceHolder123.Invoke(InstanceHolder0942.Invoke(shape));
                return DoubleComparer.Call(z, point.Y, 1e-05);
            }
        }

        internal sealed class PointYAltMatcher
        {
            public IDetailReinfShapeData shape;

            internal bool MatchesPointYAlt(double z)
            {
                IdaComPoint2D point = InstanceHolder123.Invoke(InstanceHolder0942.Invoke(shape));
                return DoubleComparer.Call(z, point.Y, 1e-05);
            }
        }

        internal sealed class LabelOffset
        {
            public double distLabel;

            /// <summary>
            /// With distLabel 0.05 and z 1.2, OffsetUp gives 1.25 and OffsetDown gives 1.15; a
            /// negative distLabel swaps their direction.
            /// </summary>
            internal double OffsetUp(double z)
            {
                return z + distLabel;
            }

            internal double OffsetDown(double z)
            {
                return z - distLabel;
            }
        }

        internal sealed class YPositionMatcher
        {
            public double ypos;

            /// <summary>
            /// Both methods here pass 1e-06, not the 1e-05 used by the other matchers, so editing
            /// one constant leaves the others unchanged.
            /// </summary>
            internal bool IsAtYPosition(double p)
            {
                return DoubleComparer.Call(p, ypos, 1e-06);
            }

            internal bool IsAtYPositionCheck(double p)
            {
                return DoubleComparer.Call(p, ypos, 1e-06);
            }
        }

        /// <summary>
        /// A class, not a struct, so every holder of the same instance sees changes to inxLayer.
        /// </summary>
        internal sealed class LayerCursor
        {
            public int inxLayer;
        }

        internal sealed class SegmentXMatcher
        {
            public double maxX;
            public double minX;

            /// <summary>
            /// IsAtMaxX, IsAtMaxXCheck and IsAtMaxXDirect give the same result; the Direct form
            /// only inlines the point local.
            /// </summary>
            internal bool IsAtMaxX(ISegment2D s)
            {
                IdaComPoint2D point = Sentinel70.Invoke(s);
                return DoubleComparer.Call(point.X, maxX, 1e-05);
            }

            internal bool IsAtMaxXCheck(ISegment2D s)
            {
                IdaComPoint2D point = Sentinel70.Invoke(s);
                return DoubleComparer.Call(point.X, maxX, 1e-05);
            }

            /// <summary>
            /// minX and maxX are set separately and never checked against each other, so minX above
            /// maxX is accepted.
            /// </summary>
            internal bool IsAtMinX(ISegment2D s)
            {
                IdaComPoint2D point = Sentinel70.Invoke(s);
                return DoubleComparer.Call(point.X, minX, 1e-05);
            }

            internal bool IsAtMaxXDirect(ISegment2D s)
            {
                return DoubleComparer.Call(Sentinel70.Invoke(s).X, maxX, 1e-05);
            }
        }

        internal sealed class ReinforcementTypeMatcher
        {
            public DetailReinforcementType reinfTypes;

            internal bool MatchesReinfTypes(IDetailReinfShapeData s)
            {
                // Exact equality with no margin, unlike the coordinate matchers.
                return ReinfTypeAccessor.Invoke(s) == reinfTypes;
            }

            internal bool MatchesReinfTypesAgain(IDetailReinfShapeData s)
            {
                return ReinfTypeAccessor.Invoke(s) == reinfTypes;
            }
        }

        internal sealed class ReinforcementTypeFilter
        {
            public DataType reinfType;
            public Func<IDetailReinfShapeData, bool> Filter;

            internal bool IsOfReinfType(IDetailReinfShapeData r)
            {
                // reinfType is converted through InstanceHolder045 on every call before the
                // equality test.
                return ReinfTypeAccessor.Invoke(r) == InstanceHolder045.Call(reinfType);
            }

            internal bool IsOfReinfTypeOther(IDetailReinfShapeData r)
            {
                return ReinfTypeAccessor.Invoke(r) == InstanceHolder045.Call(reinfType);
            }
        }
    }
}
