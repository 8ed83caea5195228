/*
 * Provides a shared flow for handlers that transform already selected geometry once the user
 * clicks a set number of points. Execute reads the required point count, collects the selected
 * geometry elements into ManipulateList and subscribes. Mouse moves feed snap points to a
 * PolylineJig preview, and each mouse down records a point and lowers the remaining count. When
 * that count drops below one, ManipulateGeometry runs on the collected items, the data model is
 * notified if anything changed, and EndAction runs. EndAction and CancelAction both clear the
 * lists, unsubscribe, end the jig and restore the standard view state.
 */
using GALVENO.JIG;

using CI.Geometry3D;
using CI.DataModel;

using System;
using System.Windows.Forms;
using System.Collections.Generic;


using CI.GraphicModel;

namespace GALVENO.HandlerBase
{
    public abstract class GeometryManipulationHandler : GeometryHandlerBase
    {
        /// <summary>
        /// Points still needed before ManipulateGeometry runs. Initialize sets it to 1 and Execute
        /// replaces it with GetInputPointCount.
        /// </summary>
        private int inputPointCount;
        /// <summary>
        /// Reference point for subclasses, kept current by UpdatePreviousMousePosition during mouse
        /// moves.
        /// </summary>
        private CI.Geometry3D.IPoint3D previousMousePoint;
        private PolylineJig inputJig;

        #region AbstractMethods

        /// <summary>
        /// Get the number of input points required to manipulate geometry
        /// </summary>
        /// <returns></returns>
        protected abstract int GetInputPointCount();

        /// <summary>
        /// Manipulate geometry with the given input mousePoint data
        /// </summary>
        /// <param name="geometryList"></param>
        /// <returns></returns>
        protected abstract IList<IModelItem> ManipulateGeometry(List<IModelItem> geometryList);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handlerController"></param>
        /// <param name="viewport"></param>
        public GeometryManipulationHandler(IHandlerController handlerController, IViewport viewport)
            : this(handlerController, null, viewport)
        { }

        public GeometryManipulationHandler(IHandlerController handlerController, IContainerStorage containerStorage, IViewport viewport)
            : base(handlerController, containerStorage)
        {
            // Initialize creates the point and item lists and the default Normal that the rest of
            // the handler relies on.
            Initialize();
            inputJig = new PolylineJig(viewport);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Defaults to the unit Z vector set in Initialize.
        /// </summary>
        public Vector3D Normal { get; set; }

        protected List<IPoint3D> InputPoints { get; set; }
        protected List<IModelItem> ManipulateList { get; set; }

        protected IPoint3D PreviousMousePoint
        {
            get
            {
                return previousMousePoint;
            }
        }

        #endregion

        #region public Methods

        public override void Execute()
        {
            inputPointCount = GetInputPointCount();
            // This appends to the list without clearing it; EndManipulation is where the list is
            // emptied.
            GetManipulatableElements(ManipulateList);
            ShowJanetGeomManipulation();
            Subscribe();
            base.Execute();
        }

        public override void EndAction()
        {
            EndManipulation();
            base.EndAction();
        }

        public override void CancelAction()
        {
            EndManipulation();
            base.CancelAction();
        }

        #endregion

        #region Private & Protected methods

        protected virtual void UpdateJig(IPoint3D mousePoint, List<IModelItem> manipulateList)
        {
            inputJig.UpdateJigOnMove(mousePoint);
        }

        protected virtual void EndJig()
        {
            inputJig.OnJigEnd();
            HandlerController.Viewport.Invalidate();
        }

        protected virtual void UpdateTransformationJig(PolylineJig tranformationJig, IPoint3D mousePoint)
        {
            tranformationJig.UpdateJigGeometry(mousePoint);
        }
        #endregion Private & Protected methods

        #region Event Handlers

        protected override void OnViewportKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                // Handle the ESC key.
                case 27:
                    // We're done!
                    this.EndAction();
                    break;
            }
        }

        protected override void OnViewportMouseMove(object sender, MouseEventArgs e)
        {
            UpdateSnapPointJig(new System.Windows.Point(e.Location.X, e.Location.Y));
            // Avoid working if no point get returned
            IPoint3D screenPoint = this.GetSnapPoint(e.Location.X, e.Location.Y);
            if (screenPoint == null)
                return;
            UpdateJig(screenPoint, ManipulateList);
            UpdatePreviousMousePosition(screenPoint);
        }

