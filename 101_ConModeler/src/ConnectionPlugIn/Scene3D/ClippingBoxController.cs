/*
 * Lets the user drag the faces of a clipping box in the 3D viewport, and switches the box's edit
 * mode on clicks and Escape. A left click on a manipulator starts a drag and stores the
 * manipulator, a working axis along the camera direction and the start points. Mouse moves slide
 * the manipulator along its own local X axis and move the matching clipping plane with it. Mouse
 * up writes the final position into the matching side of the clipping box wrapper and commits it,
 * and the dragging flag, manipulator and stored points are the state these handlers share.
 */
using System;
using System.Windows.Forms;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using CI.Geometry3D;
using WpfPoint = System.Windows.Point;
using SyneLin.ConnectionPresenter.Connection;
using ConModeler.ConnectionPlugIn.Service.Scene3D;

namespace ConModeler.ConnectionPlugIn.Scene3D
{
    public class ClippingBoxController
    {
        private IViewport myVieport;
        private bool dragging = false;
        /// <summary>
        /// Follows the manipulator's origin during a drag; the clipping plane and the final offset
        /// are both built from it.
        /// </summary>
        private IPoint3D referencePosition = new Point3D();
        private IPoint3D lastPos = new Point3D();
        private IPoint3D actualPosition = new Point3D();
        private IEntity manipulator;
        private Vector3D workingAxis;
        private ConnectionEditorVM myMainVM;
        private IClippingBoxService myService;

        public ClippingBoxController(IViewport viewport, ConnectionEditorVM mainVM, IClippingBoxService clippingBoxService)
        {
            myVieport = viewport;
            myVieport.OnViewportMouseDown += OnViewportMouseDown;
            myVieport.OnViewportMouseMove += OnViewportMouseMove;
            myVieport.OnViewportMouseUp += OnViewportMouseUp;
            myVieport.OnViewportKeyDown += OnViewportKeyDown;
            myMainVM = mainVM;
            myService = clippingBoxService;
        }

        /// <summary>
        /// Escape leaves edit mode but does not end a drag in progress.
        /// </summary>
        private void OnViewportKeyDown(object sender, KeyEventArgs e)
        {
            //set edit mode to off after esc pressed
            if (e.KeyCode == Keys.Escape)
            {
                myService.IsInEditMode = false;
                myMainVM.RaiseMainSceneRegenerate();
            }
        }

        private void OnViewportMouseUp(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                dragging = false;
                // The offset comes from referencePosition, which has followed every move applied
                // during the drag.
                CorrectOffset((manipulator.EntityData as ClippingBoxManipulator).Ident, referencePosition);
            }
        }

