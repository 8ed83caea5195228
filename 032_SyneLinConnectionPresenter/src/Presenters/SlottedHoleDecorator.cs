/*
 * Draws a plate with its slotted bolt holes cut out, by wrapping an existing plate presenter.
 * PrepareDrawEntity flattens the plate outline into the plate LCS and adds an oval for each
 * slotted bolt in every fastener grid connected to this plate. It subtracts the ovals with the
 * clipper and puts the cut geometry on the plate for the time being. It then lets the wrapped
 * presenter build the draw entity and restores the original geometry. DataElement and the
 * associated entities pass straight through to the wrapped presenter.
 */
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Presenter;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Special presenter for the slotted holes.
    /// </summary>
    public class SlottedHoleDecorator : IPresenter
    {
        /// <summary>
        /// Grids scanned for slotted bolts; grids whose connected parts do not include the
        /// presented plate are skipped.
        /// </summary>
        private List<IFastenerGrid> myFasteners;

        private PlatePresenter myPlatePresenter;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="platePresenter"></param>
        /// <param name="fasteners"></param>
        public SlottedHoleDecorator(PlatePresenter platePresenter, List<IFastenerGrid> fasteners)
        {
            myFasteners = fasteners;
            myPlatePresenter = platePresenter;
        }

        #region IPresenter Members

        /// <summary>
        /// Piece of material.
        /// </summary>
        public IModelItem DataElement
        {
            get { return myPlatePresenter.DataElement; }
            set { myPlatePresenter.DataElement = value; }
        }

        /// <summary>
        /// Builds and prepares all necessary drawing entities for this presenter.
        /// </summary>
        /// <returns>DrawEntity.</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            // The wrapped presenter's data element must be an IPlate; its geometry is changed and
            // then restored during this call.
            IPlate plate = myPlatePresenter.DataElement as IPlate;

            // Kept so the plate can be reset after drawing.
            IRegion3D originalGeometry = plate.Geometry;
            ClipperController clip = new ClipperController();
            var regionGeometry2D = GeometryTools.ConvertTo2D(plate.Geometry, plate.LCS);
            // The plate outline is the subject polygon; each oval added below is a clip polygon
            // subtracted from it.
            clip.Add(regionGeometry2D, ClipperLib.PolyType.ptSubject);
            var anySlotted = false;
            // A grid's plates are the plates of its connected parts.
            foreach (var fastene in myFasteners)
            {
                // prints slotted holes of connection parts only
                if (fastene.ConnectedParts.Any(part => part.Plate?.UniqueId == plate.UniqueId))
                {
                    foreach (var bolt in fastene.Fasteners)
                    {
                        // Only bolts whose size factor is above 1 get an oval; a factor of exactly
                        // 1 adds nothing here.
                        if (bolt.Properties.SizeFactor > 1.0)
                        {
                            // creates oblong from parameters of the bolt

                            var location = fastene.LCS.TransformToGCS(new Point3D(bolt.PositionInGrid.X , bolt.PositionInGrid.Y , 0));

                            // The bolt point goes from the grid LCS to global and then into the
                            // plate LCS; only X and Y are used, which projects it onto the plate
                            // plane.
                            var locationInPlate = plate.LCS.TransformToLCS(location);
                            // The first argument is (SizeFactor − 1) × BoreHole and the second the
                            // bore hole, so factor 1.5 and bore 0.022 give 0.011 and 0.022.
                            var oblong = new ShapeOval(bolt.Properties.SizeFactor * bolt.Properties.BoreHole - bolt.Properties.BoreHole, bolt.Properties.BoreHole,true);

                            // rotates according to holes angle
                            System.Windows.Media.Matrix matrix = new System.Windows.Media.Matrix();

                            // The angle is in radians and Matrix.Rotate takes degrees, so π/2
                            // becomes 90.
                            matrix.Rotate((bolt.Properties.SlottedHoleAngle / Math.PI) * 180.0);

                            // moves to point location
                            System.Windows.Media.Matrix matrix2 = new System.Windows.Media.Matrix();
                            matrix2.Translate(locationInPlate.X, locationInPlate.Y);

                            // Rotation is applied before translation, so the oval turns about the
                            // origin and is then moved to the bolt point; in the reverse order it
                            // would swing around the plate origin.
                            var region2d = Region2DTransform.Transform(oblong, ref matrix);
                            region2d = Region2DTransform.Transform(region2d, ref matrix2);
                            clip.Add(region2d, ClipperLib.PolyType.ptClip);
                            anySlotted = true;
                        }
                    }
                }
            }

            // Without any slotted bolt the plate keeps its geometry and no difference is computed.
            if (anySlotted)
            {
                IRegion2D[] new2D = clip.Difference().ToArray();

                CI.Geometry3D.Region3D new3D = new Region3D();
                // Only the first region of the difference is converted; the loop breaks after it.
                foreach (IRegion2D reg in new2D)
                {
                    new3D.Outline = GeometryTools.ConvertTo3D(reg.Outline, plate.LCS);
                    foreach (var opening in reg.Openings)
                    {
                        new3D.AddOpening(GeometryTools.ConvertTo3D(opening, plate.LCS));
                    }
                    break;
                }

                plate.ResetGeometry(new3D);
                myPlatePresenter.DataElement = plate as IModelItem;
            }

            var de = myPlatePresenter.PrepareDrawEntity();

            // Restored after the entity is built, so the plate leaves this call with its original
            // geometry.
            plate.ResetGeometry(originalGeometry);

            return de;
        }

        /// <summary>
        /// Creates 3D objects associated with the presented 3D structure part, eg 3D bolt heads etc.
        /// </summary>
        /// <returns>List of 3D draw entities.</returns>
        public System.Collections.Generic.IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return myPlatePresenter.PrepareAssociatedDrawEntities();
        }

        #endregion
    }
}
