/*
 * Turns a clipping box view model into six viewport clipping planes, one per box face, or switches
 * those planes off when no box is given. SetClippingBox stores the box and computes its eight
 * corners in global coordinates. It then builds a frame centred on each face and passes the frames
 * to viewport slots 1 to 6 before activating them. The deactivation path uses the same six slot
 * numbers, so the two paths must stay in step. SetDisplay adjusts the view only on the activation
 * path.
 */
using CI.GraphicModel;
using CI.Geometry3D;
using System.Collections.Generic;
using SyneLin.ConnectionPresenter.Connection;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    public class ClippingBoxService : IClippingBoxService
    {
        /// <summary>
        /// Backing field of EnableClippingBox; nothing in this class reads it, so setting it alone
        /// does not add or remove any plane.
        /// </summary>
        private bool myEnableClippingBox;
        private bool isInEditMode = false;

        public ClippingBoxService(IViewport viewport)
        {
            myViewport = viewport;
        }

        /// <summary>
        /// Assigned on every SetClippingBox call, including to null, so it always holds the box
        /// most recently applied.
        /// </summary>
        public ClippingBoxVM ActualClippingBox
        { get; set; }

        public bool EnableClippingBox
        {
            get
            {
                return myEnableClippingBox;
            }

            set
            {
                myEnableClippingBox = value;
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return isInEditMode;
            }

            set
            {
                isInEditMode = value;
            }
        }

        private IViewport myViewport;

        /// <summary>
        /// With a null cp the method clears ActualClippingBox, deactivates the six planes and
        /// ignores paletteSetting and setPOV. Otherwise every plane gets the same Capping flag and
        /// the palette's Section value.
        /// </summary>
        public void SetClippingBox(PaletteSettingData paletteSetting, ClippingBoxVM cp, bool setPOV = false)
        {
            ActualClippingBox = cp;

            if (ActualClippingBox != null)
            {
                // Corner order: 0 to 3 lie on Bottom and 4 to 7 on Top, each running Left-Front,
                // Right-Front, Right-Back, Left-Back. The face centres below depend on this order.
                List<IPoint3D> cornerPointsLCS = new List<IPoint3D>
            {
                cp.LCS.TransformToGCS( new Point3D( cp.Left , cp.Bottom , cp.Front ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Right , cp.Bottom , cp.Front ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Right , cp.Bottom , cp.Back ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Left , cp.Bottom , cp.Back ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Left , cp.Top , cp.Front ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Right , cp.Top , cp.Front ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Right , cp.Top , cp.Back ) ),
                cp.LCS.TransformToGCS( new Point3D( cp.Left , cp.Top , cp.Back ) )
            };

            // Six separate copies of the box frame, one per face, so rotating one copy leaves the
            // others unchanged.
            IMatrix44 axes1 = new Matrix44(cp.LCS);
            IMatrix44 axes2 = new Matrix44(cp.LCS);
            IMatrix44 axes3 = new Matrix44(cp.LCS);
            IMatrix44 axes4 = new Matrix44(cp.LCS);
            IMatrix44 axes5 = new Matrix44(cp.LCS);
            IMatrix44 axes6 = new Matrix44(cp.LCS);

            //to create axes for each clippingBox Plane
            axes2.Rotate(System.Math.PI / 2, axes2.AxisY);
            // Opposite faces get frames turned 180 degrees apart: axes1 and axes4 by 0 and PI
            // about Y, axes2 and axes3 by plus and minus a quarter turn about Y, and axes5 and
            // axes6 likewise about Z.
            axes3.Rotate(-System.Math.PI / 2, axes3.AxisY);
            axes4.Rotate(System.Math.PI, axes4.AxisY);
            axes5.Rotate(System.Math.PI / 2, axes5.AxisZ);
            axes6.Rotate(-System.Math.PI / 2, axes6.AxisZ);

            // translate axes
            axes1.Origin = new Point3D((cornerPointsLCS[1].X + cornerPointsLCS[6].X) / 2, (cornerPointsLCS[1].Y + cornerPointsLCS[6].Y) / 2, (cornerPointsLCS[1].Z + cornerPointsLCS[6].Z) / 2);
            axes3.Origin = new Point3D((cornerPointsLCS[0].X + cornerPointsLCS[5].X) / 2, (cornerPointsLCS[0].Y + cornerPointsLCS[5].Y) / 2, (cornerPointsLCS[0].Z + cornerPointsLCS[5].Z) / 2);
            axes4.Origin = new Point3D((cornerPointsLCS[0].X + cornerPointsLCS[7].X) / 2, (cornerPointsLCS[0].Y + cornerPointsLCS[7].Y) / 2, (cornerPointsLCS[0].Z + cornerPointsLCS[7].Z) / 2);
            axes6.Origin = new Point3D((cornerPointsLCS[0].X + cornerPointsLCS[2].X) / 2, (cornerPointsLCS[0].Y + cornerPointsLCS[2].Y) / 2, (cornerPointsLCS[0].Z + cornerPointsLCS[2].Z) / 2);
            axes5.Origin = new Point3D((cornerPointsLCS[7].X + cornerPointsLCS[5].X) / 2, (cornerPointsLCS[7].Y + cornerPointsLCS[5].Y) / 2, (cornerPointsLCS[7].Z + cornerPointsLCS[5].Z) / 2);
            axes2.Origin = new Point3D((cornerPointsLCS[3].X + cornerPointsLCS[6].X) / 2, (cornerPointsLCS[3].Y + cornerPointsLCS[6].Y) / 2, (cornerPointsLCS[3].Z + cornerPointsLCS[6].Z) / 2);

            // Slot numbers 1 to 6 tie each face to a viewport plane; the else branch relies on the
            // same numbers.
            myViewport.SetClippingPlane(1, axes1, cp.Capping, paletteSetting.Section);
            myViewport.SetClippingPlane(2, axes2, cp.Capping, paletteSetting.Section);
            myViewport.SetClippingPlane(3, axes3, cp.Capping, paletteSetting.Section);
            myViewport.SetClippingPlane(4, axes4, cp.Capping, paletteSetting.Section);
            myViewport.SetClippingPlane(5, axes5, cp.Capping, paletteSetting.Section);
            myViewport.SetClippingPlane(6, axes6, cp.Capping, paletteSetting.Section);

            myViewport.ActivateClippingPlane(1);
            myViewport.ActivateClippingPlane(2);
            myViewport.ActivateClippingPlane(3);
            myViewport.ActivateClippingPlane(4);
            myViewport.ActivateClippingPlane(5);
            myViewport.ActivateClippingPlane(6);
            SetDisplay(setPOV, cp.Reverse);
            }
            else
            {
                // Only the planes are switched off here; the display settings that SetDisplay
                // applied stay as they were.
                myViewport.DeactivateClippingPlane(1);
                myViewport.DeactivateClippingPlane(2);
                myViewport.DeactivateClippingPlane(3);
                myViewport.DeactivateClippingPlane(4);
                myViewport.DeactivateClippingPlane(5);
                myViewport.DeactivateClippingPlane(6);
            }
        }

        /// <summary>
        /// Runs only after the planes are active. The camera moves to the box only when setPOV is
        /// true, and reverse is passed straight through.
        /// </summary>
        private void SetDisplay(bool setPOV, bool reverse)
        {
            if (setPOV)
            {
                myViewport.SetViewToClippingBox(reverse);
            }
            // These display changes apply on every activation, whether or not the view was moved.
            myViewport.DisplayTypeMode = CI.GraphicModel.DisplayTypeMode.HiddenLinesRemoved;
            // clipping plane give entities a square symbology that is unwanted.
            myViewport.HiddenLinesEntityColor();
            myViewport.HideOriginSymbol();
            myViewport.HideCoordinateSymbol();
            myViewport.AutoHideLabes = false;
        }
    }
}
