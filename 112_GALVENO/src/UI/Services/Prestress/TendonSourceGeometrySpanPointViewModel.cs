/*
 * View models that show one tendon source-geometry span point for editing, reading and writing the
 * wrapped ITendonSourceGeometrySpanPointBase directly. The base class builds the vertical-distance
 * choices, the header and the tooltip text from the parent spans view model's Projection and from
 * whether that projection equals the PrimaryGeometry of the parent's own Parent. In the primary
 * geometry the edge choices are left out, and stored edge values are shown as Max or Min. The
 * static Create methods choose a derived view model by testing which interface the span point
 * implements. Setters raise change notifications for the properties that depend on them, so bound
 * views refresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonSourceGeometrySpanPointViewModelBase : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Owning spans view model; its Projection and its Parent's PrimaryGeometry decide which
        /// vertical-distance choices and labels appear.
        /// </summary>
        private TendonSourceGeometrySpansViewModel parent;
        private ITendonSourceGeometrySpanPointBase spanPoint;

        public TendonSourceGeometrySpanPointViewModelBase(ITendonSourceGeometrySpanPointBase spanPoint,
            TendonSourceGeometrySpansViewModel parent)
        {
            this.parent = parent;
            this.spanPoint = spanPoint;
        }

        /// <summary>
        /// Leaves parent null, so Parent must be assigned before reading VerticalDistanceType,
        /// VerticalDistance, VerticalDistanceHeader or the vertical tooltip, since they all read
        /// Parent.Projection.
        /// </summary>
        public TendonSourceGeometrySpanPointViewModelBase(ITendonSourceGeometrySpanPointBase spanPoint)
        {
            this.spanPoint = spanPoint;
        }
        
        public TendonSourceGeometrySpansViewModel Parent
        {
            get { return parent; }
            set
            {
                if (parent != value)
                {
                    parent = value;

                    OnPropertyChanged(nameof(Parent));
                    // The choice list depends on the parent's projection, so it is re-announced
                    // whenever the parent changes.
                    OnPropertyChanged(nameof(VerticalDistanceType));
                }
            }
        }

        /// <summary>
        /// Builds a new list on every read: four entries in the primary geometry and six otherwise;
        /// the capacity of 3 is only an initial size. For example, an XZ projection that is not
        /// primary gives Max Z+, Edge Ze+, Reference axis v, CG Zcg, Edge Ze-, Min Z-.
        /// </summary>
        public IList VerticalDistanceType
        {
            get
            {
                IList<ValueDescriptionPair> distanceTypes = new List<ValueDescriptionPair>(3);

                var max = Resources.Maximum;
                var edgePlus = Resources.EdgeIntersection;
                var refAx = Resources.ReferenceAxis + " v";
                var centre = Resources.CentreOfGravity;
                var edgeMinus = Resources.EdgeIntersection;
                var min = Resources.Minimum;

                // Any projection other than XZ gets the Y suffixes.
                if (parent.Projection == Projection2D.XZ)
                {
                    max += " Z+";
                    edgePlus += " Ze+";
                    centre += " Zcg";
                    edgeMinus += " Ze-";
                    min += " Z-";
                }
                else
                {
                    max += " Y+";
                    edgePlus += " Ye+";
                    centre += " Ycg";
                    edgeMinus += " Ye-";
                    min += " Y-";
                }

                // True when this projection is not the primary geometry; only then are the two
                // edge entries offered.
                bool is2DGeom = !(Parent.Projection == Parent.Parent.PrimaryGeometry);

                distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.Max, max));
                if (is2DGeom)
                    distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.EdgePlus, edgePlus));
                distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.RefAxis, refAx));
                distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.CG, centre));
                if (is2DGeom)
                    distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.EdgeMinus, edgeMinus));
                distanceTypes.Add(new ValueDescriptionPair(VerticalDistanceFrom.Min, min));

                return distanceTypes as IList;
            }
        }

        /// <summary>
        /// In the primary geometry a stored EdgePlus reads as Max and a stored EdgeMinus reads as
        /// Min, matching the list there, which has no edge entries. Reading never changes the
        /// stored value.
        /// </summary>
        public VerticalDistanceFrom VerticalDistance
        {
            get
            {
                if (Parent.Projection == Parent.Parent.PrimaryGeometry)
                {
                    if (spanPoint.VerticalDistance == VerticalDistanceFrom.EdgePlus)
                        return VerticalDistanceFrom.Max;
                    if (spanPoint.VerticalDistance == VerticalDistanceFrom.EdgeMinus)
                        return VerticalDistanceFrom.Min;
                }

                return spanPoint.VerticalDistance;
            }
            set
            {
                if (value == spanPoint.VerticalDistance)
                    return;

                // Picking Max or Min while the stored value is the edge value already shown as
                // that choice keeps the stored edge value, so it still appears as an edge choice
                // under a projection that is not primary.
                if (Parent.Projection == Parent.Parent.PrimaryGeometry)
                {
                    // in primary geometry do nothing
                    if (value == VerticalDistanceFrom.Max && spanPoint.VerticalDistance == VerticalDistanceFrom.EdgePlus)
                        return;
                    if (value == VerticalDistanceFrom.Min &&
                        spanPoint.VerticalDistance == VerticalDistanceFrom.EdgeMinus) return;
                }

                spanPoint.VerticalDistance = value;

                OnPropertyChanged(nameof(VerticalDistance));
                // The header text is derived from VerticalDistance, so it is refreshed too.
                OnPropertyChanged(nameof(VerticalDistanceHeader));
            }
        }

        public double VerticalDistanceValue
        {
            get { return spanPoint.VerticalDistanceValue; }
            set
            {
                // No equality check, so a notification is raised on every assignment, even when
                // the value is the same.
                spanPoint.VerticalDistanceValue = value;

                OnPropertyChanged(nameof(VerticalDistanceValue));
            }
        }

        public ITendonSourceGeometrySpanPointBase SpanPoint
        {
            get { return spanPoint; }
            // Replacing the span point notifies only SpanPoint itself; dependent properties such
            // as VerticalDistance are not re-announced here.
            internal set
            {
                if (value != spanPoint)
                {
                    spanPoint = value;

                    OnPropertyChanged(nameof(SpanPoint));
                }
            }
        }

        /// <summary>
        /// Uses the displayed VerticalDistance, so in the primary geometry stored edge values
        /// produce the "+" or "-" header. XY gives " Y" and any other projection gives " Z"; for
        /// example, XZ with CG yields Distance + " Zcg". RefAxis and any unlisted value fall back
        /// to Distance + " v".
        /// </summary>
        public string VerticalDistanceHeader
        {
            get
            {
                var distance = Resources.Distance;
                var pozPrefix = parent.Projection == Projection2D.XY ? " Y" : " Z";

                if (VerticalDistance == VerticalDistanceFrom.Max)
                    return distance + pozPrefix + "+";
                if (VerticalDistance == VerticalDistanceFrom.EdgePlus)
                    return distance + pozPrefix + "e+";
                if (VerticalDistance == VerticalDistanceFrom.CG)
                    return distance + pozPrefix + "cg";
                if (VerticalDistance == VerticalDistanceFrom.EdgeMinus)
                    return distance + pozPrefix + "e-";
                if (VerticalDistance == VerticalDistanceFrom.Min)
                    return distance + pozPrefix + "-";

                return distance + " v";
            }
        }

        /// <summary>
        /// Interfaces are tested in this order, so a point that implements more than one of them
        /// gets the first matching view model; a point that matches none throws
        /// NotImplementedException.
        /// </summary>
        public static object Create(ITendonSourceGeometrySpanPointBase spanPoint,
            TendonSourceGeometrySpansViewModel parent)
        {
            if (spanPoint is ITendonSourceGeometrySpanPointHorizontalLength)
                return new TendonSourceGeometrySpanPointHorizontalLengthViewModel(spanPoint, parent);
            if (spanPoint is ITendonSourceGeometrySpanPointRadius)
                return new TendonSourceGeometrySpanPointRadiusViewModel(spanPoint, parent);
            if (spanPoint is ITendonSourceGeometrySpanPoint)
                return new TendonSourceGeometrySpanPointViewModel(spanPoint, parent);

            throw new System.NotImplementedException("No presenter for the type");
        }

        /// <summary>
        /// Same dispatch as the overload above, but the view model is created without a parent,
        /// which must be set later through Parent.
        /// </summary>
        public static object Create(ITendonSourceGeometrySpanPointBase spanPoint)
        {
            if (spanPoint is ITendonSourceGeometrySpanPointHorizontalLength)
                return new TendonSourceGeometrySpanPointHorizontalLengthViewModel(spanPoint);
            if (spanPoint is ITendonSourceGeometrySpanPointRadius)
                return new TendonSourceGeometrySpanPointRadiusViewModel(spanPoint);
            if (spanPoint is ITendonSourceGeometrySpanPoint)
                return new TendonSourceGeometrySpanPointViewModel(spanPoint);

            throw new System.NotImplementedException("No presenter for the type");
        }

        /// <summary>
        /// Builds one line per choice, in the same order as VerticalDistanceType, with the edge
        /// lines only when the projection is not primary. Here XY selects the Y labels and anything
        /// else selects Z, while the choice list tests for XZ instead.
        /// </summary>
        public string VerticalDistanceRadioToolTip()
        {
            bool is2DGeom = !(Parent.Projection == Parent.Parent.PrimaryGeometry);

            var tip = Resources.Maximum;

            tip += (Parent.Projection == Projection2D.XY ? " Y+" : " Z+");

            var prefixPoz = (Parent.Projection == Projection2D.XY ? "Y+" : "Z+");

            tip += " - " + string.Format(Resources.MaxPozToolTip, prefixPoz) + "\n";

            if (is2DGeom)
            {
                tip += Resources.EdgeIntersection;

                tip += (Parent.Projection == Projection2D.XY ? " Ye+" : " Ze+");

                tip += " - " + string.Format((Parent.Projection == Projection2D.XY
                                  ? Resources.EdgePozToolTipXY
                                  : Resources.EdgePozToolTipXZ),
                              prefixPoz) + "\n";
            }

            tip += Resources.ReferenceAxis + " v - " + Resources.CentreToolTip + "\n";

            tip += Resources.CentreOfGravity;

            tip += (Parent.Projection == Projection2D.XY ? " Ycg" : " Zcg");

            tip += " - " + Resources.CentreOfGravityToolTip + "\n";

            // Switches the prefix to the minus form for the edge-minus and minimum lines that
            // follow.
            prefixPoz = (Parent.Projection == Projection2D.XY ? "Y-" : "Z-");

            if (is2DGeom)
            {
                tip += Resources.EdgeIntersection;

                tip += (Parent.Projection == Projection2D.XY ? " Ye-" : " Ze-");

                tip += " - " + string.Format((Parent.Projection == Projection2D.XY
                                  ? Resources.EdgePozToolTipXY
                                  : Resources.EdgePozToolTipXZ),
                              prefixPoz) + "\n";
            }

            tip += Resources.Minimum;

            tip += (Parent.Projection == Projection2D.XY ? " Y-" : " Z-");

            tip += " - " + string.Format(Resources.MaxPozToolTip, prefixPoz);

            return tip;
        }

        /// <summary>
        /// Fixed three-line text for left, centre and right; it does not depend on the projection.
        /// </summary>
        public string HorizontalDistanceRadioToolTip()
        {
            var tip = Resources.Left + " - " + Resources.LeftToolTip + "\n";
            tip += Resources.Centre + " - " + Resources.CentreHorToolTip + "\n";
            tip += Resources.Right + " - " + Resources.RightToolTip;

            return tip;
        }

        /// <summary>
        /// Re-raises notifications so bindings re-read both the choice list and the mapped
        /// selection, which depend on projection state held outside this object.
        /// </summary>
        public void RefreshVerticalDistanceValue()
        {
            OnPropertyChanged(nameof(VerticalDistanceType));
            OnPropertyChanged(nameof(VerticalDistance));
        }
    }

    /// <summary>
    /// View model for plain span points; it adds the straight-length value and decides when that
    /// value is visible.
    /// </summary>
    public class TendonSourceGeometrySpanPointViewModel : TendonSourceGeometrySpanPointViewModelBase
    {
        public TendonSourceGeometrySpanPointViewModel(ITendonSourceGeometrySpanPointBase spanPoint,
            TendonSourceGeometrySpansViewModel parent) : base(spanPoint, parent)
        {
        }

        public TendonSourceGeometrySpanPointViewModel(ITendonSourceGeometrySpanPointBase spanPoint)
            : base(spanPoint)
        {
        }

        /// <summary>
        /// Declared allowed range for the straight length is 0 to 1,000,000.
        /// </summary>
        [LimitingValues(0.0, 1000000.0)]
        public double StraightLength
        {
            // Relies on SpanPoint implementing ITendonSourceGeometrySpanPoint, which Create
            // ensures when it picks this class.
            get { return (SpanPoint as ITendonSourceGeometrySpanPoint).StraightLength; }
            set
            {
                (SpanPoint as ITendonSourceGeometrySpanPoint).StraightLength = System.Math.Abs(value);
                OnPropertyChanged(nameof(StraightLength));
            }
        }

        /// <summary>
        /// Visible when any span containing the point is a parabola, arc or Clough span, and also
        /// when the lookup returns null. Collapsed otherwise, including when the lookup returns an
        /// empty collection.
        /// </summary>
        public Visibility VisibilityStraightLength
        {
            get
            {
                // Needs Parent to be set, because the spans are looked up through it.
                var spans = Parent.GetSpanByPoint(SpanPoint);

                if (spans == null)
                    return Visibility.Visible;

                foreach (var span in spans)
                {
                    if (span.SpanType == SourceGeometrySpanType.Parabola
                        || span.SpanType == SourceGeometrySpanType.Arc
                        || span.SpanType == SourceGeometrySpanType.Clough)
                        return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
    }
}
