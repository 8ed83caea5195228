/*
 * Region input handler that first requires a click on an existing region element and then feeds
 * further clicks into a lazily created RegionJig. The jigAction field moves from Start (set by
 * Execute) to Restart after the first accepted click; GetJigActionState decides when it reaches
 * End. On a Start state, EndAction either builds a data object from the jig's region, keeps the
 * input going, or ends the jig and restarts. On an End state it completes the handler. Selection
 * priority is switched on in Execute and off again on completion and cancel.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.JIG;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace GALVENO.HandlerBase
{
    public abstract class RegionPartialHandlerBase : GeometryInputHandler
    {
        #region Private Member Variables

        /// <summary>
        /// Created on first GetJigBase call and reused for every later input cycle of this handler.
        /// </summary>
        private JigBase jigBase;
        private JigInputAction jigAction;

        #endregion

        #region Public Constructors
        public RegionPartialHandlerBase(IHandlerController handlerController)
            : base(handlerController)
        {
        }

        public RegionPartialHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage)
            : base(handlerController, containerStorage)
        {
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// Set only by ShareExistingRegion when the first click hits a region element, and cleared
        /// on cancel; CreateDataObject refuses to build anything while it is null.
        /// </summary>
        protected ElementBase SelectedDataElement { get; private set; }
        #endregion

        #region Public Methods
        public override void Execute()
        {
            jigAction = JigInputAction.Start;
            SetSelectionPriority(true);
            base.Execute();
        }

        public override void EndAction()
        {
            // The state is re-evaluated before branching, so a Restart value can turn into Start
            // or End here.
            jigAction = GetJigActionState(jigAction);
            if (jigAction == JigInputAction.Start)
            {
                // When no object can be created, the handler tries to keep collecting region input
                // and stays active if that succeeds; otherwise the jig is closed and the handler
                // restarts.
                if (CreateDataObject() == false)
                {
                    if (ContinueRegionInput())
                    {
                        return;
                    }
                }

                GetJigBase().OnJigEnd();
                RestartAction();
            }
            else if (jigAction == JigInputAction.End)
            {
                //Jigs must be destroyed. The ending of Handler can be before the events from GUI, when the part is modified.
                //After modify of part is started GeometryJig for the part. And in this JIG must be attached a previous entity.
                HandlerController.NotifyOnComplete(true);
                // The selection priority is turned off only after completion has been reported to
                // the controller.
                SetSelectionPriority(false);
                base.EndAction();
            }
        }

        public override void CancelAction()
        {
            base.CancelAction();
            SetSelectionPriority(false);
            GetJigBase().OnJigEnd();

            HandlerController.NotifyOnComplete(true);
            // Cleared so that the next input must again begin by clicking an existing region.
            SelectedDataElement = null;
        }

        #endregion

        #region Protected Methods

        protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
            base.OnViewportMouseDown(sender, e);

            // Only the left button feeds points; the snapped world point and the raw pixel
            // location both go to UpdateMousePoint.
            if (e.Button == MouseButtons.Left)
            {
                IPoint3D screenPoint = GetSnapPoint(e.Location.X, e.Location.Y);
                UpdateMousePoint(new Point(e.Location.X, e.Location.Y), screenPoint);
            }
        }

        protected override void UpdateJig(IPoint3D screenPoint)
        {
            base.UpdateJig(screenPoint);
            // On the first accepted point, the segment helper is shown and focus returns to the
            // viewport, and the state moves to Restart so this setup runs once per input cycle.
            if (jigAction == JigInputAction.Start)
            {
                ShowSegmentJanet();
                FocusToViewport();
                jigAction = JigInputAction.Restart;
            }

            GetJigBase().UpdateJigGeometry(screenPoint);
        }

        protected override void OnViewportKeyDown(object sender, KeyEventArgs e)
        {
            // Key value 27 is Escape; it ends the current action through EndAction rather than
            // cancelling, so a finished region can still be turned into an object.
            if (e.KeyValue == 27)
            {
                EndAction();
                return;
            }
        }

        protected override void OnJigSegmentChanged(object sender, EventArgs<SegmentType> e)
        {
            if (GetJigBase() == null) return;

            GetJigBase().JIGSegmentType = e.Data;
            FocusToViewport();
        }

        protected override JigBase GetJigBase()
        {
            if (jigBase == null)
            {
                jigBase = new RegionJig(HandlerController.Viewport);
            }
            return jigBase;
        }

        /// <summary>
        /// Only the first non-null entity under the cursor decides the result. If that entity is
        /// not a geometry element whose geometry is an IRegion3D, the method returns false without
        /// looking at the remaining entities.
        /// </summary>
        protected bool ShareExistingRegion(List<IDrawEntity> drawEntityList, Point mousePoint)
        {
            foreach (IDrawEntity drawEntity in drawEntityList)
            {
                if (drawEntity != null)
                {
                    IGeometryElementBase referredDataElement = drawEntity.DataElement as IGeometryElementBase;
                    if (referredDataElement == null)
                    {
                        return false;
                    }
                    if (!(referredDataElement.Geometry is IRegion3D))
                    {
                        return false;
                    }
                    SelectedDataElement = drawEntity.DataElement as ElementBase;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finalisation of region jig
        /// </summary>
        /// <returns></returns>
        protected bool ContinueRegionInput()
        {
            var regionJig = GetJigBase() as RegionJig;

            
            // With an empty outline there is nothing to continue, so the jig is closed and the
            // viewport redrawn to remove the leftover segment before returning false.
            if (regionJig.BaseRegion.Outline.Count == 0)
            {
                regionJig.OnJigEnd(); // after clicking ESC key the last segment remains visible until user moves with the mouse
                FocusToViewport();
                HandlerController.Viewport.Invalidate();
                return false;
            }

            if (regionJig.AcceptInput() == false)
            {
                return false;
            }
            else
            {
                regionJig.OnJigEnd();
                FocusToViewport();
                HandlerController.Viewport.Invalidate();
                return true;
            }
        }

        /// <summary>
        /// Returns false and leaves everything unchanged if the jig is not a RegionJig, the input
        /// is invalid, no region was selected, or CreateObject yields null. Otherwise the region is
        /// added to the container, nodes are made for its outline, and the controller is told of
        /// the new object and of the modified selected element before the jig ends.
        /// </summary>
        protected virtual bool CreateDataObject()
        {
            var regionJig = GetJigBase() as RegionJig;
            if (regionJig == null) return false;

            if (!regionJig.IsValidInput())
            {
                return false;
            }

            if (SelectedDataElement == null)
            {
                return false;
            }

            IRegion3D geometry = regionJig.BaseRegion;
            ElementBase geometryElement = CreateObject(geometry as ElementBase);

            if (geometryElement == null)
            {
                return false;
            }

            AddRegionToContainer(geometry);
            CreateNodes(geometry.Outline);

            HandlerController.ObjectCreated(geometryElement);
            HandlerController.ObjectModified(SelectedDataElement);
            HandlerController.NotifyDataModel();
            HandlerController.Viewport.Invalidate();
            regionJig.OnJigEnd();
            FocusToViewport();
            return true;
        }
        /// <summary>
        /// This is an empty hook; subclasses override it to change selection behaviour while the
        /// handler is active.
        /// </summary>
        protected virtual void SetSelectionPriority(bool selectable)
        {

        }
        #endregion

        #region Private Methods

        private void UpdateMousePoint(Point mouseLocation, IPoint3D screenPoint)
        {
            // While still in the Start state, a click that hits nothing or hits a non-region
            // element is ignored, so the jig never receives a point until an existing region is
            // picked.
            if (jigAction == JigInputAction.Start)
            {
                List<IDrawEntity> drawEntityList = HandlerController.GetAllCrossingEntities(new Point(mouseLocation.X, mouseLocation.Y));
                if (drawEntityList.Count == 0)
                {
                    return;
                }

                if (!ShareExistingRegion(drawEntityList, new Point(mouseLocation.X, mouseLocation.Y)))
                {
                    return;
                }
            }

            UpdateJig(screenPoint);

            // Reaching the required input count ends the action automatically, without a further
            // click or key.
            if (IsInputCountSufficent())
            {
                EndAction();
            }
        }
        #endregion
    }
}