        private void OnViewportMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                // The cursor is projected into the world along the working axis, converted into
                // the manipulator's LCS, stripped of local Y and Z and converted back, so a cursor
                // at local (0.3, 0.1, -0.2) is used as (0.3, 0, 0).
                myVieport.ScreenToWorld(e.Location.X, e.Location.Y, ref actualPosition, workingAxis);
                IMatrix44 lsc = (manipulator.EntityData as ClippingBoxManipulator).LCS;
                IPoint3D lscPoint = lsc.TransformToLCS(actualPosition);
                actualPosition = lsc.TransformToGCS(new Point3D(lscPoint.X, 0, 0));
                double ofsetX = actualPosition.X - lastPos.X;
                double ofsetY = actualPosition.Y - lastPos.Y;
                double ofsetZ = actualPosition.Z - lastPos.Z;
                Vector3D vectorDifferences = new Vector3D(ofsetX, ofsetY, ofsetZ);
                // Moves of 0.001 or less are ignored without updating lastPos, so small steps add
                // up against the same start point until they pass the threshold.
                if (vectorDifferences.Magnitude > 0.001)
                {
                    manipulator.Translate(ofsetX, ofsetY, ofsetZ);
                    referencePosition.X += ofsetX;
                    referencePosition.Y += ofsetY;
                    referencePosition.Z += ofsetZ;
                    // After the translation the entity is regenerated and redrawn, and the dragged
                    // side's clipping plane is rebuilt at referencePosition with the LCS axes, so
                    // the cut follows the cursor during the drag.
                    manipulator.SetRegenMode(RegenType.TemporarilyForTranslations);
                    myVieport.EntityRegeneration();
                    myVieport.Invalidate();
                    lastPos = new Point3D(actualPosition);
                    int actPlane = GetActualPlane((manipulator.EntityData as ClippingBoxManipulator).Ident);
                    myVieport.SetClippingPlane(actPlane, new Matrix44(referencePosition, lsc.AxisX, lsc.AxisY, lsc.AxisZ));
                }
            }
        }

        private void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
            // Only left clicks in the default view action mode are handled; any other button or
            // mode leaves the drag and edit state unchanged.
            if (e.Button != MouseButtons.Left || myVieport.ViewActionMode != ViewActionMode.Default)
            {
                return;
            }
            if (dragging)
            {
                dragging = false;
            }
            var entitiesUnderMouse = myVieport.GetEntityUnderMouseCursor(new WpfPoint(e.Location.X, e.Location.Y));
            if (entitiesUnderMouse > -1)
            {
                IEntity ent = myVieport.GetEntity(entitiesUnderMouse);
                if (ent?.EntityData is ClippingBoxManipulator)
                {
                    // The working axis runs from the camera target to the camera location and is
                    // kept for the whole drag; lastPos is snapped onto the local X axis the same
                    // way the move handler snaps the cursor.
                    workingAxis = new Vector3D(myVieport.CameraLocation.X - myVieport.CameraTarget.X,
                                                          myVieport.CameraLocation.Y - myVieport.CameraTarget.Y,
                                                          myVieport.CameraLocation.Z - myVieport.CameraTarget.Z);
                    referencePosition = new Point3D((ent.EntityData as ClippingBoxManipulator).LCS.Origin);
                    myVieport.ScreenToWorld(e.Location.X, e.Location.Y, ref lastPos, workingAxis);
                    dragging = true;
                    manipulator = ent;
                    IMatrix44 lsc = (manipulator.EntityData as ClippingBoxManipulator).LCS;
                    IPoint3D lscPoint = lsc.TransformToLCS(lastPos);
                    lastPos = lsc.TransformToGCS(new Point3D(lscPoint.X, 0, 0));
                }
                else if (ent.EntityData is ClippingBoxVM) //to enter edit mode after single click
                {
                    myService.IsInEditMode = true;
                    myMainVM.SetupWrapper.SceneAction = eSceneAction.ActionSelect;
                    myMainVM.RaiseMainSceneRegenerate();
                }
                else if (myService.IsInEditMode)//to leave edit mode after click on other entity
                {
                    myService.IsInEditMode = false;
                    myMainVM.SetupWrapper.SceneAction = eSceneAction.ActionSelect;
                    myMainVM.RaiseMainSceneRegenerate();
                }

            }
            else
            {
                // click on free space

                if (myService.IsInEditMode)//to leave edit mode after click on other entity
                {
                    myService.IsInEditMode = false;
                    myMainVM.SetupWrapper.SceneAction = eSceneAction.ActionSelect;
                    myMainVM.RaiseMainSceneRegenerate();
                }
            }
        }
        /// <summary>
        /// Directions with no case fall back to the right plane.
        /// </summary>
        private int GetActualPlane(ClippingBoxManipulator.Direction ident)
        {
            switch (ident)
            {
                case ClippingBoxManipulator.Direction.Front:
                    return (int)ClippingPlane.Front;
                case ClippingBoxManipulator.Direction.Back:
                    return (int)ClippingPlane.Back;
                case ClippingBoxManipulator.Direction.Bottom:
                    return (int)ClippingPlane.Bottom;
                case ClippingBoxManipulator.Direction.Left:
                    return (int)ClippingPlane.Left;
                case ClippingBoxManipulator.Direction.Right:
                    return (int)ClippingPlane.Right;
                case ClippingBoxManipulator.Direction.Top:
                    return (int)ClippingPlane.Top;
                default:
                    return (int)ClippingPlane.Right;
            }
        }

        /// <summary>
        /// referencePosition is expressed in the manipulator's LCS, and its local X component is
        /// the amount applied to the dragged side; Commit runs after the switch whatever the
        /// direction.
        /// </summary>
        private void CorrectOffset(ClippingBoxManipulator.Direction ident, IPoint3D referencePosition)
        {
            ClippingBoxManipulator manip = manipulator.EntityData as ClippingBoxManipulator;
            IPoint3D lcsActualPosition = manip.LCS.TransformToLCS(referencePosition);
            ClippingBoxVM clipvalues = manip.Owner;
            switch (ident)
            {
                case ClippingBoxManipulator.Direction.Front:
                    // The compound assignment adds the offset to Front first, then Math.Max keeps
                    // the stored value at least 0.001: Front 0.2 with an offset of -0.5 gives -0.3
                    // and is stored as 0.001.
                    myMainVM.ClippingBox.ActualItem.Wrapper.Front = Math.Max(myMainVM.ClippingBox.ActualItem.Wrapper.Front += lcsActualPosition.X, 0.001);
                    break;
                case ClippingBoxManipulator.Direction.Back:
                    myMainVM.ClippingBox.ActualItem.Wrapper.Back = Math.Max(myMainVM.ClippingBox.ActualItem.Wrapper.Back += lcsActualPosition.X, 0.001);
                    break;
                case ClippingBoxManipulator.Direction.Bottom:
                    // A negative offset that leaves the owner's side magnitude plus the offset
                    // under 0.05 sets the wrapper side to its value minus that magnitude plus
                    // 0.05: with both at 0.3, an offset of -0.28 gives 0.02, so Bottom becomes
                    // 0.05, while an offset of -0.1 simply gives 0.2.
                    if( lcsActualPosition.X<0 && (Math.Abs(clipvalues.Bottom)+ lcsActualPosition.X)<0.050)
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Bottom = myMainVM.ClippingBox.ActualItem.Wrapper.Bottom - Math.Abs(clipvalues.Bottom) + 0.05;
                    }
                    else
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Bottom = myMainVM.ClippingBox.ActualItem.Wrapper.Bottom += lcsActualPosition.X;
                    }

                    break;
                case ClippingBoxManipulator.Direction.Left:
                    // Left, Right and Top apply the same 0.05 floor as Bottom, each checked
                    // against its own side of the owner.
                    if (lcsActualPosition.X < 0 && (Math.Abs(clipvalues.Left) + lcsActualPosition.X) < 0.050)
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Left = myMainVM.ClippingBox.ActualItem.Wrapper.Left - Math.Abs(clipvalues.Left) + 0.05;
                    }
                    else
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Left = myMainVM.ClippingBox.ActualItem.Wrapper.Left += lcsActualPosition.X;
                    }
                    break;
                case ClippingBoxManipulator.Direction.Right:
                    if (lcsActualPosition.X < 0 && (Math.Abs(clipvalues.Right) + lcsActualPosition.X) < 0.050)
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Right = myMainVM.ClippingBox.ActualItem.Wrapper.Right - Math.Abs(clipvalues.Right) + 0.05;
                    }
                    else
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Right = myMainVM.ClippingBox.ActualItem.Wrapper.Right += lcsActualPosition.X;
                    }
                    break;
                case ClippingBoxManipulator.Direction.Top:
                    if (lcsActualPosition.X < 0 && (Math.Abs(clipvalues.Top) + lcsActualPosition.X) < 0.050)
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Top = myMainVM.ClippingBox.ActualItem.Wrapper.Top - Math.Abs(clipvalues.Top) + 0.05;
                    }
                    else
                    {
                        myMainVM.ClippingBox.ActualItem.Wrapper.Top = myMainVM.ClippingBox.ActualItem.Wrapper.Top += lcsActualPosition.X;
                    }
                    break;
            }
            myMainVM.ClippingBox.ActualItem.Wrapper.Commit();
        }
    }
}
