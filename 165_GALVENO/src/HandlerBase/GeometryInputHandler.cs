/*
 * Provides the shared flow for handlers that let the user place new objects in the viewport.
 * Execute switches the viewport to waiting for input, asks the subclass for a default data element
 * and shows it in the property view, cancelling at once when none is supplied. EndAction and
 * CancelAction restore the standard view state and release that element. Mouse movement is turned
 * into a snap point and passed to the jig from GetJigBase, whose segment-change event is attached
 * in Subscribe and detached in UnSubscribe. Created nodes are registered with the controller and
 * watched through weak property-changed events, so edits made in the property view reach the
 * model.
 */
using CI.DataModel;
using CI.GraphicModel;
using CI.Geometry3D;

using System;
using System.Collections.Generic;

using System.Drawing;
using GALVENO.JIG;
using CI.Common;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Contains a general implementation for handling events related to geometry or other objects users can input into the viewport.
    /// </summary>
    public abstract class GeometryInputHandler : GeometryHandlerBase, IInputHandler
    {
        #region ctor

        public GeometryInputHandler(IHandlerController handlerController)
            : this(handlerController, null)
        {
        }

        public GeometryInputHandler(IHandlerController handlerController, IContainerStorage containerStorage)
            : base(handlerController, containerStorage)
        {
        }

        #endregion ctor

        #region Property

        /// <summary>
        /// Element shown in the property view while the handler runs. It is null before Execute,
        /// after EndAction or CancelAction, and when the subclass supplies none; RestartAction and
        /// both end paths check for that.
        /// </summary>
        protected ElementBase DefaultDataElement { get; set; }


        #endregion Property

        #region Methods

        /// <summary>
        /// Executes the handler and determines if there are any default elements to display in the properties view window.
        /// </summary>
        public override void Execute()
        {
            SetHandlerViewportState();
            // The base implementation throws NotSupportedException, so every concrete handler that
            // reaches Execute must override GetDefaultDataElement.
            DefaultDataElement = GetDefaultDataElement();
            if (DefaultDataElement == null)
            {
                // With no default element there is nothing to edit, so the handler cancels and
                // skips base.Execute entirely.
                CancelAction();
                return;
            }
            SetPropertyViewData(DefaultDataElement);
            FocusToViewport();
            base.Execute();
        }

        /// <summary>
        /// The actions to do when ending the handler.
        /// </summary>
        public override void EndAction()
        {
            base.EndAction();
            // Reset after the base call so the viewport leaves the WaitingForInput state that
            // Execute set.
            HandlerController.Viewport.ViewState = ViewportState.Standard;

            if (DefaultDataElement != null)
            {
                // Unregistering before dropping the reference stops the released element from
                // still raising events into this handler.
                DefaultDataElement.UnRegisterEvents();
                DefaultDataElement = null;
            }
        }

        /// <summary>
        /// The actions to do when cancelling out of the handler.
        /// </summary>
        public override void CancelAction()
        {
            base.CancelAction();

            // Same cleanup as EndAction, so cancelling leaves the viewport and the element in the
            // same state as finishing.
            HandlerController.Viewport.ViewState = ViewportState.Standard;

            if (DefaultDataElement != null)
            {
                DefaultDataElement.UnRegisterEvents();
                DefaultDataElement = null;
            }
        }

        protected override bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
        {
            return base.ReceiveWeakEventTo(managerType, sender, e);
        }

        protected virtual void SetHandlerViewportState()
        {
            HandlerController.Viewport.ViewState = ViewportState.WaitingForInput;
        }

        /// <summary>
        /// Stores a shallow copy of the current element as the default item for its runtime type,
        /// then requests a fresh default element and shows it in the property view if one is
        /// returned. Does nothing when no element is active.
        /// </summary>
        protected virtual void RestartAction()
        {
            if (DefaultDataElement == null)
                return;

            var clone = DefaultDataElement.GetShallowCopy() as ElementBase;
            HandlerController.DefaultItemsContainer.UpdateDefaultItem(clone.GetType(), clone);

            DefaultDataElement = GetDefaultDataElement();
            if (DefaultDataElement != null)
            {
                SetPropertyViewData(DefaultDataElement);
            }
        }

        /// <summary>
        /// Get input points count
        /// </summary>
        /// <returns></returns>
        protected virtual int GetInputPointsCount()
        {
            // -1 means no fixed count; IsInputCountSufficent treats any value of zero or less as
            // never sufficient.
            return -1;
        }

        protected virtual JigBase GetJigBase()
        {
            // Returning null makes Subscribe and UnSubscribe skip the jig's segment event.
            return null;
        }
        protected virtual ElementBase GetDefaultDataElement()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// True only when a positive required count is set, a jig exists, and the jig already holds
        /// at least that many points. For example, a required count of 3 gives false with 2 jig
        /// points and true with 3 or 4.
        /// </summary>
        protected virtual bool IsInputCountSufficent()
        {
            int countPoints = GetInputPointsCount();

            if (countPoints <= 0)
            {
                return false;
            }

            JigBase jig = GetJigBase();

            if (jig == null)
            {
                return false;
            }

            int jigPoints = jig.PointCount;

            if (countPoints <= jigPoints)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Create Object

        protected void CreateNode(ElementBase element)
        {
            // Checked in this order, so an element that implements more than one point interface
            // is handled by the first matching branch. Elements matching none are ignored.
            if (element is IPointOnRegion)
            {
                CreateNodeObject(element as IPointOnRegion);
            }
            else if (element is IPointOnLine)
            {
                CreateNodeObject(element as IPointOnLine);
            }
            else if (element is IPoint3D)
                base.CreateNodeObject(element as CI.Geometry3D.IPoint3D);
        }
        /// <summary>
        /// Create Node on Line object
        /// </summary>
        /// <param name="pointOnLine"></param>
        protected void CreateNodeObject(IPointOnLine pointOnLine)
        {
            if (pointOnLine == null) return;
            CI.Geometry3D.GeometryModel.NodeOnLine nodeOnLine = (CI.Geometry3D.GeometryModel.NodeOnLine)HandlerController.GeometryModelFactory.CreateNodeOnLine(pointOnLine);
            // The name is built from the prefix and the id the factory assigned; for example, an
            // id of 12 gives NL12.
            nodeOnLine.Name = "NL" + nodeOnLine.Id;

            //Subscribe to property change event so that we will update model once users modify the value on "Property View"
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(nodeOnLine, this);
            // Announces the node to the controller, then records the source point with
            // AddPointToContainer.
            HandlerController.ObjectCreated(nodeOnLine);
            AddPointToContainer(pointOnLine);
        }

        /// <summary>
        /// Create Node on Region object
        /// </summary>
        /// <param name="pointOnRegion"></param>
        protected void CreateNodeObject(IPointOnRegion pointOnRegion)
        {
            if (pointOnRegion == null) return;
            CI.Geometry3D.GeometryModel.NodeOnRegion nodeOnRegion = (CI.Geometry3D.GeometryModel.NodeOnRegion)HandlerController.GeometryModelFactory.CreateNodeOnRegion(pointOnRegion);
            // Same pattern as the on-line case, using the NR prefix.
            nodeOnRegion.Name = "NR" + nodeOnRegion.Id;

            //Subscribe to property change event so that we will update model once users modify the value on "Property View"
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(nodeOnRegion, this);

            HandlerController.ObjectCreated(nodeOnRegion);
            AddPointToContainer(pointOnRegion);
        }


        protected virtual void CreateNodes(IPolyLine3D polyLine)
        {
            if (polyLine == null) throw new ArgumentNullException(nameof(IPolyLine3D));
            int polyLineCount = polyLine.Count;

            // An empty polyline creates nothing, and this guard also keeps the indexer below from
            // being called with -1.
            if (polyLineCount < 1)
                return;
            // Each segment contributes its start point and, for arcs, its intermediate point.
            // IsPointExist stops shared or already created points from producing duplicate nodes.
            foreach (ISegment3D segment in polyLine.Segments)
            {
                if (!IsPointExist(segment.StartPoint))
                    CreateNode(segment.StartPoint as ElementBase);
                if (segment.SegmentType == SegmentType.ArcSegment && !IsPointExist((segment as ArcSegment3D).IntermedPoint))
                    CreateNode((segment as ArcSegment3D).IntermedPoint as ElementBase);
            }
            //Save final position - otherwise we do not have it!
            var lastSegment = polyLine[polyLineCount - 1];
            // For two line segments A-B and B-C, the loop visits A and B, and this step adds C.
            if (!IsPointExist(lastSegment.EndPoint))
                CreateNode(lastSegment.EndPoint as ElementBase);
        }

        #endregion

        #region Event Handlers

        protected override void OnViewportMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Refreshes the snap marker and then the jig; this override does not call the base
            // mouse-move handling.
            UpdateSnapPointJig(new System.Windows.Point(e.Location.X, e.Location.Y));
            UpdateMousePosition(e.Location);
        }

        protected override void OnViewportMouseIdle(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Unlike mouse move, idle keeps the base behaviour and then updates the jig.
            base.OnViewportMouseIdle(sender, e);
            UpdateMousePosition(e.Location);
        }

        protected virtual ElementBase CreateObject(ElementBase element, Enum strategyType = null)
        {
            // The default creates nothing and returns null; subclasses supply the real creation.
            return null;
        }

        #endregion Event Handlers

        #region Jig

        protected virtual void UpdateJig(CI.Geometry3D.IPoint3D screenPoint)
        {
        }

        /// <summary>
        /// Method used to handle the event when segment has been changed on JIG
        /// </summary>
        protected virtual void OnJigSegmentChanged(object sender, EventArgs<SegmentType> e)
        {
        }

        /// <summary>
        /// When dynamically input, we'll show tooltips which is called "Janet" in "Radan", show dimension information
        /// </summary>
        protected virtual void ShowSegmentJanet()
        {
        }

        /// <summary>
        /// Maps the current jig action to the next one. Start leads to End, Restart leads to Start,
        /// and any other value, End included, leads to End.
        /// </summary>
        protected JigInputAction GetJigActionState(JigInputAction jigAction)
        {
            switch (jigAction)
            {
                case JigInputAction.Start:
                    return JigInputAction.End;
                case JigInputAction.Restart:
                    return JigInputAction.Start;
                default:
                    return JigInputAction.End;
            }
        }

        #endregion

        #region Edge selectable

        /// <summary>
        /// When disabling, edge entities are first made selectable and cleared, then made
        /// unselectable in the second pass; when enabling, only one pass runs. Returns early if
        /// there is no active presenter.
        /// </summary>
        protected virtual void MakeEdgeSelectable(bool selectable)
        {
            var activePresenter = HandlerController.GetActivePresenter();
            if (activePresenter==null)
                return;
            //disable existing selection
            if (!selectable)
                ResetSelection(true, activePresenter);

            ResetSelection(selectable, activePresenter);
        }

        /// <summary>
        /// The default returns no entities, so MakeEdgeSelectable has no effect unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual List<IDrawEntity> GetEdgeEntity(IContainerStorage containerStorage, IModelPresenter activePresenter)
        {
            return new List<IDrawEntity>();
        }

        /// <summary>
        /// Get graph entity associated with container
        /// </summary>
        /// <typeparam name="ValueT"></typeparam>
        /// <param name="containerStorage"></param>
        /// <param name="activePresenter"></param>
        /// <returns></returns>
        protected List<IDrawEntity> GetAssociatedEntity<ValueT>(IContainerStorage containerStorage, IModelPresenter activePresenter) where ValueT : class
        {
            List<IDrawEntity> drawEntityList = new List<IDrawEntity>();
            // Always returns a list. It is empty when either argument is null, when the storage
            // holds no container for ValueT, or when no stored item maps to a draw entity.
            if (containerStorage == null || activePresenter == null)
                return drawEntityList;

            if (!containerStorage.IsContainer<ValueT>())
                return drawEntityList;

            var list = containerStorage.GetContainer<ValueT>();
            foreach (var element in list)
            {
                if (element == null)
                    continue;
                // Only ElementBase items can be looked up in the presenter; other entries and null
                // lookup results are skipped.
                if (!(element is ElementBase node))
                    continue;

                var drawEntity = activePresenter.GetAssociatedDrawEntity(node);
                if (drawEntity == null)
                    continue;
                // One element may map to several draw entities, and all of them are added.
                drawEntityList.AddRange(drawEntity);
            }
            return drawEntityList;
        }

        #endregion

        #region IOnDemandHandlerSubscribe implementation

        protected override void Subscribe()
        {
            base.Subscribe();

            // GetJigBase has to return the same jig here and in UnSubscribe for the handler to be
            // detached from it.
            JigBase jig = GetJigBase();
            if (jig == null)
                return;
            jig.SegmentChanged += OnSegmentChanged;
        }

        protected override void UnSubscribe()
        {
            base.UnSubscribe();

            JigBase jig = GetJigBase();
            if (jig == null)
                return;
            jig.SegmentChanged -= OnSegmentChanged;
        }

        protected virtual void OnSegmentChanged(SegmentType segmentType)
        {

        }

        #endregion

        #region Privates

        /// <summary>
        /// Snaps the screen position to a model point, pushes it to the jig for a live preview and
        /// returns it to the caller.
        /// </summary>
        protected virtual CI.Geometry3D.IPoint3D UpdateMousePosition(System.Drawing.Point mousePosition)
        {
            CI.Geometry3D.IPoint3D screenPoint = this.GetSnapPoint(mousePosition.X, mousePosition.Y);
            GetJigBase().UpdateJigOnMove(screenPoint);
            return screenPoint;
        }

        /// <summary>
        /// Clears both selection and highlight on every edge entity whatever the new selectable
        /// value, skipping null entries.
        /// </summary>
        private void ResetSelection(bool selectable, IModelPresenter activePresenter)
        {
            foreach (var drawEntity in GetEdgeEntity(ContainerStorage, activePresenter))
            {
                if (drawEntity == null)
                    continue;
                drawEntity.EntitySelectable = selectable;
                drawEntity.EntitySelected = false;
                drawEntity.EntityHighlighted = false;
            }
        }
        #endregion

    }
}
