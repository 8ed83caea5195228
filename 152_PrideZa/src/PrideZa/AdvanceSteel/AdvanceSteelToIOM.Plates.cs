/*
 * Converts one Advance Steel plate into a PlateData record for the open model. Thickness and the
 * origin are scaled by 0.001. The plate's coordinate system is read from its matrix and its origin
 * is shifted along the normal. The outline is written as a text region of EDGE and CHAMFER
 * entries, and a closed polyline is replaced by a 32-point circle. The data is appended to the
 * plates of the last connection in the model, and the source plate is recorded in
 * connectionDescriptor; NextPlateId advances on every call, even when null is returned.
 */
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Media3D;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {
        #region Object conversions
        /// <summary>
		/// Adds plate to open model
		/// </summary>
		/// <param name="openModel">Open model where plate should be added</param>
		/// <param name="plate">Plate to add</param>
		/// <param name="addPlateToOpenModel">If true plate will also be added to open model - connections plates list, otherwise only data will be computed</param>
		/// <returns>Plate data, or null if the plate outline has fewer than three points</returns>
		public PlateData AddPlate(OpenModel openModel, Plate plate, bool addPlateToOpenModel = true)
        {
            SyneLin.OpenModel.Material.Material material = GetMaterial(openModel, plate.Material);
            PlateData plateData = new PlateData();
            plateData.Thickness = plate.Thickness * 0.001;
            // The id is taken before the outline is checked, so a plate rejected for having too
            // few points still uses up an id.
            plateData.Id = NextPlateId++;
            plateData.Material = material.Name;

            long plateId = plate.GetUniqueId();
            // The unique id digits and the handle are joined with no separator.
            plateData.OriginalModelId = string.Concat(plateId.ToString(), plate.Handle);

            Extents extents = plate.Extents;
            
            //extract polylines
            Matrix3d matrix = plate.Plate_mat;
            // Only the X and Y of these outline points are used below, as positions in the plane
            // given by the matrix.
            Polyline3d shape = plate.Polyline(matrix, true, true, BodyContext.eBodyContext.kNormal);
            Point3d[] points = null;

            //hack for tube plates
            if (shape.IsClosed)
            {
                // For a closed shape only the first vertex's center and radius are read; any other
                // vertex data is ignored when building the circle.
                VertexInfo vertexInfo = shape.VertexInfo[0];
                Point3d center = vertexInfo.Center;
                double radius = vertexInfo.Radius;
                points = new Point3d[32];

                for (int i = 0; i < 32; i++)
                {
                    // Each step is 360/32 = 11.25 degrees, converted to radians; for example, i =
                    // 8 gives 90 degrees and the point (center.X, center.Y + radius).
                    double teta = ((360.0 / 32) * i) * (Math.PI / 180);
                    double x = radius * Math.Cos(teta);
                    double y = radius * Math.Sin(teta);
                    Point3d p = new Point3d(x + center.X, y + center.Y, 0);
                    points[i] = p;
                }
            }
            else
            {
                points = shape.ToPoints();
            }

            // A degenerate outline returns null before anything is added to the model or to
            // connectionDescriptor.
            if (points.Length < 3)
                return null;

            //projection of points and normal to plane
            Autodesk.AdvanceSteel.Geometry.Point3d asorigin = new Autodesk.AdvanceSteel.Geometry.Point3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d asxaxis = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d asyaxis = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d aszaxis = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            // The matrix is split into an origin and three axes, which are then copied into WPF
            // types so they can be combined with ordinary vector arithmetic.
            matrix.GetCoordSystem(out asorigin, out asxaxis, out asyaxis, out aszaxis);

            System.Windows.Media.Media3D.Point3D origin = new System.Windows.Media.Media3D.Point3D(asorigin.X, asorigin.Y, asorigin.Z);
            System.Windows.Media.Media3D.Vector3D xaxis = new System.Windows.Media.Media3D.Vector3D(asxaxis.X, asxaxis.Y, asxaxis.Z);
            System.Windows.Media.Media3D.Vector3D yaxis = new System.Windows.Media.Media3D.Vector3D(asyaxis.X, asyaxis.Y, asyaxis.Z);
            System.Windows.Media.Media3D.Vector3D zaxis = new System.Windows.Media.Media3D.Vector3D(aszaxis.X, aszaxis.Y, aszaxis.Z);

            //vector of Z offset
            double h = plate.Portioning;
            // The origin moves along zaxis by (Portioning - 0.5) * Thickness, and AdjustmentNormal
            // sets the direction; for example, Portioning 0, Thickness 10 and AdjustmentNormal
            // true give -5, while Portioning 0.5 gives no shift.
            origin = origin + ((plate.AdjustmentNormal ? 1 : -1) * (h - 0.5) * plate.Thickness) * zaxis;

            Vector3D normalOffset = new Vector3D(origin.X, origin.Y, origin.Z);
            // Only the origin is scaled; the axes are copied unscaled.
            normalOffset = normalOffset * 0.001;

            plateData.Origin = new SyneLin.OpenModel.Geometry3D.Point3D { X = normalOffset.X, Y = normalOffset.Y, Z = normalOffset.Z };
            plateData.AxisX = new SyneLin.OpenModel.Geometry3D.Vector3D { X = xaxis.X, Y = xaxis.Y, Z = xaxis.Z };
            plateData.AxisY = new SyneLin.OpenModel.Geometry3D.Vector3D { X = yaxis.X, Y = yaxis.Y, Z = yaxis.Z };
            plateData.AxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D { X = zaxis.X, Y = zaxis.Y, Z = zaxis.Z };

            var prevPoint = points[0];
            double scaleFactor = 0.001; 

            StringBuilder sb = new StringBuilder();
            Point previousPoint = new Point(prevPoint.X * scaleFactor, prevPoint.Y * scaleFactor);
            // The first point opens the region; values use 15 decimals and the invariant culture,
            // so the decimal separator is always a dot.
            sb.AppendFormat("EDGE [1]: [0; {0}; {1}; ]\n", previousPoint.X.ToString("F15", CultureInfo.InvariantCulture), previousPoint.Y.ToString("F15", CultureInfo.InvariantCulture));

            // The loop runs through points.Length inclusive; the last pass goes back to points[0],
            // which closes the outline.
            for (int i = 1; i <= points.Length; i++)
            {
                
                if (i == points.Length)
                    prevPoint = points[0];
                else
                    prevPoint = points[i];

                
                Point nextPoint = new Point(prevPoint.X * scaleFactor, prevPoint.Y * scaleFactor);

                Vector chamfer = previousPoint - nextPoint;
                // After scaling, segments shorter than 4e-06 are dropped and previousPoint stays
                // unchanged, so repeated points add no entries.
                if (!(chamfer.Length < 4e-06))
                {
                    // The vertex info of the segment's start point decides the entry type;
                    // ElementAtOrDefault guards against VertexInfo having fewer entries than
                    // points.
                    int closestVertexIndex = i - 1;

                    if (shape.VertexInfo.ElementAtOrDefault(closestVertexIndex) != null 
                        && shape.VertexInfo[closestVertexIndex].Type == VertexInfo.VertexInfoType.eChamfer)
                    {                        
                        // Chamfers are written only for open shapes; closed shapes fall through to
                        // a plain EDGE entry.
                        if (!shape.IsClosed)
                        {
                            Point3d p1 = points[i - 1];
                            Vector3d c = Angle.GetVectorsAngle(shape.VertexInfo[closestVertexIndex], p1, prevPoint);
                            Point3d arcCenter = shape.VertexInfo[closestVertexIndex].Center;
                            Point chamferPoint = new Point(arcCenter.X * scaleFactor, arcCenter.Y * scaleFactor);
                            
                            double radius = shape.VertexInfo[closestVertexIndex].Radius * scaleFactor;

                            // This is the 2D cross product of the vectors from the arc center to
                            // the two endpoints; with center (0,0), previous (1,0) and next (0,1)
                            // it is 1, a counterclockwise turn.
                            double D2 = (previousPoint.X - chamferPoint.X) * (nextPoint.Y - chamferPoint.Y) - (previousPoint.Y - chamferPoint.Y) * (nextPoint.X - chamferPoint.X);
                            double hingedCorner1 = 0.0, hingedCorner2 = 0.0;

                            Vector aVec = nextPoint - previousPoint;
                            double halfLength = aVec.Length / 2;
                            aVec.Normalize();
                            Vector chamferVec = halfLength * aVec;
                            // origPoint is the midpoint of the chord from previousPoint to
                            // nextPoint.
                            Point origPoint = previousPoint + chamferVec;

                                        
                            // The sign of the cross product of c with the vector from the chord
                            // midpoint to the arc center sets hingedCorner2; hingedCorner1 then
                            // follows from D2 against Threshold, with the mapping inverted between
                            // the two branches.
                            if (Vector.CrossProduct(new Vector(c.X, c.Y), chamferPoint - origPoint) > 0)
                            {
                                hingedCorner2 = 1;
                                if (D2 < Threshold)
                                {
                                    hingedCorner1 = 0;
                                }
                                else
                                {
                                    hingedCorner1 = 1;
                                }
                            }
                            else
                            {
                                hingedCorner2 = 0;
                                if (D2 < Threshold)
                                {
                                    hingedCorner1 = 1;
                                }
                                else
                                {
                                    hingedCorner1 = 0;
                                }
                            }

                            // The entry holds the radius, hingedCorner1, the end point and
                            // hingedCorner2; hingedCorner2 uses default formatting, not F15.
                            sb.AppendFormat("CHAMFER [{0}; {1}; {2}; {3}; {4}]\n",
                                radius.ToString("F15", CultureInfo.InvariantCulture),
                                hingedCorner1.ToString("F15", CultureInfo.InvariantCulture),
                                nextPoint.X.ToString("F15", CultureInfo.InvariantCulture),
                                nextPoint.Y.ToString("F15", CultureInfo.InvariantCulture),
                                hingedCorner2.ToString());
                            previousPoint = nextPoint;
                            // Skips the plain EDGE below, since the chamfer entry already ends at
                            // nextPoint.
                            continue;
                        }
                    }
                    
                    sb.AppendFormat("EDGE [1]: [0; {0}; {1}; ]\n", nextPoint.X.ToString("F15", CultureInfo.InvariantCulture), nextPoint.Y.ToString("F15", CultureInfo.InvariantCulture));
                    previousPoint = nextPoint;
                }
            }

            plateData.Region = sb.ToString();

            // A connection is created even when addPlateToOpenModel is false, so the model always
            // has at least one connection after this call.
            if (openModel.Connections.Count == 0)
            {
                openModel.Connections.Add(new ConnectionData());
            }
            if (addPlateToOpenModel)
            {
                // Plates always go to the last connection, and its list is created if it is null.
                List<PlateData> plateList = openModel.Connections[openModel.Connections.Count - 1].Plates;
                if (plateList == null)
                {
                    openModel.Connections[openModel.Connections.Count - 1].Plates = plateList = new List<PlateData>();
                }

                plateList.Add(plateData);
            }
            // The source plate is recorded whatever the value of addPlateToOpenModel.
            connectionDescriptor.Plates.Add(plate);
            return plateData;
        }        
        #endregion
    }
}
