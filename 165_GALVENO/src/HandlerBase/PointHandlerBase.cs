/*
 * Base for interactive handlers that place point-based objects in the 3D view from mouse clicks. A
 * left click snaps the cursor, walks the entities under it and, by the type of each picked
 * geometry, calls an overridable CreateObjectOnElement; the first that reports success ends the
 * click. If none does and free point entry is active, a node and object are created at the snap
 * point. Flag bits from GetActionFilters decide which routes are allowed, and the objects come
 * from CreatePointObject overloads that subclasses override. Escape or cancel ends the action,
 * unsubscribes and reports completion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using PointStrategy = CI.GraphicModel.Strategy.PointStrategy;
using Unity;
using Point = System.Windows.Point;

namespace GALVENO.HandlerBase
{
	public abstract class PointHandlerBase : GeometryInputHandler
	{
		protected ElementBase ElementBase { get; set; }

		/// <summary>
		/// Set by ShowPointJanet when CanShowPointJanet allows it, cleared by ShowPointOnLineJanet;
		/// gates free point creation on click.
		/// </summary>
		private bool isPointJanetActive;

		protected abstract ActionFilter GetActionFilters();

		public PointHandlerBase(IHandlerController handlerController)
			: this(handlerController, null)
		{
		}

		public PointHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage)
			: base(handlerController, containerStorage)
		{
		}

		public override void Execute()
		{
			ShowPointJanet();
			SetSelectionPriority(selectable: true);
			base.Execute();
		}


		/// <summary>
		/// Selection priority is dropped before base cleanup, then events are unsubscribed, and
		/// completion is reported as true whichever way the action ended.
		/// </summary>
		public override void EndAction()
		{
			SetSelectionPriority(selectable: false);
			base.EndAction();
			UnSubscribe();
			base.HandlerController.NotifyOnComplete(true);
		}

		public override void CancelAction()
		{
			base.CancelAction();
			EndAction();
		}

		protected virtual void SetSelectionPriority(bool selectable)
		{
		}

		protected override void OnViewportKeyDown(object sender, KeyEventArgs e)
		{
			base.OnViewportKeyDown(sender, e);
			// Key value 27 is Escape.
			if (e.KeyValue == 27)
			{
				EndAction();
				return;
			}
			_ = e.KeyValue;
		}

		protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
		{
			base.OnViewportMouseDown(sender, e);
			if (e.Button == MouseButtons.Left)
			{
				IPoint3D snapPoint = GetSnapPoint(e.Location.X, e.Location.Y);
				IDrawEntity[] allCrossingEntities = HandlerController.GetAllCrossingEntities(new Point(e.Location.X, e.Location.Y), true);
				// Entities are tried in the order returned; ElementBase is left set to the last
				// geometry element examined, whether or not creation succeeded there.
				foreach (IDrawEntity cadObject in allCrossingEntities)
				{
					if (cadObject.DataElement is IGeometryElementBase element)
					{
						ElementBase = element as ElementBase;
						// snapPoint as Point3D gives null when the snapped point is some other
						// IPoint3D type.
						if (CallCreateObjectOnElement(element.Geometry, snapPoint as Point3D))
						{
							HandlerController.NotifyDataModel();
							FocusToViewport();
							return;
						}
					}
				}
				if (isPointJanetActive)
				{
					CreatePoint(snapPoint);
				}
			}
		}

		protected override IPoint3D UpdateMousePosition(System.Drawing.Point mousePosition)
		{
			return GetSnapPoint(mousePosition.X, mousePosition.Y);
		}

		protected virtual void ShowPointJanet()
		{
			if (CanShowPointJanet())
			{
				isPointJanetActive = true;
			}
		}

		protected virtual void ShowPointOnLineJanet(IPolyLine3D elementBase, IPoint3D mousePosition)
		{
			isPointJanetActive = false;
		}

		protected void CreateNodeOnLine(EventArgs<IPoint3D> e)
		{
			// The node is created only when no point exists there, but the object is always
			// created from the same data, and the action restarts for the next pick.
			if (!IsPointExist(e.Data))
			{
				CreateNode(e.Data as PointOnLine);
			}
			ElementBase elementBase = CreateObject(e.Data as ElementBase, null);
			HandlerController.ObjectCreated(elementBase);
			HandlerController.NotifyDataModel();
			RestartAction();
		}

		protected virtual void OnApplyPointOnLineWindow(object sender, EventArgs<IPoint3D> e)
		{
			CreateNodeOnLine(e);
			ShowPointJanet();
			FocusToViewport();
		}

		protected virtual void OnApplyPointOnRegion(object sender, EventArgs<IPoint3D> e)
		{
			if (!IsPointExist(e.Data))
			{
				CreateNode(e.Data as PointOnRegion);
			}
			// The OnRegion strategy is passed explicitly; a null result skips notification, yet
			// the window is reset and the action still restarts.
			ElementBase elementBase = CreateObject(e.Data as ElementBase, PointStrategy.PointStrategyTypes.OnRegion);
			if (elementBase != null)
			{
				HandlerController.ObjectCreated(elementBase);
				HandlerController.NotifyDataModel();
			}
			ShowPointJanet();
			FocusToViewport();
			RestartAction();
		}

		protected void CreatePoint(IPoint3D screenPoint)
		{
			// Free clicks create anything only when the FA filter bit is set.
			if (screenPoint != null && (GetActionFilters() & ActionFilter.FA) == ActionFilter.FA)
			{
				if (screenPoint != null && !IsPointExist(screenPoint))
				{
					CreateNode(screenPoint as ElementBase);
				}
				CreateStructuralObject(screenPoint as ElementBase);
				HandlerController.NotifyDataModel();
				FocusToViewport();
			}
		}

		protected override ElementBase CreateObject(ElementBase element, Enum strategyType)
		{
			if (element == null)
			{
				return null;
			}
			// A null strategyType falls back to Default; a non-null value must be a
			// PointStrategyTypes, or the unboxing cast throws InvalidCastException.
			PointStrategy.PointStrategyTypes strategyType2 = PointStrategy.PointStrategyTypes.Default;
			if (strategyType != null)
			{
				strategyType2 = (PointStrategy.PointStrategyTypes)(object)strategyType;
			}
			return CallCreatePointObject(element, strategyType2);
		}

		protected ElementBase CallCreatePointObject(ElementBase element, PointStrategy.PointStrategyTypes strategyType)
		{
			// Point-on-region and point-on-line are tested before plain IPoint3D, so an element
			// matching several interfaces reaches the more specific overload; anything else
			// returns null.
			if (element is IPointOnRegion element2)
			{
				return CreatePointObject(element2, strategyType);
			}
			if (element is IPointOnLine element3)
			{
				return CreatePointObject(element3, strategyType);
			}
			if (element is IPoint3D element4)
			{
				return CreatePointObject(element4, strategyType);
			}
			return null;
		}

		/// <summary>
		/// Subclasses override the overloads they support; any overload left as is throws when
		/// reached.
		/// </summary>
		protected virtual ElementBase CreatePointObject(IPoint3D point, PointStrategy.PointStrategyTypes strategyType)
		{
			throw new NotImplementedException("To be implemented by leaf class");
		}

		protected virtual ElementBase CreatePointObject(IPointOnLine pointOnLine, PointStrategy.PointStrategyTypes strategyType)
		{
			throw new NotImplementedException("To be implemented by leaf class");
		}

		protected virtual ElementBase CreatePointObject(IPointOnRegion pointOnRegion, PointStrategy.PointStrategyTypes strategyType)
		{
			throw new NotImplementedException("To be implemented by leaf class");
		}

		protected bool CallCreateObjectOnElement(ElementBase elementBase, Point3D mousePosition)
		{
			if (elementBase is IPointOnRegion element)
			{
				return CreateObjectOnElement(element, mousePosition);
			}
			if (elementBase is IPointOnLine element2)
			{
				return CreateObjectOnElement(element2, mousePosition);
			}
			if (elementBase is IPoint3D element3)
			{
				return CreateObjectOnElement(element3, mousePosition);
			}
			if (elementBase is IPolyLine3D element4)
			{
				return CreateObjectOnElement(element4, mousePosition);
			}
			if (elementBase is IRegion3D element5)
			{
				return CreateObjectOnElement(element5, mousePosition);
			}
			return false;
		}

		/// <summary>
		/// Point-like elements need the FB bit and create the object directly from the picked
		/// element; polylines need FC and open the point-on-line window instead; regions need FD.
		/// </summary>
		protected virtual bool CreateObjectOnElement(IPoint3D elementBase, Point3D mousePosition)
		{
			if ((GetActionFilters() & ActionFilter.FB) == ActionFilter.FB)
			{
				CreateStructuralObject(elementBase as ElementBase);
				return true;
			}
			return false;
		}

		protected virtual bool CreateObjectOnElement(IPointOnLine elementBase, Point3D mousePosition)
		{
			if ((GetActionFilters() & ActionFilter.FB) == ActionFilter.FB)
			{
				CreateStructuralObject(elementBase as ElementBase);
				return true;
			}
			return false;
		}

		protected virtual bool CreateObjectOnElement(IPointOnRegion elementBase, Point3D mousePosition)
		{
			if ((GetActionFilters() & ActionFilter.FB) == ActionFilter.FB)
			{
				CreateStructuralObject(elementBase as ElementBase);
				return true;
			}
			return false;
		}

		protected virtual bool CreateObjectOnElement(IPolyLine3D elementBase, Point3D mousePosition)
		{
			if ((GetActionFilters() & ActionFilter.FC) == ActionFilter.FC)
			{
				ShowPointOnLineJanet(elementBase, mousePosition);
				return true;
			}
			return false;
		}

		protected virtual bool CreateObjectOnElement(IRegion3D region, Point3D mousePosition)
		{
			if ((GetActionFilters() & ActionFilter.FD) == ActionFilter.FD)
			{
				// A position outside the region (tolerance 0.0001) is replaced by the nearest
				// outline point; the method returns true whenever FD is set.
				if (GeomOperation.IsPointOn(region, mousePosition, 0.0001d) == IntersectionResults.Outside)
				{
					mousePosition = GeomOperation.GetNearestPoint(region.Outline, mousePosition) as Point3D;
				}
				return true;
			}
			return false;
		}

		private void CreateStructuralObject(ElementBase elementBase)
		{
			// Uses the default strategy, passes the result to the controller and restarts the
			// action.
			ElementBase obj = CreateObject(elementBase, null);
			HandlerController.ObjectCreated(obj);
			RestartAction();
		}

		private void OnPointJanetKeyDown(object sender, EventArgs e)
		{
		}
	}
}
