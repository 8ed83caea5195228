/*
 * Base for handlers that create geometry in the viewport and store it in the handler controller's
 * container. Execute attaches the viewport mouse and key events to overridable handlers that do
 * nothing by default, and EndAction and CancelAction detach them again. Mouse moves reach
 * OnViewportMouseMove only when the viewport is running no view action. Nodes made by
 * CreateNodeObject get a weak PropertyChanged listener, so later edits arrive through
 * ReceiveWeakEvent and are reported to the controller as modifications. The Add...ToContainer
 * methods store geometry bottom-up, points before segments, segments before polylines and
 * polylines before regions, and reuse any item that already has a positive Id.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using GALVENO.JIG;
using System;
using System.Windows;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Abstract Handler for geometry creation.
    /// </summary>
    public abstract class GeometryHandlerBase : SnappableHandler, IWeakEventSink
    {
        /// <summary>
        /// Passes a null container storage to the other constructor.
        /// </summary>
        public GeometryHandlerBase(IHandlerController handlerController) : this(handlerController, null)
        {
        }

        public GeometryHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage) : base(handlerController, containerStorage)
        {
        }

        /// <summary>
        /// Initializes the  handler
        /// </summary>
        public override void Execute()
        {
            Subscribe();
            base.Execute();
        }

        /// <summary>
        /// End action.
        /// </summary>
        public override void EndAction()
        {
            // The Janet is closed first, then the viewport events are detached, and only then does
            // the base end the action.
            CloseJanet();
            UnSubscribe();
            base.EndAction();
        }

        /// <summary>
        /// Cancel current action.
        /// </summary>
        public override void CancelAction()
        {
            UnSubscribe();
            base.CancelAction();
        }

        /// <summary>
        /// Receive and passe to ReceiveWeakEventTo.
        /// </summary>
        /// <param name="managerType"> IWeakEventListner situated in this type.</param>
        /// <param name="sender"> Object that changed.</param>
        /// <param name="e"> Event arg.</param>
        /// <returns> bool</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Forwards to ReceiveWeakEventTo so derived handlers can handle further event managers
            // by overriding it.
            return ReceiveWeakEventTo(managerType, sender, e);
        }

        /// <summary>
        /// Function that is receiving.
        /// </summary>
        /// <param name="managerType"> IWeakEventListner situated in this type.</param>
        /// <param name="sender"> Object that changed.</param>
        /// <param name="e"> Event arg.</param>
        /// <returns> bool</returns>
        protected virtual bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
        {
            // Only events from PropertyChangedEventManager are handled and return true; any other
            // manager type returns false and does not reach OnObjectChanged.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                OnObjectChanged(sender);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checking node.
        /// </summary>
        /// <param name="point"> A point3D.</param>
        /// <returns> bool</returns>
        protected bool IsPointExist(IPoint3D point)
        {
            // A point counts as existing when the controller finds any geometry at that location.
            if (HandlerController.GetGeometryAtPoint(point) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a node object and adds it to container.
        /// </summary>
        /// <param name="insertionPoint">Insertion point.</param>
        protected void CreateNodeObject(IPoint3D insertionPoint)
        {
            if (insertionPoint == null)
            {
                return;
            }

            // The cast requires the factory to return a Node.
            Node nodeObject = (Node)HandlerController.GeometryModelFactory.CreateNode(insertionPoint);

            // The name is N followed by the Id, for example N7 for Id 7.
            nodeObject.Name = "N" + nodeObject.Id.ToString();
            // Later property changes of the node come back through the weak event manager to
            // ReceiveWeakEvent and then to OnObjectChanged.
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(nodeObject, this);
            HandlerController.ObjectCreated(nodeObject);
            // The point is stored after the node is reported. AddPointToContainer returns at once
            // if the point already has an Id.
            AddPointToContainer(insertionPoint);
        }

        protected virtual void OnObjectChanged(object sender)
        {
            // Each change is reported as a modification of the sender, followed by a data model
            // notification; a sender that is not an ElementBase is passed on as null.
            HandlerController.ObjectModified(sender as ElementBase);
            HandlerController.NotifyDataModel();
        }

        protected virtual void Subscribe()
        {
            // Detaching first means repeated calls do not attach a handler twice, since removing a
            // delegate that is not attached does nothing for ordinary C# events.
            UnSubscribe();
            HandlerController.Viewport.OnViewportMouseUp += OnViewPortMouseUp;
            HandlerController.Viewport.OnViewportMouseDown += OnViewportMouseDown;
            // Mouse moves go through the wrapper so they can be filtered by the viewport's view
            // action mode.
            HandlerController.Viewport.OnViewportMouseMove += OnViewportMouseMoveWrapper;
            HandlerController.Viewport.OnViewportKeyDown += OnViewportKeyDown;
            HandlerController.Viewport.OnMouseIdle += OnViewportMouseIdle;
        }

        protected virtual void UnSubscribe()
        {
            HandlerController.Viewport.OnViewportMouseUp -= OnViewPortMouseUp;
            HandlerController.Viewport.OnViewportMouseDown -= OnViewportMouseDown;
            HandlerController.Viewport.OnViewportMouseMove -= OnViewportMouseMoveWrapper;
            HandlerController.Viewport.OnViewportKeyDown -= OnViewportKeyDown;
            HandlerController.Viewport.OnMouseIdle -= OnViewportMouseIdle;
        }

        protected virtual void OnViewPortMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) { }

        protected virtual void OnViewportKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) { }

        protected virtual void OnViewportMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) { }

        protected virtual void OnViewportMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) { }

        protected virtual void OnViewportMouseIdle(object sender, System.Windows.Forms.MouseEventArgs e) { }

        /// <summary>
        /// Add point3D to container.
        /// </summary>
        /// <param name="point3D">A point3D.</param>
        protected int AddPointToContainer(IPoint3D point3D)
        {
            if (point3D == null)
            {
                throw new ArgumentNullException();
            }

            // The point must also be an IModelItem. A positive Id marks an item already in the
            // container, and that Id is returned without storing it again.
            int objID = (point3D as IModelItem).Id;
            if (objID > 0)
            {
                return objID;
            }

            // Points on lines and points on regions are checked before the plain point fallback,
            // so each is stored through its own factory method.
            if (point3D is IPointOnLine)
            {
                return HandlerController.GeomItem3DFactory.AddPointOnLine(point3D as IPointOnLine);
            }
            if (point3D is IPointOnRegion)
            {
                return HandlerController.GeomItem3DFactory.AddPointOnRegion(point3D as IPointOnRegion);
            }
            else
            {
                return HandlerController.GeomItem3DFactory.AddPoint(point3D);
            }
        }

        /// <summary>
        /// Add LineSegment3D to container.
        /// </summary>
        /// <param name="line">A line3D.</param>
        /// <param name="isIndependent">Whether to add the start point of the LineSegment.</param>
        protected int AddLineSegmentToContainer(ILineSegment3D line, bool isIndependent = true)
        {
            if (line == null)
            {
                throw new ArgumentNullException();
            }

            // When false, the start point is not stored; AddPolylineToContainer passes false for
            // every segment after the first, and for all segments of a closed polyline.
            if (isIndependent)
            {
                AddPointToContainer(line.StartPoint);
            }
            AddPointToContainer(line.EndPoint);

            // The end points are stored before this Id check, so they are passed on even when the
            // segment itself is already in the container.
            int objID = (line as IModelItem).Id;
            if (objID > 0)
            {
                return objID;
            }
            return HandlerController.GeomItem3DFactory.AddLineSegment(line);

        }

        /// <summary>
        /// Add ArcSegment to container.
        /// </summary>
        /// <param name="arc">A arc2D.</param>
        /// <param name="isIndependent">Whether to add the start point of the LineSegment.</param>
        protected int AddArcSegmentToContainer(IArcSegment3D arc, bool isIndependent = true)
        {
            if (arc == null)
            {
                throw new ArgumentNullException();
            }

            if (isIndependent)
            {
                AddPointToContainer(arc.StartPoint);
            }
            // Arcs also store their intermediate point; only the start point depends on
            // isIndependent.
            AddPointToContainer(arc.IntermedPoint);
            AddPointToContainer(arc.EndPoint);

            int objID = (arc as IModelItem).Id;
            if (objID > 0)
            {
                return objID;
            }

            return HandlerController.GeomItem3DFactory.AddArcSegment(arc);
        }

        /// <summary>
        /// Add polyline to container.
        /// </summary>
        /// <param name="polyline">A polyline.</param>
        protected int AddPolylineToContainer(IPolyLine3D polyline)
        {
            if (polyline == null)
            {
                throw new ArgumentNullException();
            }

            // An open polyline stores only its first segment's start point, while a closed one
            // stores no start points. For example, an open polyline of three line segments stores
            // four points, and a closed one stores three.
            bool isIndependent = true;
            if (polyline.IsClosed)
                isIndependent = false;

            foreach (ISegment3D segment in polyline.Segments)
            {
                if (segment is ILineSegment3D)
                {
                    AddLineSegmentToContainer(segment as ILineSegment3D, isIndependent);
                }
                else if (segment is IArcSegment3D)
                {
                    AddArcSegmentToContainer(segment as IArcSegment3D, isIndependent);
                }
                else
                {
                    // Segment types other than line and arc throw, and the polyline itself is not
                    // stored.
                    throw new NotImplementedException("TODO");
                }
                isIndependent = false;
            }

            // The Id check comes after the loop, so the segments and points of an already stored
            // polyline are still passed to the container.
            int objID = (polyline as IModelItem).Id;
            if (objID > 0)
            {
                return objID;
            }

            return HandlerController.GeomItem3DFactory.AddPolyline(polyline);
        }

        /// <summary>
        /// Add region to container.
        /// </summary>
        /// <param name="region">A region.</param>
        protected int AddRegionToContainer(IRegion3D region)
        {
            if (region == null)
            {
                throw new ArgumentNullException();
            }

            // The outline is stored first, then each opening, then the region itself, so every
            // polyline is in the container before the region is added.
            AddPolylineToContainer(region.Outline);

            foreach (IPolyLine3D opening in region.Openings)
            {
                AddPolylineToContainer(opening);
            }

            int objID = (region as IModelItem).Id;
            if (objID > 0)
            {
                return objID;
            }

            return HandlerController.GeomItem3DFactory.AddRegion(region);
        }

        protected IPolyLine3D PreparePolylineFromSegment(ISegment3D segment)
        {
            // The clone then gets the source segment's point objects assigned back, so the new
            // polyline shares those points with the source rather than holding copies.
            ISegment3D segmentCloned = segment.CloneSegment(true);

            segmentCloned.StartPoint = segment.StartPoint;
            segmentCloned.EndPoint = segment.EndPoint;

            if (segment.SegmentType == SegmentType.Arc) // set intermediate point also for arcs
                (segmentCloned as IArcSegment3D).IntermedPoint = (segment as IArcSegment3D).IntermedPoint;

            IPolyLine3D polyline = new PolyLine3D();
            polyline.Add(segmentCloned); // we have to add cloned segment (not original) because of possible point parametrization in regions etc.
            return polyline;
        }

        protected bool ShowJanet(IModelItem elementBase)
        {
            return false;
        }

        protected void ShowPointJanet(IGeometryElementBase geomElem)
        {
        }

        protected void ShowPointOnLineJanet(IPointOnLine pointOnLine)
        {
        }

        protected virtual void ShowPartialPolylineJanet(IPolyLine3D polyline)
        {
        }

        protected void UpdateJanetPosition(int screenX, int screenY)
        {
        }

        protected virtual void CloseJanet()
        {
        }

        protected virtual void OnPartialJanetClose(object sender, EventArgs<IPolyLine3D> e)
        {
        }

        protected virtual bool CanShowPointJanet()
        {
            return true;
        }

        /// <summary>
        /// Mouse moves are dropped while the viewport's ViewActionMode is anything other than None.
        /// </summary>
        private void OnViewportMouseMoveWrapper(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (HandlerController.Viewport.ViewActionMode != ViewActionMode.None)
                return;
            OnViewportMouseMove(sender, e);
        }
    }
}
