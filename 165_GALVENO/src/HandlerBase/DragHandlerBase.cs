/*
 * Lets the user drag point-like model elements in the viewport with the left mouse button.
 * Initialize arms the handler by subscribing to viewport events once a point geometry is found
 * under the cursor. After that, mouse down collects the elements under the cursor and records a
 * grab point, mouse move switches to the dragged state, and mouse up adds the snapped release
 * point, turns the two points into a displacement and applies it to each element. The private
 * dragHandlerState field gates every mouse handler, so these steps only take effect in that order.
 * Sliders are handled apart: MoveSlider moves them along their line and snaps them to their step
 * value, and they report through OnSliderMove and OnSliderKeyUp instead of being displaced on
 * release.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using GALVENO.JIG;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Drags nodes, nodes on lines, nodes on regions and sliders, using the inherited
    /// ManipulateList and InputPoints to hold the picked items and the grab and release points of
    /// one drag.
    /// </summary>
    public class DragHandlerBase : GeometryManipulationHandler
    {
        public DragHandlerBase(IHandlerController handlerController, IContainerStorage containerStorage, IViewport viewport)
            : base(handlerController, containerStorage, viewport)
        {
            // None means not armed: OnViewportMouseDown ignores presses until Initialize has moved
            // the state to Initialized.
            dragHandlerState = DragHandlerState.None;
        }

        public override void Execute()
        {
            base.Execute();
        }

        public override void EndAction()
        {
            base.EndAction();
            CloseJanet();
            // The state is left at None here, but OnViewPortMouseUp sets it to Initialized right
            // after calling EndAction, so the handler stays armed for the next drag.
            dragHandlerState = DragHandlerState.None;
        }

        public override void CancelAction()
        {
            CloseJanet();
            dragHandlerState = DragHandlerState.None;
        }

        /// <summary>
        /// Arms the handler for the first point geometry under the cursor. Right clicks and empty
        /// spots are ignored. ShowJanet is called for each geometry element visited, and the loop
        /// returns at the first one whose geometry is an IPoint3D, so Subscribe runs at most once
        /// per call. If no point geometry is found, the state stays as it was.
        /// </summary>
        public void Initialize(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }
            List<IDrawEntity> entities = GetAllEntitiesUnderMouseCursor(new Point(e.Location.X, e.Location.Y));
            if (entities.Count == 0)
            {
                return;
            }
            foreach (IDrawEntity entity in entities)
            {
                IGeometryElementBase geometryElement = entity.DataElement as IGeometryElementBase;
                if (geometryElement != null)
                {
                    ShowJanet(geometryElement as ElementBase);
                    if (geometryElement.Geometry is IPoint3D)
                    {
                        Subscribe();
                        dragHandlerState = DragHandlerState.Initialized;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for elements without geometry and for types MoveElement does not handle.
        /// After a successful move, the geometry object raises NotifyAllChanges so the new position
        /// is announced.
        /// </summary>
        protected virtual bool MoveElementBase(ElementBase elementBase, Vector3D displacement)
        {
            IGeometryElementBase geometryElementBase = elementBase as IGeometryElementBase;
            if (geometryElementBase == null)
            {
                return false;
            }
            if (MoveElement(elementBase, displacement))
            {
                geometryElementBase.Geometry.NotifyAllChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dimensions are only built when no uncoiled presenter is active; with one active,
        /// UpdateJig moves sliders instead.
        /// </summary>
        protected virtual void CreateDimensionBase()
        {
            if (GetUncoiledPresenter() != null)
            {
                return;
            }
            foreach (ElementBase geometry in ManipulateList)
            {
                CreateDimension(geometry);
            }
        }

        /// <summary>
        /// Stretches the dimension made by CreateDefaultDimension to the mouse point when
        /// createFlag is set. It then moves sliders live, but only once a grab point was recorded
        /// and an uncoiled presenter is active.
        /// </summary>
        protected override void UpdateJig(IPoint3D mousePoint, List<IModelItem> manipulateList)
        {
            if (createFlag)
            {
                dimensionJig.UpdateEndPosition(mousePoint);
            }
            if (InputPoints.Count <= 0)
            {
                return;
            }
            if (GetUncoiledPresenter() == null)
            {
                return;
            }
            MoveSlider(manipulateList, mousePoint);
        }

        /// <summary>
        /// One drag is defined by two input points: the grab point from mouse down and the release
        /// point from mouse up.
        /// </summary>
        protected override int GetInputPointCount()
        {
            return 2;
        }

        protected override IList<IModelItem> ManipulateGeometry(List<IModelItem> geometryList)
        {
            // Anything other than exactly two points returns null. Mouse down can record more than
            // one point when several picked items have point geometry, and in that case nothing is
            // moved.
            if (InputPoints.Count != 2)
            {
                return null;
            }

            // The displacement is the release point minus the grab point; for a grab at (1,2,0)
            // and a release at (4,6,0) it is (3,4,0), with magnitude 5.
            Vector3D displacement = GeomOperation.Subtract(InputPoints[1], InputPoints[0]);

            // A click without movement gives a zero vector and returns null, so OnViewPortMouseUp
            // sends no data model notification.
            if (displacement.Magnitude.IsZero())
            {
                return null;
            }

            List<IModelItem> result = new List<IModelItem>();
            foreach (IModelItem ele in geometryList)
            {
                // Only elements whose move succeeded are returned. A non-ElementBase entry becomes
                // null in the cast and is rejected by MoveElementBase.
                if (MoveElementBase(ele as ElementBase, displacement))
                {
                    result.Add(ele);
                }
            }
            return result;
        }

        protected override void EndJig()
        {
            // The reused dimension jig is cleared and createFlag is reset so UpdateJig stops
            // stretching it, before the JigManipulater instance ends the viewport jig.
            if (dimensionJig != null)
            {
                dimensionJig.ClearJig();
                createFlag = false;
            }
            JigManipulater.GetInstance().EndJig(HandlerController.Viewport);
        }

        /// <summary>
        /// Collects the data elements of the given draw entities, skipping entities whose data
        /// element is not an IModelItem.
        /// </summary>
        protected IList<IModelItem> GetSeletedEntities(IList<IDrawEntity> drawEntities)
        {
            IList<IModelItem> seletedEntitys = new List<IModelItem>();
            foreach (var item in drawEntities)
            {
                var seletedEntity = item.DataElement as IModelItem;
                if (seletedEntity == null)
                    continue;
                seletedEntitys.Add(seletedEntity);
            }
            return seletedEntitys;
        }

        protected override void OnViewportKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            base.OnViewportKeyDown(sender, e);
        }

        protected override void OnViewportMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moves are ignored until a mouse down has landed on an object. The first move turns
            // MouseDownOnObject into Dragged, and mouse up requires Dragged before it moves
            // anything.
            if (dragHandlerState == DragHandlerState.MouseDownOnObject
                || dragHandlerState == DragHandlerState.Dragged)
            {
                dragHandlerState = DragHandlerState.Dragged;
                base.OnViewportMouseMove(sender, e);
                UpdateJanetPosition(e.Location.X, e.Location.Y);
            }
        }

        protected override void OnViewPortMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (dragHandlerState == DragHandlerState.Dragged)
            {
                // The snapped cursor position becomes InputPoints[1], next to the grab point
                // recorded on mouse down.
                InputPoints.Add(GetSnapPoint(e.Location.X, e.Location.Y));
                IList<IModelItem> result = ManipulateGeometry(ManipulateList);
                if (result != null && result.Count > 0)
                {
                    HandlerController.NotifyDataModel();
                }
                EndAction();
            }
            // This runs for every mouse up, including a plain click with no drag: the state
            // returns to Initialized, and the picked items, points and jig are cleared so the next
            // press starts fresh.
            dragHandlerState = DragHandlerState.Initialized;
            ManipulateList.Clear();
            InputPoints.Clear();
            EndJig();
        }

        protected override void OnViewportMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any button other than left closes the Janet and aborts. A left press only counts
            // once Initialize has armed the handler.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                CloseJanet();
                return;
            }
            if (dragHandlerState != DragHandlerState.Initialized)
            {
                return;
            }
            ManipulateList.Clear();
            // The list is rebuilt from every entity under the cursor; a data element that is not
            // an IModelItem is added as null.
            List<IDrawEntity> entites = GetAllEntitiesUnderMouseCursor(new Point(e.Location.X, e.Location.Y));
            foreach (IDrawEntity entity in entites)
            {
                ManipulateList.Add(entity.DataElement as IModelItem);
            }
            // Nothing under the cursor leaves the state at Initialized, so the following move and
            // up events do nothing.
            if (ManipulateList.Count == 0)
            {
                return;
            }
            dragHandlerState = DragHandlerState.MouseDownOnObject;

            // Each item with a point becomes a grab point. The first item for which ShowJanet
            // succeeds gets its dimensions created and ends the search. If none succeeds, the
            // Janet is closed while the state stays MouseDownOnObject and the recorded points
            // remain.
            foreach (IModelItem item in ManipulateList)
            {
                IPoint3D geo = GetGeometryPoint(item);

                if (geo != null)
                {
                    InputPoints.Add(geo);
                    if (ShowJanet(item))
                    {
                        CreateDimensionBase();
                        return;
                    }
                }
            }
            CloseJanet();
        }

        /// <summary>
        /// Uses the item's uncoiled counterpart when the active presenter provides one. Returns the
        /// geometry as a point, or null when the item has no point geometry.
        /// </summary>
        protected IPoint3D GetGeometryPoint(IModelItem elementBase)
        {
            IModelItem uncoiledObject = GetUncoiledObject(elementBase);
            if (uncoiledObject != null)
            {
                elementBase = uncoiledObject;
            }
            IGeometryElementBase geometryElement = elementBase as IGeometryElementBase;
            if (geometryElement == null)
            {
                return null;
            }
            return geometryElement.Geometry as IPoint3D;
        }

        protected void ShowJanet(System.Windows.Point location)
        {
        }

        protected override void ShowPartialPolylineJanet(IPolyLine3D polyline)
        {
        }

        protected List<IDrawEntity> GetAllEntitiesUnderMouseCursor(Point location)
        {
            return HandlerController.GetAllCrossingEntities(location, true);
        }

        /// <summary>
        /// One DimensionJig is created on first use with the handler's Normal and reused
        /// afterwards. createFlag tells UpdateJig that a dimension exists to stretch.
        /// </summary>
        protected void CreateDefaultDimension(IPoint3D start, IPoint3D end)
        {
            if (dimensionJig == null)
            {
                dimensionJig = new DimensionJig(HandlerController.Viewport, 1, 0.2);
                dimensionJig.Normal = Normal;
            }
            dimensionJig.CreateAlignedDimension(start, end);
            createFlag = true;
        }

        private bool MoveElement(ElementBase geometryElement, Vector3D displacement)
        {
            // Type checks run in this order and the first match wins; any other element returns
            // false and is left out of the result.
            if (geometryElement is Slider slider) return MoveElement(slider, displacement);
            if (geometryElement is NodeOnLine nodeOnLine) return MoveElement(nodeOnLine, displacement);
            if (geometryElement is NodeOnRegion nodeOnRegion) return MoveElement(nodeOnRegion, displacement);
            if (geometryElement is Node node) return MoveElement(node, displacement);
            return false;
        }

        private bool MoveElement(Slider slider, Vector3D displacement)
        {
            // The displacement is ignored here: the slider's position changes only in MoveSlider.
            // Release just reports the slider's current point through OnSliderKeyUp and always
            // counts as a successful move.
            OnSliderKeyUp?.Invoke(this, new EventArgs<IPoint3D>() { Data = slider.BasePointOnLine });
            return true;
        }

        private bool MoveElement(Node node, Vector3D displacement)
        {
            // Free nodes move by the full displacement; a node without a base point is reported as
            // not moved.
            if (node.BasePoint != null)
            {
                node.BasePoint.Move(displacement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the node has an uncoiled counterpart whose geometry is a PointOnLine, that point
        /// slides along its own line and its Position parameter is copied to the node's base point,
        /// so both stay in step. Otherwise the base point slides along its own line. A missing base
        /// point returns false.
        /// </summary>
        private bool MoveElement(NodeOnLine nodeOnLine, Vector3D displacement)
        {
            IPointOnLine basePoint = nodeOnLine.BasePointOnLine;
            if (basePoint == null)
            {
                return false;
            }
            IModelItem uncoiledObject = GetUncoiledObject(nodeOnLine);
            if (uncoiledObject != null)
            {
                IGeometryElementBase geometryElementBase = uncoiledObject as IGeometryElementBase;
                if (geometryElementBase != null)
                {
                    PointOnLine pointOnLine = geometryElementBase.Geometry as PointOnLine;
                    if (pointOnLine != null)
                    {
                        MovePointOnLine(pointOnLine, displacement);
                        pointOnLine.NotifyAllChanges();
                        basePoint.Position = pointOnLine.Position;
                        return true;
                    }
                }
            }
            MovePointOnLine(basePoint, displacement);
            return true;
        }

        private bool MoveElement(NodeOnRegion nodeOnRegion, Vector3D displacement)
        {
            // Points on a region move by the full displacement; a missing point returns false.
            IPointOnRegion basePointOnLine = nodeOnRegion.BasePointOnRegion;
            if (basePointOnLine != null)
            {
                basePointOnLine.Move(displacement);
                return true;
            }
            return false;
        }

        private void CreateDimension(ElementBase element)
        {
            // Switch cases are tested in order, so NodeOnRegion, which gets no dimension, is
            // tested before NodeOnLine and Node.
            switch (element)
            {
                case NodeOnRegion _:
                    break;
                case NodeOnLine nodeOnLine:
                    CreateDimension(nodeOnLine);
                    break;
                case Node node:
                    CreateDimension(node);
                    break;
                default:
                    break;
            }
        }

        private void CreateDimension(Node node)
        {
            if (node != null)
            {
                // Start and end are the same base point. This gives a zero-length dimension whose
                // end UpdateJig then drags to the mouse point.
                IPoint3D startPoint = node.BasePoint;
                IPoint3D endPoint = node.BasePoint;
                CreateDefaultDimension(startPoint, endPoint);
            }
        }

        private void CreateDimension(NodeOnLine nodeOnLine)
        {
            if (nodeOnLine != null)
            {
                // Measures from an end of the line segment holding the node to the node itself. No
                // dimension is made when GetDimensionStartPoint returns null.
                IPoint3D startPoint = GetDimensionStartPoint(nodeOnLine);
                if (startPoint != null)
                {
                    IPoint3D endPoint = nodeOnLine.BasePointOnLine;
                    CreateDefaultDimension(startPoint, endPoint);
                }
            }
        }

        private IPoint3D GetDimensionStartPoint(NodeOnLine nodeOnLine)
        {
            // Finds the segment at the node's position parameter on its polyline. For a line
            // segment, the reference is its start point when the position counts from the start,
            // otherwise its end point. An arc segment or a missing segment gives null.
            double position = nodeOnLine.BasePointOnLine.Position;
            double remainingLength = 0;
            int idx = 0;
            ISegment3D segment = GeomOperation.GetSegmentAtPosition(nodeOnLine.BasePointOnLine.PolyLine, position, out remainingLength, out idx);

            if (segment == null)
            {
                return null;
            }

            if (segment.SegmentType == SegmentType.Line)
            {
                if (nodeOnLine.BasePointOnLine.IsFromStart)
                {
                    return segment.StartPoint;
                }
                else
                {
                    return segment.EndPoint;
                }
            }
            return null;
        }

        private IModelItem GetUncoiledObject(IModelItem element)
        {
            // Returns null when no uncoiled presenter is active, or when it has no counterpart for
            // the element.
            IUncoiledPresenter uncoiledPresenter = GetUncoiledPresenter();

            if (uncoiledPresenter == null)
                return null;

            IModelItem uncoiledDataModelItem = uncoiledPresenter.GetUncoiledObject(element);
            if (uncoiledDataModelItem != null)
            {
                return uncoiledDataModelItem;
            }

            return null;
        }

        private IUncoiledPresenter GetUncoiledPresenter()
        {
            // The active presenter counts only if it implements IUncoiledPresenter. Dimension
            // creation, live slider moves and node-on-line moves all depend on this.
            IModelPresenter modelPresenter = HandlerController.GetActivePresenter();
            if (modelPresenter == null)
            {
                return null;
            }
            else
            {
                return modelPresenter as IUncoiledPresenter;
            }
        }

        /// <summary>
        /// Keeps the point on its polyline. A clone is moved freely, and the original then moves to
        /// the point GeomOperation.GetNearestPoint finds on the polyline. For a line from (0,0,0)
        /// to (10,0,0), a point at (2,0,0) and a displacement of (3,4,0): the clone lands at
        /// (5,4,0), the nearest point is (5,0,0), and the original moves by (3,0,0). A null point
        /// returns false.
        /// </summary>
        private bool MovePointOnLine(IPointOnLine pointOnLine, Vector3D displacement)
        {
            if (pointOnLine == null)
            {
                return false;
            }

            IPolyLine3D polylinePath = pointOnLine.PolyLine;

            IPoint3D clone = pointOnLine.Clone();
            clone.Move(displacement);

            Vector3D connectPoints = GeomOperation.Subtract(GeomOperation.GetNearestPoint(polylinePath, clone), pointOnLine);
            pointOnLine.Move(connectPoints);

            return true;
        }

        private void MoveSlider(List<IModelItem> manipulateList, IPoint3D mousePoint)
        {
            for (int i = 0; i < manipulateList.Count; i++)
            {
                Slider slider = manipulateList[i] as Slider;
                if (slider == null)
                {
                    continue;
                }

                // The slider is asked to move toward the mouse only when it is not already at the
                // mouse point.
                Vector3D disp = GeomOperation.Subtract(mousePoint, slider.BasePointOnLine);

                if (disp.Magnitude.IsGreater(0))
                {
                    double oldValue = slider.BasePointOnLine.Position;
                    // The cast yields null when the base point is not a PointOnLine, and
                    // MovePointOnLine then returns false without moving it.
                    if (MovePointOnLine(slider.BasePointOnLine as PointOnLine, disp))
                    {
                        // snap step value work
                        if (slider.StepValue.IsGreater(0) && slider.StepValue.IsLesser(1.0))
                        {
                            // Rounds the position parameter to the nearest multiple of the step.
                            // With step 0.25, position 0.6 gives mod 0.1, which is not above
                            // 0.125, so it rounds down to 0.5. Position 0.7 gives mod 0.2, so 0.05
                            // is added to reach 0.75.
                            double mod = slider.BasePointOnLine.Position % slider.StepValue;
                            if (mod.IsGreater(slider.StepValue / 2))
                            {
                                mod = slider.StepValue - mod;
                                slider.BasePointOnLine.Position = slider.BasePointOnLine.Position + mod;
                            }
                            else
                            {
                                slider.BasePointOnLine.Position = slider.BasePointOnLine.Position - mod;
                            }
                        }
                        // inform model presenter only if position was changed
                        if (!oldValue.IsEqual(slider.BasePointOnLine.Position))
                        {
                            (slider.BasePointOnLine as ElementBase).NotifyAllChanges();
                        }
                        // Raised after every successful slide, even when snapping left the
                        // position unchanged.
                        OnSliderMove?.Invoke(this, new EventArgs<IPoint3D>() { Data = slider.BasePointOnLine });

                    }

                    // Reported to the controller whenever the slider was away from the mouse
                    // point, even if its base point could not be moved.
                    HandlerController.ChangeInfo(slider.BasePointOnLine);
                }
            }
        }

        /// <summary>
        /// Gates the mouse handlers: None, then Initialized after Initialize, MouseDownOnObject
        /// after a left press on an item, and Dragged after the first move.
        /// </summary>
        private DragHandlerState dragHandlerState;

        /// <summary>
        /// Created lazily by CreateDefaultDimension and kept for the handler's lifetime.
        /// </summary>
        private DimensionJig dimensionJig;

        /// <summary>
        /// Set when a dimension has been created and cleared in EndJig; UpdateJig stretches the
        /// dimension only while it is set.
        /// </summary>
        private bool createFlag;

        /// <summary>
        /// Raised on release for each dragged slider, carrying the slider's point on its line.
        /// </summary>
        public event EventHandler<EventArgs<IPoint3D>> OnSliderKeyUp;

        /// <summary>
        /// Raised while dragging each time a slider has slid along its line.
        /// </summary>
        public event EventHandler<EventArgs<IPoint3D>> OnSliderMove;
    }

    /// <summary>
    /// Event arguments that carry a single value of type T in Data.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public T Data { get; set; }
    }
}
