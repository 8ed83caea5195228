/*
 * Base handler for interactive region input. Each left click is snapped and either shares an
 * existing region under the cursor, when the FB bit of the action filter is set, or is fed to a
 * RegionJig, when the FA bit is set. In EndAction, GetJigActionState gives the next state: on
 * Start it tries to turn the jig's region into a data model with nodes along its outline, and on
 * End it completes the handler. When no valid region can be created, ContinueRegionInput decides
 * whether input goes on or the jig is ended and restarted.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using RegionStrategy = CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.JIG;

using SegmentType = CI.Geometry3D.SegmentType;

namespace GALVENO.HandlerBase
{
	/// <summary>
	/// Derived handlers supply the action filter and may override selection priority.
	/// </summary>
	public abstract class RegionHandlerBase : GeometryInputHandler
	{
		#region Private Fields

		/// <summary>
		/// A RegionJig created lazily and reused for the life of the handler; CreateDataModel and
		/// ContinueRegionInput cast it back to RegionJig.
		/// </summary>
		private GALVENO.JIG.JigBase jigBase = null;
		/// <summary>
		/// Start until the first jig point and Restart after it; EndAction replaces it with the
		/// result of GetJigActionState.
		/// </summary>
		private GALVENO.JIG.JigInputAction jigAction = JigInputAction.Start;
		#endregion

		#region Constructor

		protected abstract ActionFilter GetActionFilters();

		public RegionHandlerBase(IHandlerController handlerController) : base(handlerController)
		{
		}

		public RegionHandlerBase(IHandlerController handlerController,
			IContainerStorage containerStorage) : base(handlerController, containerStorage)
		{
		}

		#endregion

		#region Public Methods | IActionBase

		public override void Execute()
		{
			jigAction = JigInputAction.Start;

			SetSelectionPriority(true);

			base.Execute(); // exucute the function in GeometryInputHandler base handler class
		}

		public override void EndAction()
		{
			jigAction = GetJigActionState(jigAction);

			if (jigAction == JigInputAction.Start)
			{
				// A valid region is created and the jig restarted. Otherwise ContinueRegionInput
				// runs, and only when it accepts the input does the method return without
				// restarting. For example, with only two points the outline is empty,
				// ContinueRegionInput ends the jig and returns false, and the action restarts.
				if (!CreateDataModel() && ContinueRegionInput())
					return;
				
				GetJigBase().OnJigEnd();
				RestartAction();
			}
			else if (jigAction == JigInputAction.End)
			{
				// Notify the action handler successfully complete
				HandlerController.NotifyOnComplete(true);
				// Selection priority is dropped only on the End path, as the counterpart of
				// raising it in Execute.
				SetSelectionPriority(false);
				base.EndAction();
			}
		}

		public override void CancelAction()
		{
			SetSelectionPriority(false);

			base.CancelAction();
			GetJigBase().OnJigEnd();

			// Notify the action handler successfully complete
			HandlerController.NotifyOnComplete(true);
		}

		#endregion

		#region Protected Visitors

		protected virtual void SetSelectionPriority(bool selectable) { }

		#endregion

		#region Protected Methods

		protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
		{
			base.OnViewportMouseDown(sender, e);

			if (e.Button == MouseButtons.Left)
			{
				// Get the point from snapped node point, bar axis, region edge border, or freedom input point
				IPoint3D snapPoint = GetSnapPoint(e.Location.X, e.Location.Y);
				UpdateMousePoint(new System.Windows.Point (e.Location.X, e.Location.Y), snapPoint);
			}
		}

		protected override void UpdateJig(IPoint3D screenPoint)
		{
			base.UpdateJig(screenPoint);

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

			if (e.KeyValue == 27) // 27 is the value of ESC
				EndAction();
		}

		protected override void OnJigSegmentChanged(object sender, EventArgs<SegmentType> e)
		{
			if (GetJigBase() != null)
			{
				GetJigBase().JIGSegmentType = e.Data;
				FocusToViewport();
			}
		}

		#endregion

		#region Private Methods

		protected override JigBase GetJigBase()
		{
			if (jigBase == null)
				jigBase = new GALVENO.JIG.RegionJig(HandlerController.Viewport);

			return jigBase;
		}

		/// <summary>
		/// Update the moved point.
		/// </summary>
		/// <param name="mouseLocation">location of the click point</param>
		/// <param name="screenPoint">the IPoint3D of the click point</param>
		private void UpdateMousePoint(System.Windows.Point mouseLocation, IPoint3D screenPoint)
		{
			ActionFilter actionFilter = GetActionFilters();

			// Sharing is tried only for the first click, and only when the FB bit is set.
			if (jigAction == JigInputAction.Start && (actionFilter & ActionFilter.FB) == ActionFilter.FB)
			{
				int[] indexList = HandlerController.Viewport.GetAllEntitiesUnderMouseCursor(
					new System.Windows.Point(mouseLocation.X, mouseLocation.Y));

				if (indexList.Length > 0)
				{
					if (ShareExistingRegion(indexList))
						return;
				}
			}

			// A click not used by sharing goes to the jig when the FA bit is set; once
			// IsInputCountSufficent reports enough points, EndAction finishes the region.
			if ((actionFilter & ActionFilter.FA) == ActionFilter.FA)
			{
				UpdateJig(screenPoint);

				if (IsInputCountSufficent())
					EndAction();
			}
		}

		private bool ShareExistingRegion(int[] indexList)
		{
			if (indexList.Length > 0)
			{
				// Only the first non-null entity is considered; if it is not a region element, the
				// search ends with false.
				foreach (int index in indexList)
				{
					IDrawEntity entity = HandlerController.Viewport.GetDrawEntity(index);
					if (entity != null)
					{
						IGeometryElementBase geometryElement = entity.DataElement as IGeometryElementBase;
						if (geometryElement == null)
							return false;

						IRegion3D region = geometryElement.Geometry as IRegion3D;
						if (region == null)
							return false;

						// The picked element is stored before CreateObject, so it stays set even
						// when creation fails.
						SelectedDataElement = geometryElement as ElementBase;

						// CreateObject with the share-existing strategy builds the new object from
						// the picked region; the action then restarts for the next input.
						ElementBase obj = CreateObject(region as ElementBase,
							RegionStrategy.RegionStrategyTypes.ShareExistingRegionStrategy);
						if (obj == null)
							return false;
						HandlerController.ObjectCreated(obj);
						HandlerController.NotifyDataModel();

						RestartAction();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Set only by ShareExistingRegion and never cleared in this class.
		/// </summary>
		protected ElementBase SelectedDataElement { get; set; }

		/// <summary>
		/// Continute inputing region
		/// </summary>
		/// <returns>true if user successfully create a region, otherwise, false</returns>
		private bool ContinueRegionInput()
		{
			RegionJig regionJig = GetJigBase() as RegionJig;

			if (regionJig.BaseRegion.Outline.Count == 0) // #INPUT only two points, no valid region.
			{
				regionJig.OnJigEnd();

				FocusToViewport();
				HandlerController.Viewport.Invalidate();
				// Returning false makes EndAction end the jig again and restart the action.
				return false;
			}
			else if (regionJig.AcceptInput()) // #INPUT AcceptVertex
			{
				// When AcceptInput returns true the jig is ended, but EndAction then returns
				// without calling RestartAction.
				regionJig.OnJigEnd();
				FocusToViewport();

				HandlerController.Viewport.Invalidate();
				return true;
			}

			// When neither case applies the jig is left as it is, and EndAction then ends and
			// restarts it.
			return false;
		}

		private bool CreateDataModel()
		{
			RegionJig regionJig = GetJigBase() as RegionJig;
			if (regionJig == null)
				return false;
			if (!regionJig.IsValidInput()) // #INPUT too few points or too small region
				return false;

			// The jig's region goes through CreateObject; if the result is not a geometry element
			// with a region, the jig is left untouched and false is returned.
			ElementBase obj = CreateObject(regionJig.BaseRegion as ElementBase);

			IGeometryElementBase geometryElement = obj as IGeometryElementBase;
			if (geometryElement == null)
				return false;
			IRegion3D region = geometryElement.Geometry as IRegion3D;
			if (region == null)
				return false;

			// The region and the nodes along its outline are added only once a valid object
			// exists; observers, the data model and the viewport are refreshed afterwards.
			AddRegionToContainer(region);
			CreateNodes(region.Outline);
			
			// Notify the observer for created object.
			HandlerController.ObjectCreated(obj);

			HandlerController.NotifyDataModel();

			HandlerController.Viewport.Invalidate();

			regionJig.OnJigEnd();
			FocusToViewport();

			return true;
		}

		private void OnPointJanetKeyDown(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
