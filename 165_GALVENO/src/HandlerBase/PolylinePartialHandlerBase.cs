/*
 * Base handler that creates polylines in two ways: by free input on a picked region, or as a part
 * of an existing polyline. In the Start state a left click first looks for a crossing polyline or
 * region. A polyline opens the partial-polyline janet and moves the state to End. A region is kept
 * in SelectedDataElement, and later clicks are placed onto its plane before they reach the jig.
 * Closing the partial janet builds the partial polyline, creates nodes where it starts or ends
 * inside the path, and restarts input; canCreateJig blocks clicks after a share or a creation
 * until ESC or Execute sets it again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using SegmentType = CI.Geometry3D.SegmentType;

using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.JIG;
using CI.GraphicModel.Strategy;
using PolylineStrategy = CI.GraphicModel.Strategy.PolylineStrategy;

namespace GALVENO.HandlerBase
{
	/// <summary>
	/// There is no action filter here; what happens to a click depends on what lies under the
	/// cursor.
	/// </summary>
	public abstract class PolylinePartialHandlerBase : GeometryInputHandler
	{
		private GALVENO.JIG.JigBase polylineJig = null;

		/// <summary>
		/// Start before any point, Restart after the first jig point, and End once a polyline to
		/// share from has been picked.
		/// </summary>
		private GALVENO.JIG.JigInputAction jigAction = JigInputAction.Start;

		/// <summary>
		/// Cleared after a polyline is picked for sharing or a drawn polyline is created; while it
		/// is false, mouse clicks are ignored.
		/// </summary>
		private bool canCreateJig;

		#region Properties

		/// <summary>
		/// The data element of the last crossing region or polyline that was picked. Free points
		/// are placed on it when it is a region, and a partial polyline is cut from it when it is a
		/// polyline.
		/// </summary>
		protected object SelectedDataElement { get; set; }

		#endregion

		#region Constructor

		public PolylinePartialHandlerBase(IHandlerController handlerController)
			: base(handlerController)
		{ }

		public PolylinePartialHandlerBase(IHandlerController handlerController,
			IContainerStorage containerStorage)
			: base(handlerController, containerStorage)
		{ }

		#endregion

		#region Public Methods | IActionBase

		public override void Execute()
		{
			canCreateJig = true;
			jigAction = JigInputAction.Start;
			CanShowPointJanet();
			this.SetSelectionPriority(true);
			base.Execute();
		}

		public override void EndAction()
		{
			jigAction = GetJigActionState(jigAction);

			if (jigAction == JigInputAction.Start)
			{
				IPolyLine3D polyline = (GetJigBase() as GALVENO.JIG.PolylineJig).Polyline;
				ElementBase dataModel = CreateObject(polyline as ElementBase);

				if (dataModel != null)
				{
					CreateNodes(polyline);
					AddPolylineToContainer(polyline);
					// Subscribes this handler to property changes of the new model through the
					// weak event manager.
					WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(dataModel, this);

					// Notify the observer for created object.
					HandlerController.ObjectCreated(dataModel);

					// Notify the handler controller for data model change.
					this.HandlerController.NotifyDataModel();
				}

				// The janet is closed and canCreateJig is cleared whether or not a model was
				// created, so clicks are ignored until canCreateJig is set again.
				CloseJanet();
				canCreateJig = false;
				GetJigBase().OnJigEnd();
				RestartAction();
			}
			else if (jigAction == JigInputAction.End)
			{
				CloseJanet();

				// Notify the action handler successfully complete
				this.HandlerController.NotifyOnComplete(true);
				SetSelectionPriority(false);
				base.EndAction();
				// The picked element is cleared only when the handler finishes or is cancelled, so
				// it survives the restarts between polylines.
				SelectedDataElement = null;
			}
		}

		public override void CancelAction()
		{
			SetSelectionPriority(false);

			base.CancelAction();
			GetJigBase().OnJigEnd();
			CloseJanet();

			// Notify the action handler successfully complete
			this.HandlerController.NotifyOnComplete(true);
			SelectedDataElement = null;
		}

		#endregion

		#region Protected Visitors

		/// <summary>
		/// Subclasses may override this to add their own conditions for accepting clicks.
		/// </summary>
		protected virtual bool CanCreateJig()
		{
			return canCreateJig;
		}

		protected virtual void SetSelectionPriority(bool selectable) { }

		#endregion

		#region Protected Methods

		protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
		{
			base.OnViewportMouseDown(sender, e);

			if (!CanCreateJig())
				return;

			if (e.Button == MouseButtons.Left)
			{
				// Test sharing a polyline only when JIG has not started.
				if (jigAction == JigInputAction.Start)
				{
					List<IDrawEntity> drawEntites = HandlerController.GetAllCrossingEntities(
						new System.Windows.Point(e.Location.X, e.Location.Y), true);

					// A picked polyline uses up the click. A picked region only updates
					// SelectedDataElement, and the same click goes on as a point on that region.
					if (ShareExistingLine(drawEntites))
						return;
				}

				IPoint3D point = GetSnapPoint(e.Location.X, e.Location.Y);

				// With no region selected this returns null and the click is dropped, so free
				// input cannot start until a region has been picked.
				IPointOnRegion pointOnRegion = GetPointOnRegion(point);
				if (pointOnRegion != null)
					UpdateJig(pointOnRegion);
			}
		}

		/// <summary>
		/// Snap the point onto region
		/// </summary>
		/// <param name="screenPoint">point on screen</param>
		/// <returns>PointOnRegion</returns>
		protected IPointOnRegion GetPointOnRegion(IPoint3D screenPoint)
		{
			if (SelectedDataElement == null)
				return null;

			IGeometryElementBase selectedGeometryElement = SelectedDataElement as IGeometryElementBase;
			if (selectedGeometryElement == null)
				return null;
			IRegion3D region = selectedGeometryElement.Geometry as IRegion3D;
			if (region == null)
				return null;

			// The snapped point is placed on the region using the plane that GetMatrixPlane builds
			// for it.
			return GeomOperation.GetPointOnRegion(GeomOperation.GetMatrixPlane(region), region, screenPoint);
		}

		protected override void UpdateJig(IPoint3D screenPoint)
		{
			base.UpdateJig(screenPoint);

			// The first point opens the segment janet once; switching to Restart prevents a
			// repeat.
			if (jigAction == GALVENO.JIG.JigInputAction.Start)
			{
				ShowSegmentJanet();
				FocusToViewport();
				jigAction = GALVENO.JIG.JigInputAction.Restart;
			}

			// Unlike the other handlers here, only UpdateJigGeometry is called, not
			// UpdateJigOnMove.
			GetJigBase().UpdateJigGeometry(screenPoint);
		}

		protected override void OnViewportKeyDown(object sender, KeyEventArgs e)
		{
			base.OnViewportKeyDown(sender, e);

			if (e.KeyValue == 27) // 27 is the value of ESC
			{
				// An ESC after a share or creation only turns clicks back on; an ESC while clicks
				// are enabled ends the action through EndAction.
				if (canCreateJig) // Terminate this action
					EndAction();
				else
					canCreateJig = true;
			}
		}

		protected override void OnJigSegmentChanged(object sender, EventArgs<SegmentType> e)
		{
			GetJigBase().JIGSegmentType = e.Data;
			FocusToViewport();
		}

		/// <summary>
		/// Returns the geometry only when the element is an ElementBase whose geometry is a region
		/// or a polyline; null, other objects and other geometries give null.
		/// </summary>
		protected virtual ElementBase GetGeometryFromElement(object elementBase)
		{
			if (elementBase == null || !(elementBase is CI.DataModel.ElementBase))
				return null;

			IGeometryElementBase geometryElement = elementBase as IGeometryElementBase;
			if (geometryElement == null)
				return null;

			if (geometryElement.Geometry is IRegion3D)
				return geometryElement.Geometry;

			if (geometryElement.Geometry is IPolyLine3D)
				return geometryElement.Geometry;

			return null;
		}
		
		protected override void OnPartialJanetClose(object sender, EventArgs<IPolyLine3D> e)
		{
			base.OnPartialJanetClose(sender, e);

			// An empty result from the janet creates nothing and leaves the state unchanged.
			if (e.Data.Count > 0)
			{
				IPolyLine3D polyline = e.Data;

				CreatePolylinePartial(polyline);

				// Notify the handler controller for data model change.
				HandlerController.NotifyDataModel();

				// Going back to Start means the next accepted click tests for sharing again.
				jigAction = JigInputAction.Start;
				CanShowPointJanet();
				RestartAction();
			}
		}

		#endregion

		#region Private Methods

		protected override JigBase GetJigBase()
		{
			if (polylineJig == null)
				polylineJig = new GALVENO.JIG.PolylineJig(HandlerController.Viewport);

			return polylineJig;
		}

		/// <summary>
		/// Test whether share an edge on region or polyline.
		/// </summary>
		/// <param name="drawEntites">The draw entites</param>
		/// <returns>true if an existing polyline was picked for sharing</returns>
		private bool ShareExistingLine(List<IDrawEntity> drawEntites)
		{	
			foreach (IDrawEntity drawEntity in drawEntites)
			{
				ElementBase geometryElement = GetGeometryFromElement(drawEntity.DataElement);

				if (geometryElement != null)
				{
					SelectedDataElement = drawEntity.DataElement;

					if (geometryElement is IPolyLine3D)
					{
						CloseJanet();
						jigAction = JigInputAction.End;
						ShowPartialPolylineJanet(geometryElement as IPolyLine3D);
					}
					else if (geometryElement is IRegion3D)
					{
						return false;
					}

					canCreateJig = false;
					return true;
				}
			}

			return false;
		}

		private void CreatePolylinePartial(IPolyLine3D partialPolyline)
		{
			// The path is the polyline picked earlier; if the selection is not a polyline, nothing
			// is created.
			IPolyLine3D path = GetGeometryFromElement(SelectedDataElement) as IPolyLine3D;
			if (path == null)
				return;

			int size = partialPolyline.Count;
			if (size < 1)
				return;

			double relativePosStart = 0.0;
			// Finds the relative position of the start point along the path, where 0 is the path's
			// start. Values within SameEntityAccuracy of 0 become exactly 0, so a start at the
			// path's own start needs no new node.
			GeomOperation.GetRelativePosition(path, partialPolyline[0].StartPoint, ref relativePosStart, CreationPolyline.Accuracy);
			if (Extension.IsZero(relativePosStart, Constants.SameEntityAccuracy))
				relativePosStart = 0.0;
			// For an inside start, for example 0.25, a PointOnLine at 0.25 replaces the first
			// segment's start point, and a node is created there unless one already exists.
			if (!Extension.IsZero(relativePosStart))
			{
				PointOnLine p = new PointOnLine(path, relativePosStart);
				if (!IsPointExist(p))
					CreateNode(p);
				partialPolyline[0].StartPoint = p;
			}

			double relativePosEnd = 0.0;
			GeomOperation.GetRelativePosition(path, partialPolyline[size - 1].EndPoint,
				ref relativePosEnd, CreationPolyline.Accuracy);
			// The end gets the same rule: a position within tolerance of 1, the path's end,
			// becomes exactly 1, and only other positions get a PointOnLine and a node.
			if (Extension.IsZero(relativePosEnd - 1.0, Constants.SameEntityAccuracy))
				relativePosEnd = 1.0;
			if (!Extension.IsEqual(relativePosEnd, 1.0))
			{
				PointOnLine p = new PointOnLine(path, relativePosEnd);
				if (!IsPointExist(p))
					CreateNode(p);
				partialPolyline[size - 1].EndPoint = p;
			}

			// The partial polyline is created with the share-existing strategy. Only a created
			// model is stored, listened to and announced, while the caller calls NotifyDataModel
			// either way.
			ElementBase dataModel = CreateObject(partialPolyline as ElementBase,
				PolylineStrategy.PolylineStrategyTypes.ShareExistingPolylineStrategy);
			if (dataModel != null)
			{
				AddPolylineToContainer(partialPolyline);
				WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(dataModel, this);
				HandlerController.ObjectCreated(dataModel);
			}
		}

		private void OnPointJanetKeyDown(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
