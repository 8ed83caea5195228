/*
 * Nested helper types of the tendon designer view model, used while measuring and drawing tendons
 * and loads: an equality comparer for points, accumulators that track extreme values, plain
 * settings bags for drawing, and a bounds rectangle that grows as input arrives. ExtremeLoad keeps
 * separate minimum and maximum values for each force and moment component. Those values must be
 * seeded with SetInfinities so that later comparisons can replace them. The Extremes classes split
 * values by sign and keep three accompanying values with each extreme. BoundsRect starts from the
 * first point or rectangle it receives and widens with each later one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Hosting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CI.Common;
using CI.Mathematics;
using GALVENO.UI.Common;
using Fluent;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Services.Prestress.Resources.Controls;
using CI.Common.CalculationInfo.CalcInput;
using GALVENO.Application.Styles;
using System.ServiceModel;
using Prism.Services.Dialogs;
using SyneLin.WsBasicTypes;
using Prism.Regions;
using GALVENO.UI.Services.Prestress.Resources.TendonDesigner;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructuralElements;
using SyneLin.DesignMemberProperty.PlugIn;
using System.Security.Cryptography;
using Unity.Lifetime;
using SyneLin.TemplateFileManagerUI;
using SyneLin.Common.PlugIn;
using GALVENO.SingleCheckProject;
using System.Windows.Interactivity;
using SyneLin.Services.Concrete.ServiceOne;
using SyneLin.Prestress.DxfSelector;
using GALVENO.UI.Services.Prestress.Resources.TendonResults;
using System.Security.Policy;
using SyneLin.StructModel.Libraries.ConstructionStage;
using CI.Geometry2D;
using CI.Geometry3D;

namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        private partial class PointComparer : IEqualityComparer<Point>
        {
            /// <summary>
            /// Because every point hashes alike, a hash set or dictionary built with this comparer
            /// puts all points in one bucket, so every lookup falls back to calling Equals on each
            /// stored point.
            /// </summary>
            public int GetHashCode(Point obj)
            {
                // Equality uses a tolerance, so any rounded hash can split equal points on either
                // side of a rounding step; a constant keeps them together.
                return 0;
            }
        }
        /// <summary>
        /// A struct, so a copy taken from a field, property or collection is independent, and
        /// calling SetInfinities on that copy leaves the original untouched.
        /// </summary>
        private struct ExtremeLoad
        {
            /// <summary>
            /// The default value of this struct is all zeros, and zero is not a neutral starting
            /// point for a minimum or a maximum. That is why SetInfinities exists.
            /// </summary>
            public double MinFx;
            public double MaxFx;
            public double MinFy;
            public double MaxFy;
            public double MinFz;
            public double MaxFz;
            public double MinMx;
            public double MaxMx;
            public double MinMy;
            public double MaxMy;
            public double MinMz;
            public double MaxMz;

            /// <summary>
            /// The combined bounds mix only components of one kind: the three forces here and the
            /// three moments below, never forces with moments.
            /// </summary>
            public double MinF { get { return Tools.Min(MinFx, MinFy, MinFz); } }
            public double MaxF { get { return Tools.Max(MaxFx, MaxFy, MaxFz); } }
            public double MinM { get { return Tools.Min(MinMx, MinMy, MinMz); } }
            public double MaxM { get { return Tools.Max(MaxMx, MaxMy, MaxMz); } }

            /// <summary>
            /// Minima start at positive infinity and maxima at negative infinity. A first finite
            /// value compared with &lt; or &gt; then replaces both, so recording only Fx = 5 would
            /// give MinFx = MaxFx = 5. Components that never receive a value keep their infinities.
            /// </summary>
            public void SetInfinities()
            {
                MinFx = MinFy = MinFz = MinMx = MinMy = MinMz = double.PositiveInfinity;
                MaxFx = MaxFy = MaxFz = MaxMx = MaxMy = MaxMz = double.NegativeInfinity;
            }

            /// <summary>
            /// Maps a force type to its minimum field. Any other enum value returns 0, which cannot
            /// be told apart from a real zero extreme.
            /// </summary>
            public double GetMin(ForceType type)
            {
                switch (type)
                {
                    case ForceType.Fx:
                        return MinFx;
                    case ForceType.Fy:
                        return MinFy;
                    case ForceType.Fz:
                        return MinFz;
                    case ForceType.Mx:
                        return MinMx;
                    case ForceType.My:
                        return MinMy;
                    case ForceType.Mz:
                        return MinMz;
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Mirrors GetMin for the maximum fields, with the same 0 for any other enum value.
            /// </summary>
            public double GetMax(ForceType type)
            {
                switch (type)
                {
                    case ForceType.Fx:
                        return MaxFx;
                    case ForceType.Fy:
                        return MaxFy;
                    case ForceType.Fz:
                        return MaxFz;
                    case ForceType.Mx:
                        return MaxMx;
                    case ForceType.My:
                        return MaxMy;
                    case ForceType.Mz:
                        return MaxMz;
                    default:
                        return 0;
                }
            }
        }
        /// <summary>
        /// An extreme value together with three accompanying values of arbitrary types, so the
        /// caller can keep the context in which the extreme was found.
        /// </summary>
        private class Extreme<E, T1, T2, T3>
        {
            public Extreme()
            {
            }

            public E Extr
            {
                get;
                set;
            }

            public T1 Param1
            {
                get;
                set;
            }

            public T2 Param2
            {
                get;
                set;
            }

            public T3 Param3
            {
                get;
                set;
            }

            /// <summary>
            /// Writes all four members together, so the accompanying values always belong to the
            /// stored extreme.
            /// </summary>
            public void Set(E extreme, T1 p1, T2 p2, T3 p3)
            {
                this.Extr = extreme;
                this.Param1 = p1;
                this.Param2 = p2;
                this.Param3 = p3;
            }
        }
        /// <summary>
        /// Tracks four extremes: the largest and smallest value within the negative range and
        /// within the positive range. Keeping the two ranges apart lets callers ask, for example,
        /// for the negative value nearest zero. IsInitialized is left for the concrete Check to
        /// set.
        /// </summary>
        private abstract class Extremes<E, T1, T2, T3>
        {
            protected Extremes()
            {
            }
            public Extreme<E, T1, T2, T3> MaxPositive
            {
                get;
                protected set;
            }

            public Extreme<E, T1, T2, T3> MinPositive
            {
                get;
                protected set;
            }

            public Extreme<E, T1, T2, T3> MaxNegative
            {
                get;
                protected set;
            }

            public Extreme<E, T1, T2, T3> MinNegative
            {
                get;
                protected set;
            }

            public bool IsInitialized
            {
                get;
                protected set;
            }

            public abstract void Check(E extreme, T1 p1, T2 p2, T3 p3);

            /// <summary>
            /// Re-submits an extreme found elsewhere, so the best entries of one accumulator can be
            /// fed into another with their accompanying values.
            /// </summary>
            public void Check(Extreme<E, T1, T2, T3> extreme)
            {
                this.Check(extreme.Extr, extreme.Param1, extreme.Param2, extreme.Param3);
            }
        }
        private class Extremes<T1, T2, T3> : Extremes<double, T1, T2, T3>
        {
            /// <summary>
            /// Each maximum is seeded with negative infinity and each minimum with positive
            /// infinity, so the first value of a sign becomes both the maximum and the minimum of
            /// that sign. A sign that never receives a value keeps these infinities even after
            /// IsInitialized becomes true.
            /// </summary>
            public Extremes()
            {
                this.MaxPositive = new Extreme<double, T1, T2, T3> { Extr = double.NegativeInfinity };
                this.MinPositive = new Extreme<double, T1, T2, T3> { Extr = double.PositiveInfinity };
                this.MaxNegative = new Extreme<double, T1, T2, T3> { Extr = double.NegativeInfinity };
                this.MinNegative = new Extreme<double, T1, T2, T3> { Extr = double.PositiveInfinity };
            }

            /// <summary>
            /// Zero counts as positive. For example, Check(-3), Check(-7), Check(2) give
            /// MaxNegative -3, MinNegative -7, and MaxPositive = MinPositive = 2. The comparisons
            /// are strict, so on a tie the earlier accompanying values are kept. NaN fails both
            /// comparisons and so changes no extreme, yet it still marks the accumulator
            /// initialized.
            /// </summary>
            public override void Check(double extreme, T1 p1, T2 p2, T3 p3)
            {
                this.IsInitialized = true;
                if (extreme < 0)
                {
                    if (extreme > this.MaxNegative.Extr)
                        this.MaxNegative.Set(extreme, p1, p2, p3);

                    if (extreme < this.MinNegative.Extr)
                        this.MinNegative.Set(extreme, p1, p2, p3);
                }
                else
                {
                    if (extreme > this.MaxPositive.Extr)
                        this.MaxPositive.Set(extreme, p1, p2, p3);

                    if (extreme < this.MinPositive.Extr)
                        this.MinPositive.Set(extreme, p1, p2, p3);
                }
            }
        }
        /// <summary>
        /// A plain bag of drawing options for tendons. The constructor assigns nothing, so pens,
        /// brushes and patterns stay null, numbers stay zero and flags stay false until a caller
        /// fills them.
        /// </summary>
        private class TendonPresentationSettings
        {
            public TendonPresentationSettings()
            {
            }

            public CI.SceneDrw2D.Scene2D.Pen PenTendonActive
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Pen PenTendonNonActive
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Pen PenSelectedSpan
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.DimPattern PattDimension
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Pen PenTendonPoint
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Brush BrushTendonPoint
            {
                get;
                set;
            }

            public double DimensionHorizontalPosition
            {
                get;
                set;
            }

            public bool DrawDimensions
            {
                get;
                set;
            }

            public bool DrawTendonStationing
            {
                get;
                set;
            }

            public TendonPointsDimType TendonPointsDimType
            {
                get;
                set;
            }

            public double TendonDimGridDistX
            {
                get;
                set;
            }

            public PositionXFrom TendonDimPositionXFrom
            {
                get;
                set;
            }

            public TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo
            {
                get;
                set;
            }

            public double GridBarDiameter
            {
                get;
                set;
            }

            public TendonDimLineGridYZSetting TendonDimLineGridY
            {
                get;
                set;
            }

            public TendonDimLineGridYZSetting TendonDimLineGridZ
            {
                get;
                set;
            }

            public bool LabelSegmentCurvature
            {
                get;
                set;
            }

            public StructModel.Structure.VerticalDistanceFrom TendonDimGridXVertDist
            {
                get;
                set;
            }
        }
        /// <summary>
        /// A plain bag of options for drawing one load type. As with the tendon settings, nothing
        /// is assigned in the constructor, so the points stay at (0,0), the numbers stay zero and
        /// the pen and brush stay null until set.
        /// </summary>
        private class LoadPresentationSettings
        {
            public LoadPresentationSettings()
            {
            }

            public Point MinPtF
            {
                get;
                set;
            }

            public Point MaxPtF
            {
                get;
                set;
            }

            public Point MinPtM
            {
                get;
                set;
            }

            public Point MaxPtM
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Pen Pen
            {
                get;
                set;
            }

            public bool Fill
            {
                get;
                set;
            }

            public CI.SceneDrw2D.Scene2D.Brush Brush
            {
                get;
                set;
            }

            public double TextHeight
            {
                get;
                set;
            }

            public double ArrowSize
            {
                get;
                set;
            }

            public ForceType Type
            {
                get;
                set;
            }

            public TextDepiction TextDepict
            {
                get;
                set;
            }

            public double Scale
            {
                get;
                set;
            }

            public double LimitToNeglect
            {
                get;
                set;
            }

            public StructModel.Loading.LoadDirection CoordSystem { get; set;}
        }

        /// <summary>
        /// Wraps a Rect with a flag because a default Rect is a zero-size rectangle at the origin,
        /// and unioning with it would always stretch the bounds to include (0,0). The flag makes
        /// the first input define the bounds instead.
        /// </summary>
        private class BoundsRect
        {
            bool initialized = false;
            Rect rect;

            public BoundsRect()
            {
            }

            /// <summary>
            /// Reading through a null BoundsRect throws NullReferenceException. An uninitialized
            /// one converts to the default zero-size Rect at the origin.
            /// </summary>
            public static implicit operator Rect(BoundsRect rect)
            {
                return rect.Rect;
            }

            public Rect Rect
            {
                get
                {
                    return this.rect;
                }
                // Any assigned Rect, even Rect.Empty, marks the bounds as initialized.
                set
                {
                    this.rect = value;
                    this.initialized = true;
                }
            }

            public bool IsInitialized
            {
                get
                {
                    return this.initialized;
                }
            }

            /// <summary>
            /// On first use only the location is set, and the size is still zero from the default
            /// Rect, so the bounds become a single point. Union((1,2)) followed by Union((4,0))
            /// gives X from 1 to 4 and Y from 0 to 2, that is Rect(1,0,3,2).
            /// </summary>
            public void Union(Point point)
            {
                if (this.initialized)
                    this.rect.Union(point);
                else
                {
                    this.rect.Location = point;
                    this.initialized = true;
                }
            }

            /// <summary>
            /// The first rectangle is copied as-is. Later rectangles widen the bounds through
            /// Rect.Union.
            /// </summary>
            public void Union(Rect rect)
            {
                if (this.initialized)
                    this.rect.Union(rect);
                else
                {
                    this.rect = rect;
                    this.initialized = true;
                }
            }

            /// <summary>
            /// A null or uninitialized source is ignored, so merging an empty BoundsRect never
            /// pulls the origin into the result. Both branches take the source through the implicit
            /// conversion to Rect.
            /// </summary>
            public void Union(BoundsRect rect)
            {
                if ((rect != null) && rect.IsInitialized)
                    if (this.initialized)
                        this.rect.Union(rect);
                    else
                    {
                        // Rect is a struct, so this stores a copy, and later changes to the source
                        // do not affect these bounds.
                        this.rect = rect;
                        this.initialized = true;
                    }
            }
        }
    }
}