        /// <summary>
        /// Mouse down Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
            // With nothing collected, a click does not count as an input point; it only retries
            // collecting the current selection.
            if (ManipulateList.Count < 1)
            {
                GetManipulatableElements(ManipulateList);
                ShowJanetGeomManipulation();
                return;
            }
            // The first recorded click moves the viewport into the next-point state.
            if (HandlerController.Viewport.ViewState != ViewportState.WaitingForNextPointState)
            {
                HandlerController.Viewport.ViewState = ViewportState.WaitingForNextPointState;
            }
            IPoint3D screenPoint = this.GetSnapPoint(e.Location.X, e.Location.Y);
            UpdateInputPoint(screenPoint);
            UpdateTransformationJig(inputJig, screenPoint);
        }

        #endregion Event Handlers

        /// <summary>
        /// Add input point, and decrease input point count
        /// </summary>
        /// <param name="location"></param>
        protected void AddInputPoint(System.Windows.Point location)
        {
            // Like UpdateInputPoint, this ignores positions that give no snap point, but it never
            // triggers the manipulation, even when the count reaches zero.
            IPoint3D screenPoint = this.GetSnapPoint((int)location.X, (int)location.Y);
            if (screenPoint != null)
            {
                InputPoints.Add(screenPoint);
                inputPointCount--;
            }
        }

        /// <summary>
        /// Get manupuable elements
        /// "Elements" here mean triangle shell element, plane element, point force,Nodes is not counted
        /// </summary>
        /// <param name="manipulateList"></param>
        protected void GetManipulatableElements(List<IModelItem> manipulateList)
        {
            foreach (var entity in HandlerController.SelectedEntityList)
            {
                if (entity == null)
                    continue;
                IModelItem modelItem = entity.DataElement as IModelItem;
                if (modelItem == null)
                    continue;

                // Only items implementing IGeometryElementBase are kept; entities without a model
                // item are skipped.
                if (modelItem is IGeometryElementBase)
                {
                    manipulateList.Add(modelItem);
                }
            }
        }

        #region Privates

        private void Initialize()
        {
            inputPointCount = 1;
            InputPoints = new List<IPoint3D>();
            ManipulateList = new List<IModelItem>();
            previousMousePoint = new CI.Geometry3D.Point3D();
            Normal = new CI.Geometry3D.Vector3D(0, 0, 1);
        }

        private void OnPointJanetKeyDown(object sender, EventArgs e)
        {
        }

        private void UpdateInputPoint(IPoint3D screenPoint)
        {
            if (screenPoint != null)
            {
                InputPoints.Add(screenPoint);
                inputPointCount--;
            }

            // For example, with a required count of 2, the first click leaves 1 and the second
            // leaves 0, which runs ManipulateGeometry and ends the handler.
            if (inputPointCount < 1)
            {
                IList<IModelItem> manipulateList = this.ManipulateGeometry(this.ManipulateList);
                // The data model is notified only when the manipulation reports changed items;
                // EndAction runs either way.
                if (manipulateList != null && manipulateList.Count > 0)
                {
                    this.HandlerController.NotifyDataModel();
                }
                EndAction();
            }
        }

        private void ShowJanetGeomManipulation()
        {
            int geometryCount = this.ManipulateList.Count;
        }

        private void UpdatePreviousMousePosition(IPoint3D screenPoint)
        {
            // Index of the second-to-last required point. With 2 required points it is 0, so once
            // one point is recorded the previous point becomes InputPoints[0], or the live snap
            // point while a jig is created. With one required point the index is -1 and the value
            // never changes.
            int index = GetInputPointCount() - 2;
            if (this.InputPoints.Count > index && index > -1)
            {
                if (JigManipulater.GetInstance().IsJigCreated)
                {
                    previousMousePoint = screenPoint;
                    return;
                }
                previousMousePoint = this.InputPoints[index];
            }
        }

        private void EndManipulation()
        {
            // Clearing the lists here lets a later Execute start empty, since
            // GetManipulatableElements only appends.
            ManipulateList.Clear();
            InputPoints.Clear();
            UnSubscribe();
            EndJig();
            HandlerController.NotifyOnComplete(true);
            HandlerController.Viewport.ViewState = ViewportState.Standard;
        }
        #endregion
    }
}
