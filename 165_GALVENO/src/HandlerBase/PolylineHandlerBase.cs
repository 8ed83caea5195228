/*
 * Base handler for interactive polyline input in the viewport: each left click is snapped and may
 * start the polyline on an existing line or region, share an existing polyline, or be fed to a
 * PolylineJig. The private jigAction state moves from Start to Restart on the first jig update. In
 * EndAction, GetJigActionState gives the next state: Start turns the drawn polyline into a data
 * model, stores it with its nodes and restarts for the next polyline, while End completes the
 * handler. Subclasses supply the action filter and may override selection priority and the region
 * case of start-node creation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using SegmentType = CI.Geometry3D.SegmentType;

using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.JIG;
using CI.GraphicModel.Strategy;
using PolylineStrategy = CI.GraphicModel.Strategy.PolylineStrategy;

namespace GALVENO.HandlerBase
{
	/// <summary>
	/// Derived handlers must implement GetActionFilters. The jig is created lazily and reused for
	/// the whole life of the handler.
	/// </summary>
	public abstract class PolylineHandlerBase : GeometryInputHandler
	{
		/// <summary>
		/// Created on the first GetJigBase call and kept across restarts, so EndAction reads its
		/// Polyline from the same PolylineJig that received the clicks.
		/// </summary>
		private GALVENO.JIG.JigBase polylineJig = null;

		/// <summary>
		/// Start before the first point of a polyline, Restart once UpdateJig has used a point, and
		/// otherwise whatever GetJigActionState returns in EndAction.
		/// </summary>
		private GALVENO.JIG.JigInputAction jigAction = JigInputAction.Start;

		#region Constructor

		/// <summary>
		/// UpdateMousePoint tests this with bitwise AND: the FA bit gates CreateStartNode and jig
		/// updates, the FB bit gates ShareExistingLine.
		/// </summary>
		protected abstract ActionFilter GetActionFilters();

		public PolylineHandlerBase(IHandlerController handlerController)
			: base(handlerController)
		{}

		public PolylineHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage)
			: base(handlerController, containerStorage)
		{}

		#endregion

		#region Public Methods | IActionBase

		/// <summary>
		/// Resets the state to Start so that a re-executed handler begins a fresh polyline, and
		/// raises selection priority before the base Execute runs.
		/// </summary>
		public override void Execute()
		{
			jigAction = JigInputAction.Start;

			this.SetSelectionPriority(true);

			base.Execute(); // exucute the function in GeometryInputHandler base handler class
		}

		public override void EndAction()
		{
			// GetJigActionState turns the current state into the result of this end request; only
			// Start and End are acted on, and any other state leaves the handler as it is.
			jigAction = GetJigActionState(jigAction);

			if (jigAction == JigInputAction.Start)
			{
				
				// The cast relies on GetJigBase returning a PolylineJig, which this class's
				// GetJigBase ensures unless a subclass overrides it.
				IPolyLine3D polyline = (GetJigBase() as GALVENO.JIG.PolylineJig).Polyline;
				ElementBase dataModel = CreateObject(polyline as ElementBase);
				
				// If CreateObject rejects the polyline, the jig is still ended and the action
				// restarted so the user can draw again, but nothing is stored or reported.
				if (dataModel == null)
				{
					GetJigBase().OnJigEnd();
					this.FocusToViewport();
					this.RestartAction(); 
					return;
				}
				// The polyline is stored and its nodes are created only once a data model exists;
				// the observers and the controller are notified afterwards.
				AddPolylineToContainer(polyline);
				CreateNodes(polyline);

				// Notify the observer for created object.
				HandlerController.ObjectCreated(dataModel);
				
				// Notify the handler controller for data model change.
				this.HandlerController.NotifyDataModel();

				// Ending the jig and then restarting keeps the handler active for another polyline
				// instead of finishing it.
				GetJigBase().OnJigEnd();
				FocusToViewport();
				RestartAction();
			}
			else if (jigAction == JigInputAction.End)
			{
				// Notify the action handler successfully complete
				this.HandlerController.NotifyOnComplete(true);
				// Selection priority is dropped only on the End path, as the counterpart of
				// raising it in Execute.
				SetSelectionPriority(false);
				base.EndAction();
			}
		}

		public override void CancelAction()
		{
			// Selection priority is cleared before base cancellation, and the jig is ended
			// afterwards so its preview goes away even when no polyline was finished.
			SetSelectionPriority(false);
			base.CancelAction();
			GetJigBase().OnJigEnd();

			// Notify the action handler successfully complete
			this.HandlerController.NotifyOnComplete(true);
		}


		#endregion

		#region Protected Visitors

		/// <summary>
		/// Has no effect here; it is called with true in Execute and with false on End and on
		/// cancel.
		/// </summary>
		protected virtual void SetSelectionPriority(bool selectable) { }

		#endregion

		#region Protected Methods

		protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
		{
			base.OnViewportMouseDown(sender, e);

			// Only the left button places points; other buttons are left to the base handler.
			if (e.Button == MouseButtons.Left)
			{
				// The snapped 3D point goes along with the raw cursor position so that
				// UpdateMousePoint can hit-test the entities under the cursor.
				IPoint3D screenPoint = GetSnapPoint(e.Location.X, e.Location.Y);
				UpdateMousePoint(new System.Windows.Point (e.Location.X, e.Location.Y), 
					screenPoint);
			}
		}

		protected override JigBase GetJigBase()
		{
			if (polylineJig == null)
				polylineJig = new GALVENO.JIG.PolylineJig(HandlerController.Viewport);

			return polylineJig;
		}

		protected override void UpdateJig(IPoint3D screenPoint)
		{
			base.UpdateJig(screenPoint);

			// The first point of a polyline opens the segment janet and refocuses the viewport;
			// switching to Restart stops this from repeating for later points.
			if (jigAction == GALVENO.JIG.JigInputAction.Start)
			{
				ShowSegmentJanet();
				FocusToViewport();
				jigAction = GALVENO.JIG.JigInputAction.Restart;
			}

			GetJigBase().UpdateJigOnMove(screenPoint);
			GetJigBase().UpdateJigGeometry(screenPoint);
		}

		protected override void OnViewportKeyDown(object sender, KeyEventArgs e)
		{
			base.OnViewportKeyDown(sender, e);

			// ESC goes to EndAction, where GetJigActionState decides whether the current polyline
			// is created or the handler finishes.
			if (e.KeyValue == 27) // 27 is the value of ESC
				EndAction();
		}

		protected override void OnJigSegmentChanged(object sender, EventArgs<SegmentType> e)
		{
			if (GetJigBase() != null)
			{
				// Copies the chosen segment type into the jig and gives focus back to the viewport
				// so that keys keep reaching OnViewportKeyDown.
				GetJigBase().JIGSegmentType = e.Data;
				FocusToViewport();
			}
		}

		/// <summary>
		/// CreateStartNode returns this value when the hit geometry is a region; true marks the
		/// click as used, and the caller then skips both sharing and its own jig update.
		/// </summary>
		protected virtual bool CreateNodeOnRegion()
		{
			return true;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// User click to create a new polyline, or share an existing line.
		/// </summary>
		/// <param name="location">location of the click point</param>
		/// <param name="screenPoint">the IPoint3D of the click point</param>
		protected virtual void UpdateMousePoint(System.Windows.Point location, IPoint3D screenPoint)
		{
			ActionFilter actionFilter = GetActionFilters();
			// Snapping to existing entities is tried only for the first point of a polyline.
			if (jigAction == GALVENO.JIG.JigInputAction.Start)
			{
				// find whether any geometry lines exists
				int[] indexList = HandlerController.Viewport.GetAllEntitiesUnderMouseCursor(location);
				if (indexList.Length > 0)
				{
					// Start-node snapping is tried first; if it returns false and the FB bit is
					// set, the same hit list is offered to ShareExistingLine.
					if (((actionFilter & ActionFilter.FA) == ActionFilter.FA) && CreateStartNode(screenPoint, indexList))
						return;
					else if (((actionFilter & ActionFilter.FB) == ActionFilter.FB) && ShareExistingLine(indexList))
						return;
				}
			}

			// Reached when nothing was hit, when neither attempt used the click, or when a
			// polyline is already in progress.
			if ((actionFilter & ActionFilter.FA) == ActionFilter.FA)
			{
				UpdateJig(screenPoint);

				// Once enough points have been entered, EndAction finishes the polyline without
				// any further user action.
				if (IsInputCountSufficent())
					EndAction();
			}
		}

        /// <summary>
        /// Consider the jig point if forced to join region or polyline.
        /// </summary>
        /// <param name="screenPoint">JIG point</param>
        /// <param name="indexList">IDrawEntity List</param>
        /// <returns>Result of creating node</returns>
        private bool CreateStartNode(IPoint3D screenPoint, int[] indexList)
        {
            // Entities are checked in hit order. The first one whose geometry is a point, a
            // polyline the click can be placed on, or a region decides the result; a point returns
            // false, so the caller goes on to sharing or a free jig update.
            foreach (int index in indexList)
            {
                IDrawEntity entity = HandlerController.Viewport.GetDrawEntity(index);
                if (entity != null)
                {
                    IGeometryElementBase geometryElement = entity.DataElement as IGeometryElementBase;
                    if (geometryElement != null)
                    {
                        IPoint3D point = geometryElement.Geometry as IPoint3D;
                        if (point != null)
                        {
                            screenPoint = point;
                            return false;
                        }
                        else
                        {
                            IPolyLine3D polyline = geometryElement.Geometry as IPolyLine3D;
                            if (polyline != null)
                            {
                                double relativePos = 0.0;
                                // GetRelativePosition gives the position of the click along the
                                // polyline, for example 0.5 for a click halfway along. On success
                                // the jig starts at a PointOnLine bound to that polyline.
                                if (GeomOperation.GetRelativePosition(polyline, screenPoint, out relativePos))
                                {
                                    screenPoint = new PointOnLine(polyline, relativePos);
                                    UpdateJig(screenPoint);
                                    return true;                                    
                                }
                            }
                        }

                        // Reached only when the geometry is neither a point nor a polyline the
                        // click could be placed on.
                        if (geometryElement.Geometry is IRegion3D)
                            return CreateNodeOnRegion();
                    }
                }
            }

            return false;
        }
		
		/// <summary>
		/// Shares an existing polyline under the mouse cursor.
		/// </summary>
		/// <param name="indexList">list of the entity under the mouse cursor</param>
		private bool ShareExistingLine(int[] indexList)
		{
            if (indexList.Length > 0)
            {
                foreach (int index in indexList)
                {
                    // Only the first non-null entity is examined: if it has no polyline geometry,
                    // the method returns false without trying later entities.
                    IDrawEntity entity = HandlerController.Viewport.GetDrawEntity(index);
                    if (entity != null)
                    {
                        IGeometryElementBase geometryElement = entity.DataElement as IGeometryElementBase;
                        if (geometryElement == null)
                            return false;
                        IPolyLine3D polyline = geometryElement.Geometry as IPolyLine3D;
                        if (polyline == null)
                            return false;

                        // The picked polyline goes to CreateObject with the share-existing
                        // strategy type, so no jig input is needed.
                        ElementBase dataModel = CreateObject(polyline as ElementBase, 
                            PolylineStrategy.PolylineStrategyTypes.ShareExistingPolylineStrategy);
                        if (dataModel == null)
                            return false;
                        // Success notifies observers but, unlike EndAction, neither restarts the
                        // action nor changes the jig state, which stays at Start.
                        HandlerController.ObjectCreated(dataModel);
                        HandlerController.NotifyDataModel();
                        FocusToViewport();
                        return true;
                    }
                }
            }

            return false;
		}

		private void OnPointJanetKeyDown(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
