/*
 * Wraps one tendon source-geometry span, drawn in the XY or XZ projection, for editing in a WPF
 * view, and keeps it joined to its neighbours in a parent list of spans. Editing BeginDx or EndDx
 * moves the shared boundary: one span is trimmed and the adjacent span is extended with the curves
 * cut off. When there is no neighbour in the list, the first or last span held in the 2D spans
 * container is adjusted instead. SpanType, Merge and Split hand the geometric work to that
 * container and then swap view models in the parent list. Most members read the parent and its
 * Parent, so SetParent must run before they are used. Property-change notifications carry every
 * edit to bindings, and a null property name also commits the structural model.
 */
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using System.Windows;

using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress
{
    // ***********************************************************************
    /// <summary>
    /// Source view model for concrete beam span
    /// </summary>
    public class TendonSourceGeometrySpanViewModel : CI.Common.NotifyPropertyChangedImpl, IPropertyDataChanged, System.ICloneable
    {
        #region Private members ***************************************************


        /// <summary>
        /// The wrapped span. Assign it through the Span property so the CurveChanged handler is
        /// attached and detached.
        /// </summary>
        private ITendonSourceGeometrySpan span;


        /// <summary>
        /// Committed by NotifyPropertyChanged when it receives a null name, and handed to the view
        /// models created by Merge and Split.
        /// </summary>
        private IStructuralModel structuralModel;
        /// <summary>
        /// Container of both projections' span lists. It performs span type changes, merges and
        /// splits, and it supplies the first and last spans used when this span has no neighbour in
        /// the parent list.
        /// </summary>
        private ITendonSourceGeometry2DSpans spans2D;

        /// <summary>
        /// Null until SetParent runs. IsEditable, IsEditableMerge, SpanPoints, ActualPoint,
        /// SpanType and the boundary setters read it without a null check, so it must be set before
        /// they are used.
        /// </summary>
        private TendonSourceGeometrySpansViewModel parent;

        #endregion  Private members ***********************************************

        #region Constructors and destructors **************************************

        public TendonSourceGeometrySpanViewModel(IStructuralModel structuralModel, ITendonSourceGeometry2DSpans spans2D, ITendonSourceGeometrySpan span)
        {
            // The parent starts unset, so Index is -1 and IsNotFirst and IsNotLast both report
            // true until SetParent is called.
            parent = null;
            this.structuralModel = structuralModel;
            // Assigned through the property rather than the field so that the CurveChanged handler
            // is subscribed.
            this.Span = span;
            this.spans2D = spans2D;

            // One command handles both Merge and Split, and its parameter selects the action.
            SpanCommands = new DelegateCommand<SpanCommand?>(ExecuteSpanCommand, CanExecuteSpanCommand);
        }

        /// <summary>
        /// Call before deconstruction
        /// </summary>
        public void Release()
        {
            // Going through the setter detaches OnCurveChanged, so the span's event no longer
            // holds a reference to this view model.
            this.Span = null;
        }

        #endregion Constructors and destructors ***********************************

        #region Public properties **************************************************

        /// <summary>
        /// Span commands
        /// </summary>
        public DelegateCommand<SpanCommand?> SpanCommands { get; set; }

        /// <summary>
        /// Span
        /// </summary>
        public ITendonSourceGeometrySpan Span
        {
            get { return this.span; }
            internal set
            {
                // Reassigning the same span returns early, which prevents the handler from being
                // subscribed a second time.
                if (this.span == value)
                {
                    return;
                }

                if (this.span != null)
                {
                    // Unsubscribe from the old span before replacing it, so the old span stops
                    // raising IsValid on this view model.
                    this.span.CurveChanged -= OnCurveChanged;
                }

                this.span = value;

                if (this.span != null)
                {
                    this.span.CurveChanged += OnCurveChanged;
                }
            }

        }

        /// <summary>
        /// Gets the index of the span
        /// </summary>
        public int Index
        {
            get
            {
                // Without a parent there is no position, and this is reported as -1.
                if (parent == null)
                {
                    return -1;
                }

                // Index is one-based, so the first span in the parent list reports 1.
                return (parent.IndexOf(this) + 1);
            }
        }

        /// <summary>
        /// Begin distance (x-direction)
        /// </summary>
        public double BeginDx
        {
            // The span's start is the X of the first point of its bottom line.
            get { return span.BottomLine.StartPoint.X; }
            set
            {
                // A value that Extension.IsLesser reports as below zero, within epsilon, leaves
                // the geometry unchanged.
                if (Extension.IsLesser(value, 0, epsilon))
                {
                    return;
                }

                // The sign of the change picks the direction, and its absolute value is the length
                // to trim or extend. For example, a start at X 2.0 set to 3.0 gives diff 1.0 with
                // sign +1, and set to 1.5 gives diff 0.5 with sign -1.
                double diff = value - span.BottomLine.StartPoint.X;
                int intSignDiff = Math.Sign(diff);
                diff = Math.Abs(diff);

                // previous span
                TendonSourceGeometrySpanViewModel prev = this.PreviousSpan();
                // With a previous span, the shared boundary moves: whatever is cut from one side
                // is appended to the other, so the two spans stay joined.
                if (prev != null)
                {
                    // change the end of previous span
                    ITendonSourceGeometrySpan prevSpan = null;

                    prevSpan = prev.Span;
                    if (prevSpan == null)
                    {
                        return;
                    }

                    if (intSignDiff > 0)
                    {
                        // trim span
                        IPolyLine2D trimCurve, extendCurve;
                        // Moving the start right trims diff from this span's start. The
                        // extendCurve and trimCurve it produces are appended to the end of the
                        // previous span, where false selects the end.
                        if (span.Trim(diff, true, out extendCurve, out trimCurve) == false)
                        {
                            return;
                        }

                        prevSpan.Extend(extendCurve, trimCurve, false);

                    }
                    else if (intSignDiff < 0)
                    {
                        // trim prevSpan
                        IPolyLine2D trimCurve, extendCurve;
                        // Moving the start left trims diff from the previous span's end and
                        // prepends the cut-off curves to this span's start.
                        if (prevSpan.Trim(diff, false, out extendCurve, out trimCurve) == false)
                        {
                            return;
                        }

                        span.Extend(extendCurve, trimCurve, true);
                    }

                    else
                    {
                        // A zero difference changes nothing and raises no notifications.
                        return;
                    }

                    // The previous span's end moved too, so its EndDx and its validity icon must
                    // refresh.
                    prev.NotifyPropertyChanged("EndDx");
                    prev.NotifyPropertyChanged("IsValid");
                }
                else
                {
                    // change the end of first span in 2DSpans
                    ITendonSourceGeometrySpan first = null;
                    TendonSourceGeometrySpanViewModel firstVM = null;

                    // With no previous span, the first span of the same projection in the 2D
                    // container is adjusted along with this one. Its view model is taken from the
                    // parent's Parent at the same position.
                    if (span.Projection == Projection2D.XZ)
                    {
                        first = this.spans2D.SpansXZ.ElementAt(0);
                        firstVM = this.parent.Parent.SpansXZ.ElementAt(0);
                    }
                    else if (span.Projection == Projection2D.XY)
                    {
                        first = this.spans2D.SpansXY.ElementAt(0);
                        firstVM = this.parent.Parent.SpansXY.ElementAt(0);
                    }
                    else
                    {
                        return;
                    }

                    double lengthFirst = first.BottomLine.Length;
                    // beginDiff is how far the first span starts to the right of this span. When
                    // both start at the same X it is 0, and the first span moves by exactly diff.
                    double beginDiff = first.BottomLine.StartPoint.X - span.BottomLine.StartPoint.X;

                    if (intSignDiff > 0)
                    {
                        // Trimming the first span by more than its length is refused. For example,
                        // with a first-span length of 10 and beginDiff 0, a diff of 12 returns
                        // without any change.
                        if (Extension.IsGreater(diff + beginDiff, lengthFirst, epsilon))
                        {
                            return;
                        }

                        // trim span
                        IPolyLine2D trimCurve, extendCurve;
                        if (span.Trim(diff, true, out extendCurve, out trimCurve) == false)
                        {
                            return;
                        }

                        // trim first
                        IPolyLine2D trimCurveFirst, extendCurveFirst;
                        // If the first span cannot be trimmed, this span's own trim is undone by
                        // extending its start with the curves just cut from it, so the two spans
                        // stay aligned.
                        if (first.Trim(diff + beginDiff, true, out extendCurveFirst, out trimCurveFirst) == false)
                        {
                            span.Extend(extendCurve, trimCurve, true);
                            return;
                        }
                    }
                    else if (intSignDiff < 0)
                    {
                        // extend first
                        first.Extend(diff + beginDiff, true);

                        // extend span
                        span.Extend(diff, true);
                    }
                    else
                    {
                        return;
                    }

                    // The first span's view model refreshes its start, its icon, its span-changed
                    // listeners and its point list.
                    firstVM.NotifyPropertyChanged("BeginDx");
                    firstVM.NotifyPropertyChanged("IsValid");
                    firstVM.OnPropertyChanged("SpanChanged");
                    firstVM.NotifyPropertyChanged("SpanPoints");
                }


                // These notifications run last, after every geometry edit has succeeded. Any early
                // return above skips them.
                NotifyPropertyChanged("BeginDx");
                NotifyPropertyChanged("IsValid");

                // Geometry is raised on the model span so that its listeners see the new curve.
                Span.NotifyPropertyChanged("Geometry");
                OnPropertyChanged("SpanChanged");
                NotifyPropertyChanged("SpanPoints");
            }
        }

        /// <summary>
        /// End distance (x-direction)
        /// </summary>
        public double EndDx
        {
            get
            {
                // The end is the X of the end point of the bottom line's last segment.
                return span.BottomLine.Segments[span.BottomLine.Segments.Count - 1].EndPoint.X;
            }
            set
            {
                // Values beyond the reference curve length, within epsilon tolerance, are refused,
                // which keeps the end on the reference geometry.
                double lengthRef = GeomOperation.GetLength(span.ReferenceGeometry.ReferenceCurve);
                if (Extension.IsGreater(value, lengthRef, epsilon))
                {
                    return;
                }

                // The value is split into sign and magnitude as in BeginDx, measured from the
                // current end X.
                double diff = value - span.BottomLine.Segments[span.BottomLine.Segments.Count - 1].EndPoint.X;
                int intSignDiff = Math.Sign(diff);
                diff = Math.Abs(diff);

                // next span
                TendonSourceGeometrySpanViewModel next = this.NextSpan();
                if (next != null)
                {
                    // change the begin of next span
                    ITendonSourceGeometrySpan nextSpan = null;

                    nextSpan = next.Span;
                    if (nextSpan == null)
                    {
                        return;
                    }

                    if (intSignDiff > 0)
                    {
                        // trim nextSpan
                        IPolyLine2D trimCurve, extendCurve;
                        // Moving the end right trims diff from the next span's start. The two
                        // curves it returns are appended, in the same order, to this span's end.
                        if (nextSpan.Trim(diff, true, out trimCurve, out extendCurve) == false)
                        {
                            return;
                        }

                        span.Extend(trimCurve, extendCurve, false);

                    }
                    else if (intSignDiff < 0)
                    {
                        // trim span
                        IPolyLine2D trimCurve, extendCurve;
                        // Moving the end left trims diff from this span's end and prepends the
                        // cut-off curves to the next span's start.
                        if (span.Trim(diff, false, out extendCurve, out trimCurve) == false)
                        {
                            return;
                        }

                        nextSpan.Extend(extendCurve, trimCurve, true);
                    }

                    else
                    {
                        return;
                    }

                    // The next span's start has moved, so its BeginDx and its icon refresh.
                    next.NotifyPropertyChanged("BeginDx");
                    next.NotifyPropertyChanged("IsValid");
                }
                else
                {
                    // change the end of last span in 2DSpans
                    ITendonSourceGeometrySpan last = null;
                    TendonSourceGeometrySpanViewModel lastVM = null;

                    // With no next span, the last span of the same projection in the 2D container
                    // is adjusted. lastVM is looked up in the parent's Parent using the
                    // container's count, so both lists are expected to have the same length.
                    if (span.Projection == Projection2D.XZ)
                    {
                        last = this.spans2D.SpansXZ.ElementAt(spans2D.SpansXZ.Count - 1);
                        lastVM = this.parent.Parent.SpansXZ.ElementAt(spans2D.SpansXZ.Count - 1);
                    }
                    else if (span.Projection == Projection2D.XY)
                    {
                        last = this.spans2D.SpansXY.ElementAt(spans2D.SpansXY.Count - 1);
                        lastVM = this.parent.Parent.SpansXY.ElementAt(spans2D.SpansXY.Count - 1);
                    }
                    else
                    {
                        return;
                    }

                    double lengthLast = last.BottomLine.Length;
                    double endLast = last.BottomLine.Segments[last.BottomLine.Segments.Count - 1].EndPoint.X;
                    // endDiff is how far the last span ends beyond this span. diffLast is the
                    // signed move the last span needs in order to end at the new value.
                    double endDiff = endLast - span.BottomLine.Segments[span.BottomLine.Segments.Count - 1].EndPoint.X;




                    double diffLast = value - endLast;
                    int intSignDiffLast = Math.Sign(diffLast);

                    // When this span and the last span must move the same way, one length drives
                    // both. Otherwise each span is extended or trimmed on its own.
                    if (intSignDiff == intSignDiffLast) // both extended or both trimmed
                    {
                        if (intSignDiff > 0)
                        {
                            // Example: this span ends at 8 and the last at 10. A value of 12 gives
                            // diff 4, endDiff 2 and diffLast +2. This span grows by 4 and the last
                            // by 4 - 2 = 2, so both end at 12.
                            span.Extend(diff, false);
                            last.Extend(diff - endDiff, false);

                        }
                        else if (intSignDiff < 0)
                        {
                            // A trim longer than the last span's length is refused before anything
                            // is changed.
                            if (Extension.IsGreater(diff - endDiff, lengthLast, epsilon))
                            {
                                return;
                            }

                            // trim span
                            IPolyLine2D trimCurve, extendCurve;
                            if (span.Trim(diff, false, out extendCurve, out trimCurve) == false)
                            {
                                return;
                            }

                            // trim last
                            IPolyLine2D trimCurveLast, extendCurveLast;
                            // If the last span cannot be trimmed, this span's trim is reversed by
                            // re-appending its cut-off curves at its end.
                            if (last.Trim(diff - endDiff, false, out extendCurveLast, out trimCurveLast) == false)
                            {
                                span.Extend(extendCurve, trimCurve, false);
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }



                    }
                    else
                    {
                        // Opposite directions: if this span ends at 8 and the last at 10, a value
                        // of 9 gives diff +1 and diffLast -1. This span is extended by 1 and the
                        // last span trimmed by 1, so both end at 9.
                        if (intSignDiff > 0)
                        {
                            span.Extend(diff, false);
                        }
                        else if (intSignDiff < 0)
                        {
                            // trim span
                            IPolyLine2D trimCurve, extendCurve;
                            if (span.Trim(diff, false, out extendCurve, out trimCurve) == false)
                            {
                                return;
                            }
                        }

                        if (intSignDiffLast > 0)
                        {
                            // diffLast is positive here, so it serves directly as the extension
                            // length.
                            last.Extend(diffLast, false);
                        }
                        else if (intSignDiffLast < 0)
                        {
                            // trim last
                            IPolyLine2D trimCurve, extendCurve;
                            // diffLast is signed, so its absolute value is used as the trim
                            // length.
                            if (last.Trim(Math.Abs(diffLast), false, out extendCurve, out trimCurve) == false)
                            {
                                return;
                            }
                        }



                    }







                    // The last span's view model refreshes its end, its icon, its listeners and
                    // its points.
                    lastVM.NotifyPropertyChanged("EndDx");
                    lastVM.NotifyPropertyChanged("IsValid");
                    lastVM.OnPropertyChanged("SpanChanged");
                    lastVM.NotifyPropertyChanged("SpanPoints");
                }


                // These notifications run only after the geometry edits above have completed.
                NotifyPropertyChanged("EndDx");
                NotifyPropertyChanged("IsValid");

                Span.NotifyPropertyChanged("Geometry");
                OnPropertyChanged("SpanChanged");
                NotifyPropertyChanged("SpanPoints");
            }
        }

        /// <summary>
        /// True if not first
        /// </summary>
        public bool IsNotFirst
        {
            get
            {
                if (parent == null)
                {
                    return true;
                }

                return parent.IndexOf(this) != 0;
            }
        }

        /// <summary>
        /// True if not last
        /// </summary>
        public bool IsNotLast
        {
            get
            {
                if (parent == null)
                {
                    return true;
                }

                // Compares against the last position in the parent list, so a single span is both
                // first and last.
                return parent.IndexOf(this) != parent.Count - 1;
            }
        }


        /// <summary>
        /// Span types
        /// </summary>
        public System.Collections.IEnumerable AvailableTypes
        {
            get
            {
                // The offered types are the current type plus at most one alternative, each paired
                // with its display name.
                IList<SourceGeometrySpanType> availableTypes = GetAvailableTypes();
                IList<ValueDescriptionPair> res = new List<ValueDescriptionPair>();

                foreach (SourceGeometrySpanType type in availableTypes)
                {
                    res.Add(new ValueDescriptionPair(type, GetSpanTypeName(type)));
                }

                return res;
            }
            // Assignments are ignored, because the list is recomputed from the span's type on
            // every read.
            set
            {
            }
        }

        /// <summary>
        /// Span type
        /// </summary>
        public SourceGeometrySpanType SpanType
        {
            get { return span.SpanType; }
            set
            {
                // Selecting the current type does nothing.
                if (span.SpanType == value)
                {
                    return;
                }

                ITendonSourceGeometrySpan spanChanged;
                // The container builds a replacement span of the new type. Only when that succeeds
                // does the parent swap it in for this view model's span.
                if (this.spans2D.ChangeSpanType(this.Span, value, out spanChanged))
                {
                    int index = parent.IndexOf(this);
                    parent.ChangeSpan(this, spanChanged);

                    // Span is read after ChangeSpan, so the notification goes to whatever span the
                    // parent installed.
                    Span.NotifyPropertyChanged("Geometry");

                    // The picture and the point list depend on the type, so both refresh.
                    NotifyPropertyChanged("PictureName");
                    NotifyPropertyChanged("SpanPoints");
                }
            }
        }

        /// <summary>
        /// Span IsValid
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage IsValid
        {
            get
            {
                // The status icons come from the presentation assembly's Images folder through a
                // WPF pack URI.
                string resourcesPath = "pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";
                System.Windows.Media.Imaging.BitmapImage img = null;

                // A new BitmapImage is created on every read. OnCurveChanged raises IsValid, so
                // bindings re-read it after the curve changes.
                if(Span.IsValid)
                {
                    img = new System.Windows.Media.Imaging.BitmapImage(new Uri(resourcesPath + "onebit_34.png"));
                }
                else
                {
                    img = new System.Windows.Media.Imaging.BitmapImage(new Uri(resourcesPath + "onebit_35.png"));
                }

                return img;
            }
        }

        /// <summary>
        /// Is span editable
        /// </summary>
        public bool IsEditable
        {
            get
            {
                // Editability is inherited from the parent list.
                return this.parent.IsEditable;
            }
            // Assignments are ignored.
            set { }
        }

        /// <summary>
        /// Is editable merge. Last span implies not editable.
        /// </summary>
        public bool IsEditableMerge
        {
            get
            {
                // Merge joins this span with the next one. It is therefore offered only when the
                // parent is editable and a next span exists, so the last span never qualifies.
                return (this.parent.IsEditable && NextSpan() != null);
            }
            set { }
        }

        /// <summary>
        /// Gets the span picture name
        /// </summary>
        public string PictureName
        {
            get
            {
                return GetPictureName();
            }
        }

        /// <summary>
        /// Gets the span picture name as header
        /// </summary>
        public string PictureNameHeader
        {
            get
            {
                return GetPictureNameHeader();
            }
        }

        /// <summary>
        /// SpanPoints
        /// </summary>
        public IEnumerable<TendonSourceGeometryPointDataViewModel> SpanPoints
        {
            get
            {
                // Filters the parent's Parent point list for this projection down to the points
                // this span contains. Where is deferred, so membership is checked each time the
                // result is enumerated.
                if(this.parent.Projection == Projection2D.XY)
                {
                    return this.parent.Parent.PointsSpanXY.Where(p => this.span.Points.Contains(p.PointData));
                }
                else
                {
                    return this.parent.Parent.PointsSpanXZ.Where(p => this.span.Points.Contains(p.PointData));
                }
            }
        }

        /// <summary>
        /// ActualPoint
        /// </summary>
        public TendonSourceGeometryPointDataViewModel ActualPoint
        {
            get
            {
                IEnumerable<TendonSourceGeometryPointDataViewModel> pointsOfSpan = this.SpanPoints;

                TendonSourceGeometryPointDataViewModel actpoint = null;
                // The actual point is read from the point list of the other projection: XY when
                // the parent is XZ, and XZ otherwise.
                if (this.parent.Projection == Projection2D.XZ)
                {
                 actpoint = this.parent.Parent.PointsSpanXY.ActualPoint;
                }
                else
                {
                 actpoint = this.parent.Parent.PointsSpanXZ.ActualPoint;

                }

                // Uses reference equality, so the result is the actual point only if that point
                // belongs to this span.
                TendonSourceGeometryPointDataViewModel res = pointsOfSpan.FirstOrDefault(p => p == actpoint);

                // When the actual point is not one of this span's points, the setter is called
                // with null. This clears the shared actual point unless it is already null.
                if (res == null)
                {
                    this.ActualPoint = res;
                }

                return res;
            }
            set
            {
                // Writes go to the same other-projection list that the getter reads, and a
                // notification is raised only on a real change.
                if (this.parent.Projection == Projection2D.XZ)
                {
                    if (this.parent.Parent.PointsSpanXY.ActualPoint != value)
                    {
                        this.parent.Parent.PointsSpanXY.ActualPoint = value;
                        NotifyPropertyChanged("ActualPoint");
                    }
                }
                else
                {
                    if (this.parent.Parent.PointsSpanXZ.ActualPoint != value)
                    {
                        this.parent.Parent.PointsSpanXZ.ActualPoint = value;
                        NotifyPropertyChanged("ActualPoint");
                    }
                }
            }
        }

        
        #endregion Public properties ***********************************************

        #region Public methods *****************************************************

        #region ICloneable methods

        /// <summary>
        /// Returns a copy of the view model
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, so the clone shares the parent, the structural
            // model, the spans container and the command object with this instance.
            TendonSourceGeometrySpanViewModel clone = this.MemberwiseClone() as TendonSourceGeometrySpanViewModel;
            if (clone.span != null)
            {
                // The span is replaced by a shallow copy assigned directly to the field, so no
                // CurveChanged handler is attached to the copy.
                clone.span = (this.span as ICopyable).GetShallowCopy() as ITendonSourceGeometrySpan;
            }

            return clone;
        }

        #endregion

        /// <summary>
        /// Set parent
        /// </summary>
        /// <param name="parent">Parent</param>
        public void SetParent(TendonSourceGeometrySpansViewModel parent)
        {
            // Must run before any member that reads the parent.
            this.parent = parent;
        }

        /// <summary>
        /// Returns the next span
        /// </summary>
        /// <returns></returns>
        public TendonSourceGeometrySpanViewModel NextSpan()
        {
            if (parent == null)
            {
                return null;
            }

            // Neighbours are found by position in the parent list, and a position past the end
            // returns null.
            int index = parent.IndexOf(this) + 1;

            if (index >= parent.Count)
            {
                return null;
            }

            return parent.ElementAt(index);
        }

        /// <summary>
        /// Returns the previous span
        /// </summary>
        /// <returns></returns>
        public TendonSourceGeometrySpanViewModel PreviousSpan()
        {
            if (parent == null)
            {
                return null;
            }

            // Position zero has no predecessor, so null is returned for the first span.
            int index = parent.IndexOf(this) - 1;

            if (index < 0)
            {
                return null;
            }

            return parent.ElementAt(index);
        }

        public void NotifyPropertyChanged(string property)
        {
            // A null property name commits the structural model before the change notification is
            // raised. Named properties only notify.
            if (property == null)
            {
                this.structuralModel.Commit();
            }

            base.OnPropertyChanged(property);
        }

        #endregion Public methods **********************************************

        #region Private methods ***********************************************

        /// <summary>
        /// Called when the spans curve has changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="newCurve">New curve</param>
        private void OnCurveChanged(object sender, IPolyLine2D newCurve)
        {
            // Events with no sender are ignored.
            if (sender == null)
            {
                return;
            }

            // A curve change can change the span's validity, so only the IsValid icon is
            // refreshed.
            NotifyPropertyChanged("IsValid");
        }

        /// <summary>
        /// Execute span command
        /// </summary>
        /// <param name="cmd"></param>
        internal void ExecuteSpanCommand(SpanCommand? cmd)
        {
            // A null parameter does nothing.
            if (cmd.HasValue == false)
            {
                return;
            }

            switch (cmd.Value)
            {
                case SpanCommand.Merge:
                    // CanExecute always allows Merge, so editability and the presence of a next
                    // span are checked here. A failure is reported with a warning box.
                    if (this.IsEditableMerge == false)
                    {
                        System.Windows.MessageBoxResult result2 = System.Windows.MessageBoxResult.No;
                        result2 = MessageBox.Show(Resources.MergeSpanError, Resources.MergeSpanErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning, result2);
                        return;
                    }

                    TendonSourceGeometrySpanViewModel next = NextSpan();
                    if (next == null)
                    {
                        return;
                    }

                    ITendonSourceGeometrySpan nextSpan = next.Span;
                    if (nextSpan == null)
                    {
                        return;
                    }

                    ITendonSourceGeometrySpan merged;
                    // The container produces one merged span from this span and the next. On
                    // failure, nothing in the list changes.
                    if (this.spans2D.MergeSpan(this.Span, nextSpan, out merged))
                    {
                        int index = parent.IndexOf(this);

                        // span views model
                        TendonSourceGeometrySpanViewModel mergedVM = new TendonSourceGeometrySpanViewModel(this.structuralModel, this.spans2D, merged);

                        // The merged view model is inserted relative to this one and made the
                        // actual span before the two originals are removed, so the selection moves
                        // to a span that stays in the list.
                        parent.InsertNewSpan(this, mergedVM);
                        parent.ActualSpan = mergedVM;
                        parent.RemoveSpan(next);
                        parent.RemoveSpan(this);

                        // Notifies on the merged span so that listeners pick up its new geometry.
                        mergedVM.Span.NotifyPropertyChanged("Geometry");
                    }

                    break;




                case SpanCommand.Split:
                    ITendonSourceGeometrySpan res1, res2;
                    // The span is split at ratio 0.5 into res1 and res2, and each part is wrapped
                    // in a new view model.
                    if (this.spans2D.SplitSpan(this.Span, 0.5, out res1, out res2))
                    {
                        int index = parent.IndexOf(this);

                        // span views model
                        TendonSourceGeometrySpanViewModel hooh = new TendonSourceGeometrySpanViewModel(this.structuralModel, this.spans2D, res1);
                        TendonSourceGeometrySpanViewModel bugbug = new TendonSourceGeometrySpanViewModel(this.structuralModel, this.spans2D, res2);

                        // bugbug is inserted relative to this view model, and hooh relative to
                        // bugbug. hooh becomes the actual span before this view model is removed.
                        parent.InsertNewSpan(this, bugbug);
                        parent.InsertNewSpan(bugbug, hooh);

                        parent.ActualSpan = hooh;
                        parent.RemoveSpan(this);

                        hooh.Span.NotifyPropertyChanged("Geometry");
                    }

                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Can execute span command
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        bool CanExecuteSpanCommand(SpanCommand? cmd)
        {
            // Merge and Split are always enabled, while any other value or null is disabled. The
            // Merge preconditions are enforced in ExecuteSpanCommand.
            bool can = false;

            if (cmd.HasValue)
            {
                switch (cmd.Value)
                {
                    case SpanCommand.Merge:
                        can = true;
                        break;
                    case SpanCommand.Split:
                        can = true;
                        break;
                }
            }

            return can;
        }

        /// <summary>
        /// Gets the span type image name
        /// </summary>
        private string GetSpanTypeImageName(SourceGeometrySpanType spanType)
        {
            // Maps each span type to one of seven image URIs in the PrestressUI assembly. An
            // unlisted type gives an empty string.
            string path = "pack://application:,,,/GALVENO.PrestressUI;component/Images/";

            switch (spanType)
            {
                case SourceGeometrySpanType.Line:
                    return path + "SpanType1.png";
                case SourceGeometrySpanType.PolyParabola:
                    return path + "SpanType2.png";
                case SourceGeometrySpanType.PolyParabolaReversePolyParabola:
                    return path + "SpanType3.png";
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabola:
                    return path + "SpanType4.png";
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola:
                    return path + "SpanType5.png";
                case SourceGeometrySpanType.LineReversePolyParabola:
                    return path + "SpanType6.png";
                case SourceGeometrySpanType.PolyParabolaLine:
                    return path + "SpanType7.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the span type name
        /// </summary>
        private string GetSpanTypeName(SourceGeometrySpanType spanType)
        {
            // Display names come from the resources. Unlisted types give an empty string.
            switch (spanType)
            {
                case SourceGeometrySpanType.Line:
                    return Resources.SpanType1;
                case SourceGeometrySpanType.PolyParabola:
                    return Resources.SpanType2;
                case SourceGeometrySpanType.PolyParabolaReversePolyParabola:
                    return Resources.SpanType3;
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabola:
                    return Resources.SpanType4;
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola:
                    return Resources.SpanType5;
                case SourceGeometrySpanType.LineReversePolyParabola:
                    return Resources.SpanType6;
                case SourceGeometrySpanType.PolyParabolaLine:
                    return Resources.SpanType7;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the span type description
        /// </summary>
        private string GetSpanTypeDescription(SourceGeometrySpanType spanType)
        {
            // Returns fixed English text listing each type's curve pieces. Unlisted types give an
            // empty string.
            switch (spanType)
            {
                case SourceGeometrySpanType.Line:
                    return "line";
                case SourceGeometrySpanType.PolyParabola:
                    return "par - (line) - par";
                case SourceGeometrySpanType.PolyParabolaReversePolyParabola:
                    return "par - (line) - par - rev par";
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabola:
                    return "rev par - par - (line) - par";
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola:
                    return "rev par - par - (line) - par - rev par";
                case SourceGeometrySpanType.LineReversePolyParabola:
                    return "(line) - par";
                case SourceGeometrySpanType.PolyParabolaLine:
                    return "par - (line)";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets available types
        /// </summary>
        private IList<SourceGeometrySpanType> GetAvailableTypes()
        {
            IList<SourceGeometrySpanType> availableTypes = new List<SourceGeometrySpanType>();
            // The current type is always offered, so the selector can show it.
            availableTypes.Add(span.SpanType);

            // Types pair up as Line with PolyParabola, PolyParabolaReversePolyParabola with
            // LineReversePolyParabola, and ReversePolyParabolaPolyParabola with PolyParabolaLine.
            // ReversePolyParabolaPolyParabolaReversePolyParabola has no partner and offers only
            // itself.
            switch (span.SpanType)
            {
                case SourceGeometrySpanType.Line:
                    availableTypes.Add(SourceGeometrySpanType.PolyParabola);
                    break;
                case SourceGeometrySpanType.PolyParabola:
                    availableTypes.Add(SourceGeometrySpanType.Line);
                    break;
                case SourceGeometrySpanType.PolyParabolaReversePolyParabola:
                    availableTypes.Add(SourceGeometrySpanType.LineReversePolyParabola);
                    break;
                case SourceGeometrySpanType.ReversePolyParabolaPolyParabola:
                    availableTypes.Add(SourceGeometrySpanType.PolyParabolaLine);
                    break;
                case SourceGeometrySpanType.LineReversePolyParabola:
                    availableTypes.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola);
                    break;
                case SourceGeometrySpanType.PolyParabolaLine:
                    availableTypes.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola);
                    break;
            }

            (availableTypes as List<SourceGeometrySpanType>).Sort();

            // The list is sorted by the enum's underlying values, so the current type is not
            // necessarily first.
            return availableTypes;
        }

        /// <summary>
        /// Get the picture name
        /// </summary>
        private string GetPictureName()
        {
            // The dictionary is built on first use, per instance, and a failed fill returns an
            // empty name.
            if(pictureNameDict == null || pictureNameDict.Any() == false )
            {
                if(FillPictureDict() == false)
                {
                    return string.Empty;
                }
            }

            string horizontalDistanceToString = string.Empty;
            // The key suffix is the HorizontalDistance text of the span's horizontal-length point.
            // If several exist, the last one enumerated wins, and with none the suffix stays
            // empty.
            if (this.SpanPoints != null)
            {
                foreach (TendonSourceGeometryPointDataViewModel pointData in this.SpanPoints)
                {
                    if (pointData.PointVM != null)
                    {
                        if (pointData.PointVM is TendonSourceGeometrySpanPointHorizontalLengthViewModel)
                        {
                            horizontalDistanceToString = (pointData.PointVM as TendonSourceGeometrySpanPointHorizontalLengthViewModel).HorizontalDistance.ToString();
                        }
                    }
                }
            }

            string res = string.Empty;
            // The key is the type name plus the suffix. For example, it is PolyParabola followed
            // by the text of HorizontalDistanceFrom.End when that is the point's value. A type and
            // suffix without an entry give an empty name.
            if (pictureNameDict.TryGetValue(this.SpanType.ToString() + horizontalDistanceToString, out res) == false)
            {
                return string.Empty;
            }

            // The relative Pictures path is resolved against the directory of the assembly that
            // contains this class, which gives an absolute file path.
            Assembly asm = Assembly.GetAssembly(GetType());
            if (asm != null && res.Equals(string.Empty) == false)
            {
                FileInfo asmFileInfo = new FileInfo(asm.Location);
                string picturePath = Path.Combine(asmFileInfo.DirectoryName, res);
                res = picturePath;
            }

            return res;
        }

        /// <summary>
        /// Get picture name header
        /// </summary>
        private string GetPictureNameHeader()
        {
            // Built lazily per instance, like the picture dictionary.
            if (pictureHeaderDict == null || pictureHeaderDict.Any() == false)
            {
                if (FillPictureHeqaderDict() == false)
                {
                    return string.Empty;
                }
            }

            string res = string.Empty;
            // The header is the type's display name from the resources.
            if (pictureHeaderDict.TryGetValue(SpanType, out res) == false)
            {
                return string.Empty;
            }

            return res;
        }

        /// <summary>
        /// Fill dictionary for pictures for different types
        /// </summary>
        private bool FillPictureDict()
        {
            // A fresh dictionary is created on each fill, and Add throws on a duplicate key.
            pictureNameDict = new Dictionary<string, string>();

            pictureNameDict.Add(SourceGeometrySpanType.Line.ToString(), @"Pictures\TendonSegment1.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabola.ToString(), @"Pictures\TendonSegment2.png");
            // The four types with four entries get one key per HorizontalDistanceFrom value plus a
            // plain key. The Start entry and the plain entry share the same picture.
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabola.ToString() + HorizontalDistanceFrom.Current.ToString(), @"Pictures\TendonSegment2C.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabola.ToString() + HorizontalDistanceFrom.Start.ToString(), @"Pictures\TendonSegment2.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabola.ToString() + HorizontalDistanceFrom.End.ToString(), @"Pictures\TendonSegment2R.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola.ToString(), @"Pictures\TendonSegment3.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola.ToString()+ HorizontalDistanceFrom.Current.ToString(), @"Pictures\TendonSegment3C.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola.ToString() + HorizontalDistanceFrom.Start.ToString(), @"Pictures\TendonSegment3.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola.ToString() + HorizontalDistanceFrom.End.ToString(), @"Pictures\TendonSegment3R.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola.ToString(), @"Pictures\TendonSegment4.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola.ToString() + HorizontalDistanceFrom.Current.ToString(), @"Pictures\TendonSegment4C.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola.ToString() + HorizontalDistanceFrom.Start.ToString(), @"Pictures\TendonSegment4.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola.ToString() + HorizontalDistanceFrom.End.ToString(), @"Pictures\TendonSegment4R.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola.ToString(), @"Pictures\TendonSegment5.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola.ToString() + HorizontalDistanceFrom.Current.ToString(), @"Pictures\TendonSegment5C.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola.ToString() + HorizontalDistanceFrom.Start.ToString(), @"Pictures\TendonSegment5.png");
            pictureNameDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola.ToString() + HorizontalDistanceFrom.End.ToString(), @"Pictures\TendonSegment5R.png");
            // These two types have only the plain key, so a non-empty suffix finds no picture for
            // them.
            pictureNameDict.Add(SourceGeometrySpanType.LineReversePolyParabola.ToString(), @"Pictures\TendonSegment6.png");
            pictureNameDict.Add(SourceGeometrySpanType.PolyParabolaLine.ToString(), @"Pictures\TendonSegment7.png");

            // Succeeds only with all 19 entries: one each for Line, LineReversePolyParabola and
            // PolyParabolaLine, and four each for the other four types.
            return (pictureNameDict != null && pictureNameDict.Count == 19);
        }

        /// <summary>
        /// Fill dictionary for headers for different types
        /// </summary>
        private bool FillPictureHeqaderDict()
        {
            pictureHeaderDict = new Dictionary<SourceGeometrySpanType, String>();

            pictureHeaderDict.Add(SourceGeometrySpanType.Line, Resources.SpanType1);
            pictureHeaderDict.Add(SourceGeometrySpanType.PolyParabola, Resources.SpanType2);
            pictureHeaderDict.Add(SourceGeometrySpanType.PolyParabolaReversePolyParabola, Resources.SpanType3);
            pictureHeaderDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabola, Resources.SpanType4);
            pictureHeaderDict.Add(SourceGeometrySpanType.ReversePolyParabolaPolyParabolaReversePolyParabola, Resources.SpanType5);
            pictureHeaderDict.Add(SourceGeometrySpanType.LineReversePolyParabola, Resources.SpanType6);
            pictureHeaderDict.Add(SourceGeometrySpanType.PolyParabolaLine, Resources.SpanType7);

            // Succeeds only when all seven types have a header.
            return (pictureHeaderDict != null && pictureHeaderDict.Count == 7);
        }

        #endregion Private methods ********************************************

        #region Private fields ************************************************
        /// <summary>
        /// Tolerance passed to the Extension comparisons in the BeginDx and EndDx setters.
        /// </summary>
        private const double epsilon = 1e-10;

        /// <summary>
        /// Maps a type name plus an optional horizontal-distance suffix to a picture path relative
        /// to the assembly folder. It is null until first use.
        /// </summary>
        private IDictionary<string, string> pictureNameDict;

        /// <summary>
        /// Maps a span type to its header text. It is null until first use.
        /// </summary>
        private IDictionary<SourceGeometrySpanType, string> pictureHeaderDict;
        #endregion Private fields *********************************************
    }
}
