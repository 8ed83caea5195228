/*
 * Reads objects the user picks in a running Tekla Structures model and turns them into lists of
 * beams and connection parts for later processing. Each entry point opens a Model, checks the
 * connection and then drives the Tekla Picker. GetBulkSelection converts every picked object into
 * a Member, Plate, Weld or FastenerGrid using the private geometry helpers: coordinate matrices,
 * oriented bounding boxes, contour points and bolt points. It hands those items to an ItemsSorter
 * and maps each resulting Joint back to a SelectedItemsInTS. GetSelection and GetSelectionMember
 * collect beams and parts directly through prompts, and RefreshItems reloads an existing selection
 * from the model by identifier.
 */
using CI.Geometry3D;
using PrideZa.BIM.Common;
using PrideZa.Tekla;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Diagnostics.CodeAnalysis;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;
using PrideZa.Tekla.Utilities;
using Tekla.Structures.Model;
using PrideZa.Diagnostics;
using Tekla.Structures.Solid;
using Point = Tekla.Structures.Geometry3d.Point;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Vector = Tekla.Structures.Geometry3d.Vector;
using Weld = PrideZa.BIM.Common.Weld;

namespace PrideZa.TeklaLink.Tools
{
    // Tekla's Model: within PrideZa the namespace PrideZa.Model (047) would be found first.
    using Model = global::Tekla.Structures.Model.Model;

    /// <summary>
    /// The class has no fields, so its methods share state only through the Tekla model, its
    /// current work plane and the static Item.CustomComparer that GetBulkSelection sets.
    /// </summary>
    public class TeklaToIdeaTool
    {
        /// <summary>
        /// Replaces each stored beam and part with a fresh object read from the model by its
        /// Identifier, so later code sees the current model data. An entry whose identifier no
        /// longer selects an object of the expected type keeps its old reference.
        /// </summary>
        public static void RefreshItems(SelectedItemsInTS selection)
        {
            Model currentModel = new Model();

            if (!currentModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }

            // The lists are walked by index and written by index because assigning a List element
            // while a foreach runs over it would make the enumerator throw.
            for(int i = 0; i < selection.SelectedBeams.Count; i++)
            {
                // The as-cast yields null when the identifier selects nothing or an object of
                // another type, and that case is skipped below.
                var beam = currentModel.SelectModelObject(selection.SelectedBeams[i].Identifier) as Beam;
                if (beam != null)
                {
                    selection.SelectedBeams[i] = beam;
                }
            }

            for (int i = 0; i < selection.ConnectionParts.Count; i++)
            {
                var part = currentModel.SelectModelObject(selection.ConnectionParts[i].Identifier) as Part;
                if (part != null)
                {
                    selection.ConnectionParts[i] = part;
                }
            }
        }


        /// <summary>
        /// Asks Tekla for the WIDTH report property as a double, and the caller uses the value as
        /// the plate thickness. Tekla fills the hashtable keyed by property name. If no value comes
        /// back, unboxing the missing entry throws.
        /// </summary>
        private double GetContourPlateThickness(ContourPlate contourPlate)
        {
            string reportProperty = "WIDTH";
            Hashtable hashtable = new Hashtable();
            ArrayList arrayList = new ArrayList
            {
                reportProperty
            };
            contourPlate.GetDoubleReportProperties(arrayList, ref hashtable);
            return (double)hashtable[reportProperty];
        }

        /// <summary>
        /// Returns the vertices of one face of the plate's fitted solid. The face whose normal
        /// points along the plate's local Z is preferred; otherwise the solid's first face is used.
        /// Only the first loop of that face is read, so any further loops are not included.
        /// </summary>
        private List<IPoint3D> GetContourPlatePoints(ContourPlate contourPlate)
        {
            Solid solid = contourPlate.GetSolid(Solid.SolidCreationTypeEnum.FITTED);

            CoordinateSystem cs = contourPlate.GetCoordinateSystem();

            // The cross product of the local X and Y axes is the local Z, the direction the
            // preferred face must point in.
            Vector normal = Vector.Cross(cs.AxisX, cs.AxisY);
            System.Windows.Media.Media3D.Vector3D normalVector = new System.Windows.Media.Media3D.Vector3D(normal.X, normal.Y, normal.Z);
            normalVector.Normalize();

            var faceEnumerator = solid.GetFaceEnumerator();
            var contourPoints = new ArrayList();
            Face face = null;
            while (faceEnumerator.MoveNext())
            {
                System.Windows.Media.Media3D.Vector3D faceNormal = new System.Windows.Media.Media3D.Vector3D(faceEnumerator.Current.Normal.X, faceEnumerator.Current.Normal.Y, faceEnumerator.Current.Normal.Z);
                faceNormal.Normalize();
                // Both vectors are normalized before the comparison, so only direction counts,
                // within 1e-08. The face on the opposite side points the other way and does not
                // match.
                if (CI.Geometry3D.GeomOperation.IsEqual(faceNormal, normalVector, 1e-08))
                {
                    face = faceEnumerator.Current;
                    break;
                }
            }

            // When no face normal matches, the solid's first face is taken instead. If the solid
            // has no faces at all, face stays null.
            if (face == null)
            {
                var fallbackEnumerator = solid.GetFaceEnumerator();
                if (fallbackEnumerator.MoveNext())
                {
                    face = fallbackEnumerator.Current;
                }
            }

            var loopEnumerator = face.GetLoopEnumerator();
            if (!loopEnumerator.MoveNext())
            {
                throw new ArgumentException("Invalid loop");
            }

            // Vertices are copied in loop order, exactly as the solid reports them.
            var vertexEnumerator = loopEnumerator.Current.GetVertexEnumerator();
            var points = new List<IPoint3D>();

            while (vertexEnumerator.MoveNext())
            {
                points.Add(new Point3D(vertexEnumerator.Current.X, vertexEnumerator.Current.Y, vertexEnumerator.Current.Z));
            }

            return points;
        }

        /// <summary>
        /// Copies each entry of BoltPositions into a Point3D. Entries are expected to be Tekla
        /// Points; any other entry makes temp null and reading its X throws.
        /// </summary>
        private List<Point3D> GetBoltPositions (BoltGroup boltGroup)
        {
            ArrayList boltPositions = boltGroup.BoltPositions;
            var points = new List<Point3D>();
            foreach (var pos in boltPositions)
            {
                var temp = pos as Point;
                points.Add(new Point3D() {
                    X = temp.X,
                    Y = temp.Y,
                    Z = temp.Z
                });
            }
            return points;
        }

        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Later might be used")]
        private Tuple<Matrix44, List<IPoint3D>> GetPlateDataFromPolygon(PolygonNode node, BentPlate bentPlate)
        {
            var cs = bentPlate.GetCoordinateSystem();

            Vector normal = Vector.Cross(cs.AxisX, cs.AxisY);
            System.Windows.Media.Media3D.Vector3D normalVector = new System.Windows.Media.Media3D.Vector3D(normal.X, normal.Y, normal.Z);
            normalVector.Normalize();

            var x = cs.Origin + cs.AxisX;
            var y = cs.Origin + cs.AxisY;

            var points = new List<System.Windows.Media.Media3D.Point3D>();
            var indoPoints = new List<IPoint3D>();
            // The same contour is kept in two point types: the Media3D copies feed the vector
            // arithmetic below, and the CI copies are returned.
            foreach (global::Tekla.Structures.Model.ContourPoint cp in node.Contour.ContourPoints)
            {
                points.Add(new System.Windows.Media.Media3D.Point3D(cp.X, cp.Y, cp.Z));
                indoPoints.Add(new CI.Geometry3D.Point3D(cp.X, cp.Y, cp.Z));
            }

            var origin = new System.Windows.Media.Media3D.Vector3D(points[0].X, points[0].Y, points[0].Z);

            var resultMedia = points[1] - points[0];
            resultMedia.Normalize();
            var result = GeomOperation.ToIndoVector3D(resultMedia);

            // Media3D Vector3D.Normalize changes the vector in place, so the edge p0→p1 is
            // recomputed at full length before the cross product.
            resultMedia = points[1] - points[0];
            var s = points[2] - points[1];

            System.Windows.Media.Media3D.Vector3D m = new System.Windows.Media.Media3D.Vector3D();

            m = System.Windows.Media.Media3D.Vector3D.CrossProduct(resultMedia, s);

            // The cross product has length zero exactly when p1→p2 is parallel to p0→p1 or two
            // points coincide. In that case the second edge direction p1→p2 is used as Z.
            if (m.Length == 0)
            {
                m = s;
            }
            
            var zAxisMedia = m;
            zAxisMedia.Normalize();
            var zAxis = GeomOperation.ToIndoVector3D(zAxisMedia);

            // The vector passed as the second Matrix44 argument is derived from Z and the X
            // direction with the geometry library's * operator.
            var yAxis = zAxis * result;
            
            return new Tuple<Matrix44, List<IPoint3D>>(new Matrix44(origin, yAxis, result, zAxis), indoPoints);
        }

        /// <summary>
        /// Lets the user pick many objects at once and converts each one into a sorter item. The
        /// ItemsSorter groups the items into joints, and each joint becomes one SelectedItemsInTS:
        /// members fill SelectedBeams, and plates plus stiffening members fill ConnectionParts.
        /// Returns null when the pick raises an ApplicationException, for example when the user
        /// interrupts.
        /// </summary>
        internal List<SelectedItemsInTS> GetBulkSelection(bool skipConnectedParts = false, bool skipConPointAndBeam = false)
        {
            Model currentModel = new Model();

            if (!currentModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }          
            
            Picker picker = new Picker();

            Point connectionPoint = new Point();

            List<Beam> connectedBeams = new List<Beam>();
            List<Part> connectedParts = new List<Part>();

            ModelObjectEnumerator enumerator = null;
            try
            {
                enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Create bulk selection");
            }
            catch (ApplicationException)
            {
                return null;
            }

            List<Member> membersList = new List<Member>();
            List<Plate> platesList = new List<Plate>();
            List<Weld> weldsList = new List<Weld>();
            List<FastenerGrid> fastenerGridList = new List<FastenerGrid>();
            
            
            // From this point on, Items built from the same Tekla object compare equal through
            // this static comparer, for any code that reads Item.CustomComparer.
            Item.CustomComparer = new ItemEqualityComparer();

            // A single object can pass several of the type tests below. A Beam, ContourPlate or
            // BentPlate is also a Part, so after its own branch its welds and bolts are collected
            // by the Part branch as well.
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is Beam beam)
                {
                    // Beams use CreateMatrixHRO, whose axis order differs from the CreateMatrix
                    // frame used for plates and bolt groups.
                    Matrix44 matrix = CreateMatrixHRO(beam);
                    OBB orientedBoundingBox = CreateOrientedBoundingBox(currentModel, beam);
                    // The first two center-line points are taken as start and end, so a center
                    // line with fewer than two points throws here.
                    var points = beam.GetCenterLine(false).OfType<global::Tekla.Structures.Geometry3d.Point>().ToArray();
                    Point3D start = new Point3D(points[0].X, points[0].Y, points[0].Z);
                    Point3D end = new Point3D(points[1].X, points[1].Y, points[1].Z);
                    Rect crossSection = new Rect(new System.Windows.Point(-1.0 * orientedBoundingBox.Extent2, -1.0 * orientedBoundingBox.Extent1), new System.Windows.Point(orientedBoundingBox.Extent2, orientedBoundingBox.Extent1));

                    LibraryProfileItem libraryProfileItem = new LibraryProfileItem();
                    // A profile missing from the library catalog is checked as a parametric
                    // profile. Parametric plate profiles (PL) become Plates instead of Members.
                    libraryProfileItem.Select(beam.Profile.ProfileString);
                    if (libraryProfileItem.ProfileItemType == global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
                    {
                        global::Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem = new global::Tekla.Structures.Catalogs.ParametricProfileItem();
                        if (parametricProfileItem.Select(beam.Profile.ProfileString))
                        {
                            if (parametricProfileItem.ProfileItemType == global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PL)
                            {
                                // crossSection.Y is −Extent1, so the two offsets move ±Extent1
                                // along the matrix Y axis. Example: Extent1 = 100, start (0,0,0),
                                // AxisY (0,1,0) gives p0 = (0,−100,0) and p1 = (0,100,0). The
                                // corners are listed p0, p2, p3, p1 to run around the rectangle,
                                // and the thickness is Width = 2·Extent2.
                                var vector1 = matrix.AxisY * crossSection.Y;
                                var vector2 = matrix.AxisY * -crossSection.Y;
                                var p0 = GeomOperation.ToMediaPoint(start) + GeomOperation.ToMediaVector(vector1);
                                var p1 = GeomOperation.ToMediaPoint(start) + GeomOperation.ToMediaVector(vector2);
                                var p2 = GeomOperation.ToMediaPoint(end) + GeomOperation.ToMediaVector(vector1);
                                var p3 = GeomOperation.ToMediaPoint(end) + GeomOperation.ToMediaVector(vector2);

                                platesList.Add(new Plate(beam, matrix, new List<IPoint3D>() { GeomOperation.ToIndoPoint3D(p0), GeomOperation.ToIndoPoint3D(p2), GeomOperation.ToIndoPoint3D(p3), GeomOperation.ToIndoPoint3D(p1) }, crossSection.Width));
                                
                                // The continue skips the Part branch, so welds and bolts attached
                                // to plate-profile beams are not gathered here.
                                continue;
                            }
                        }
                    }

                    membersList.Add(new Member(beam, matrix, start, end, crossSection));
                }

                if (enumerator.Current is PolyBeam polyBeam)
                {
                    throw new Exception("PolyBeam Not implemented");
                }

                // Contour plates get their outline from the fitted solid and their thickness from
                // the WIDTH report property.
                if (enumerator.Current is ContourPlate contourPlate)
                {
                    Matrix44 matrix = CreateMatrix(contourPlate);
                    List<IPoint3D> contourPoints = GetContourPlatePoints(contourPlate);
                    platesList.Add(new Plate(contourPlate, matrix, contourPoints, GetContourPlateThickness(contourPlate)));
                }

                if (enumerator.Current is BoltGroup boltGroup)
                {
                    Matrix44 matrix = CreateMatrix(boltGroup);
                    List<Point3D> boltPositions = GetBoltPositions(boltGroup);
                    fastenerGridList.Add(new FastenerGrid(boltGroup, matrix, boltPositions));
                }

                if (enumerator.Current is BentPlate bentPlate)
                {
                    // Every polygon node of the bent plate becomes its own Plate, with a frame
                    // built from that node's contour and the bent plate's thickness. Nodes of
                    // other kinds are skipped.
                    var g = bentPlate.Geometry.GetGeometryEnumerator();
                    var legs = bentPlate.Geometry.GetGeometryLegSections().ToList();
                    while (g.MoveNext())
                    {
                        if (g.Current != null)
                        {
                            if (g.Current.GeometryNode is PolygonNode polygon)
                            {
                                var data = GetPlateDataFromPolygon(polygon, bentPlate);
                                platesList.Add(new Plate(bentPlate, data.Item1, data.Item2, bentPlate.Thickness));
                            }
                        }
                    }
                }

                if (enumerator.Current is BaseWeld baseWeld)
                {
                    // Both welded objects are converted through GetBIMItem, which throws for
                    // anything that is not a contour plate or a beam.
                    weldsList.Add(new Weld(baseWeld, GetBIMItem(currentModel, baseWeld.MainObject), GetBIMItem(currentModel, baseWeld.SecondaryObject)));
                }

                // For every picked Part, its attached welds and bolt groups are added too. A bolt
                // group that is both picked directly and attached to a picked part is therefore
                // added once from each branch.
                if (enumerator.Current is Part part)
                {
                    ModelObjectEnumerator moe = part.GetWelds();
                    while (moe.MoveNext())
                    {
                        if (moe.Current is BaseWeld bw)
                        {
                            weldsList.Add(new Weld(bw, GetBIMItem(currentModel, bw.MainObject), GetBIMItem(currentModel, bw.SecondaryObject)));
                        }
                    }

                    ModelObjectEnumerator moeBolts = part.GetBolts();
                    while (moeBolts.MoveNext())
                    {
                        if (moeBolts.Current is BoltGroup partBoltGroup)
                        {
                            var matrix = CreateMatrix(partBoltGroup);
                            var positions = GetBoltPositions(partBoltGroup);
                            fastenerGridList.Add(new FastenerGrid(partBoltGroup, matrix, positions));
                        }
                    }
                }            
            }

            SorterData sorterData = new SorterData()
            {
                Members = membersList,
                Plates = platesList,
                Welds = weldsList,
                Fasteners = fastenerGridList
            };

            ItemsSorter itemsSorter = new ItemsSorter();
            SorterSettings settings = new SorterSettings();
            SorterResult sorted = itemsSorter.Sort(sorterData, settings);

            var selection = new List<SelectedItemsInTS>();

            // Members are only ever built from Beams and plates only from Parts in this method,
            // which is what the casts of Parent rely on.
            foreach (Joint joint in sorted.Joints)
            {
                var item = new SelectedItemsInTS()
                {
                    ConnectionPoint = new global::Tekla.Structures.Geometry3d.Point(joint.Location.X, joint.Location.Y, joint.Location.Z),
                    SelectedBeams = joint.Members.Select(m => (Beam)m.Parent).ToList(),
                    ConnectionParts = joint.Plates.Select(p => (Part)p.Parent).ToList(),
                };
                
                foreach (var stiffeningMember in joint.StiffeningMembers)
                {
                    item.ConnectionParts.Add((Part)stiffeningMember.Parent);
                }

                selection.Add(item);
            }
            
            Operation.DisplayPrompt("DoneMsg");
            
            return selection;
        }

        /// <summary>
        /// Treats two Items as equal when their Parents carry the same Tekla Identifier, and hashes
        /// by that identifier so Equals and GetHashCode agree. All legs of one bent plate share one
        /// Parent, so they compare equal. A Parent that is not a ModelObject makes both methods
        /// throw.
        /// </summary>
        private class ItemEqualityComparer : IEqualityComparer<Item>
        {
            public bool Equals(Item x, Item y)
            {
                return (x.Parent as ModelObject).Identifier.Equals((y.Parent as ModelObject).Identifier);
            }

            public int GetHashCode(Item obj)
            {
                return (obj.Parent as ModelObject).Identifier.GetHashCode();
            }
        }

        /// <summary>
        /// Converts a welded object into a sorter item. Unlike the bulk path, beams here use
        /// CreateMatrix and the raw StartPoint and EndPoint, so a Member built here can have a
        /// different frame from one built in GetBulkSelection. Any type other than ContourPlate or
        /// Beam throws.
        /// </summary>
        private Item GetBIMItem(Model myModel, ModelObject item)
        {
            if (item is ContourPlate contourPlate)
            {
                Matrix44 matrix = CreateMatrix(contourPlate);

                List<IPoint3D> contourPoints = GetContourPlatePoints(contourPlate);
                return new Plate(contourPlate, matrix, contourPoints, GetContourPlateThickness(contourPlate));
            }

            if (item is Beam beam)
            {
                Matrix44 matrix = CreateMatrix(beam);
                OBB orientedBoundingBox = CreateOrientedBoundingBox(myModel, beam);
                Point3D start = new Point3D(beam.StartPoint.X, beam.StartPoint.Y, beam.StartPoint.Z);
                Point3D end = new Point3D(beam.EndPoint.X, beam.EndPoint.Y, beam.EndPoint.Z);
                // The OBB extents are half sizes, so the rectangle spans one extent on each side.
                // For example, Extent1 = 100 gives a Y range of -100..100.
                Rect crossSection = new Rect(new System.Windows.Point(-1.0 * orientedBoundingBox.Extent2, -1.0 * orientedBoundingBox.Extent1), new System.Windows.Point(orientedBoundingBox.Extent2, orientedBoundingBox.Extent1));
                return new Member(beam, matrix, start, end, crossSection);
            }

            throw new Exception("GetBIMItem - Not found item");
        }

        /// <summary>
        /// Builds a Matrix44 from the object's coordinate system origin and its normalized X and Y
        /// axes.
        /// </summary>
        private static Matrix44 CreateMatrix(global::Tekla.Structures.Model.ModelObject part)
        {
            var csD = part.GetCoordinateSystem();
            var origin = new Point3D(csD.Origin.X, csD.Origin.Y, csD.Origin.Z);
            var vecA = new Vector3D(csD.AxisX.X, csD.AxisX.Y, csD.AxisX.Z);
            var vecA1 = vecA.Normalize;
            var vecB = new Vector3D(csD.AxisY.X, csD.AxisY.Y, csD.AxisY.Z);
            var vecB1 = vecB.Normalize;

            return new Matrix44(origin, vecA1, vecB1);
        }

        /// <summary>
        /// Passes the origin, the normalized X, the normalized product of X and Y, and then the
        /// normalized Y to Matrix44. This is the frame used for beams in bulk selection.
        /// </summary>
        private static Matrix44 CreateMatrixHRO(global::Tekla.Structures.Model.ModelObject part)
        {
            var csD = part.GetCoordinateSystem();
            var origin = new Point3D(csD.Origin.X, csD.Origin.Y, csD.Origin.Z);
            var vecA = new Vector3D(csD.AxisX.X, csD.AxisX.Y, csD.AxisX.Z).Normalize;
            var vecB = new Vector3D(csD.AxisY.X, csD.AxisY.Y, csD.AxisY.Z).Normalize;
            var vecB2 = (vecA * vecB).Normalize;
            return new Matrix44(origin, vecA, vecB2, vecB);
        }

        /// <summary>
        /// Returns an oriented box whose center comes from the solid's min and max points in the
        /// current work plane. Its half sizes are measured after switching the work plane to the
        /// beam's own coordinate system, so they lie along the beam's X, Y and Z axes. Example: a
        /// beam 6000 long, 300 along Y and 150 along Z gives half sizes 3000, 150 and 75. Returns
        /// null for a null beam.
        /// </summary>
        private global::Tekla.Structures.Geometry3d.OBB CreateOrientedBoundingBox(Model model, Beam beam)
        {
            global::Tekla.Structures.Geometry3d.OBB boundingBox = null;
            if (beam is not null)
            {
                WorkPlaneHandler currentWorkingPlane = model.GetWorkPlaneHandler();
                // The current plane is saved first so it can be restored; otherwise every later
                // coordinate read from the model would stay in the beam's frame.
                TransformationPlane tWorkingPlane = currentWorkingPlane.GetCurrentTransformationPlane();

                Solid beamSolid = beam.GetSolid();
                global::Tekla.Structures.Geometry3d.Point minPointOfBeam = beamSolid.MinimumPoint;
                global::Tekla.Structures.Geometry3d.Point maxPointOfBeam = beamSolid.MaximumPoint;
                global::Tekla.Structures.Geometry3d.Point calculatedCenterPointOfBeam = CalculateCenterPoint(minPointOfBeam, maxPointOfBeam);

                var beamCs = beam.GetCoordinateSystem();
                var beamCsd = new TransformationPlane(beamCs);

                currentWorkingPlane.SetCurrentTransformationPlane(beamCsd);

                // The solid is read again after the plane switch so its min and max points are
                // expressed in beam coordinates.
                Solid beamSolidBeamCoordinateSystem = beam.GetSolid();
                global::Tekla.Structures.Geometry3d.Point minPointOfBeamBeamCoordinateSystem = beamSolidBeamCoordinateSystem.MinimumPoint;
                global::Tekla.Structures.Geometry3d.Point maxPointOfBeamBeamCoordinateSystem = beamSolidBeamCoordinateSystem.MaximumPoint;

                var length = (maxPointOfBeamBeamCoordinateSystem.X - minPointOfBeamBeamCoordinateSystem.X) / 2.0;
                var width = (maxPointOfBeamBeamCoordinateSystem.Y - minPointOfBeamBeamCoordinateSystem.Y) / 2.0;
                var height = (maxPointOfBeamBeamCoordinateSystem.Z - minPointOfBeamBeamCoordinateSystem.Z) / 2.0;

                // The previous work plane is restored before the box is built, and this must stay
                // after the beam-coordinate reads.
                currentWorkingPlane.SetCurrentTransformationPlane(tWorkingPlane);

                boundingBox = new global::Tekla.Structures.Geometry3d.OBB(calculatedCenterPointOfBeam, beamCs.AxisX, beamCs.AxisY, beamCs.AxisX.Cross(beamCs.AxisY), length, width, height);
            }

            return boundingBox;
        }

        /// <summary>
        /// Midpoint of the box spanned by the two corners, coordinate by coordinate. Example: min
        /// (0,0,0) and max (6000,300,150) give (3000,150,75).
        /// </summary>
        private global::Tekla.Structures.Geometry3d.Point CalculateCenterPoint(global::Tekla.Structures.Geometry3d.Point min, global::Tekla.Structures.Geometry3d.Point max)
        {
            var x = min.X + ((max.X - min.X) / 2.0);
            var y = min.Y + ((max.Y - min.Y) / 2.0);
            var z = min.Z + ((max.Z - min.Z) / 2.0);
            return new global::Tekla.Structures.Geometry3d.Point(x, y, z);
        }

        #region member selection

        /// <summary>
        /// Select tekla objects and return list selected beams, points and other part.
        /// </summary>
        /// <param name="skipConnectedParts">If it is set to true, then select unites just for member</param>
        internal SelectedItemsInTS GetSelection(bool skipConnectedParts = false, bool skipConPointAndBeam = false)
        {
            // Runs up to three picks in order: a connection point, the connected beams and then
            // the connection parts. skipConPointAndBeam skips the first two, which leaves the
            // default Point and an empty beam list. skipConnectedParts skips the third.
            Model currentModel = new Model();

            if (!currentModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }

            Picker picker = new Picker();
            
            Point connectionPoint = new Point();
            
            List<Beam> connectedBeams = new List<Beam>();
            List<Part> connectedParts = new List<Part>();

            if (!skipConPointAndBeam)
            {
                connectionPoint = picker.PickPoint("Select Connection Point");
        
                // PickPoint returning null is treated as an invalid pick and ends the selection
                // with an exception.
                if (connectionPoint == null)
                {
                    throw new Exception("InvalidPointMsg");
                }

                connectedBeams = new List<Beam>();
                ModelObjectEnumerator beamSelection = null;
                try
                {
                    beamSelection = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Select connected beams");
                }
                catch (ApplicationException e)
                {
                    // Only an interrupt whose message is "User interrupt" returns null at once.
                    // Any other ApplicationException leaves beamSelection null, and the empty beam
                    // list then returns null below.
                    if (e.Message == "User interrupt")
                    {
                        return null;
                    }
                }
                
                if (beamSelection != null)
                {
                    // Objects that are not beams are ignored, and repeated beams are dropped by
                    // Identifier while the first-picked order is kept.
                    HashSet<Identifier> hashes = new HashSet<Identifier>();
                    while (beamSelection.MoveNext())
                    {
                        if (beamSelection.Current is Beam beam)
                        {
                            if (!hashes.Contains(beam.Identifier))
                            {
                                connectedBeams.Add(beam);
                                hashes.Add(beam.Identifier);
                            }                           
                        }
                    }
                }
                
                // Without at least one beam the method shows a prompt and returns null instead of
                // a selection.
                if (connectedBeams.Count < 1)
                {
                    Operation.DisplayPrompt("Connected beams wasn't selected.");
                    return null;
                }
            }

            if (!skipConnectedParts)
            {
                connectedParts = SelectConnectionParts(picker);
            }
                   
            SelectedItemsInTS selection = new SelectedItemsInTS
            {
                ConnectionPoint = connectionPoint,
                SelectedBeams = connectedBeams,
                ConnectionParts = connectedParts
            };

            Operation.DisplayPrompt("Done");

            return selection;
        }

        /// <summary>
        /// Works like GetSelection but without the point pick, so ConnectionPoint stays the default
        /// Point. Every ApplicationException during the beam pick is swallowed, and the resulting
        /// empty list then leads to a null return.
        /// </summary>
        internal SelectedItemsInTS GetSelectionMember(bool skipConnectedParts = false, bool skipConPointAndBeam = false)
        {
            Model currentModel = new Model();

            if (!currentModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }

            Picker picker = new Picker();
            
            Point connectionPoint = new Point();
            
            List<Beam> connectedBeams = new List<Beam>();
            List<Part> connectedParts = new List<Part>();

            if (!skipConPointAndBeam)
            {
                ModelObjectEnumerator beamSelection = null;
                try
                {
                    beamSelection = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Select connected beams");
                }
                catch (ApplicationException)
                {
                }

                if (beamSelection != null)
                {
                    HashSet<Identifier> hashes = new HashSet<Identifier>();
                    while (beamSelection.MoveNext())
                    {
                        if (beamSelection.Current is Beam beam)
                        {
                            if (!hashes.Contains(beam.Identifier))
                            {
                                connectedBeams.Add(beam);
                                hashes.Add(beam.Identifier);
                            }
                        }
                    }
                }
                
                if (connectedBeams.Count < 1)
                {
                    Operation.DisplayPrompt("Connected beams wasn't selected.");
                    return null;
                }
            }

            if (!skipConnectedParts)
            {
                connectedParts = SelectConnectionParts(picker);
            }

            SelectedItemsInTS selection = new SelectedItemsInTS
            {
                ConnectionPoint = connectionPoint,
                SelectedBeams = connectedBeams,
                ConnectionParts = connectedParts
            };

            Operation.DisplayPrompt("DoneMsg");

            return selection;
        }

        /// <summary>
        /// Any exception during the pick results in an empty list, so this method never returns
        /// null. Beams and other Parts are kept, while objects that are not Parts, such as bolts or
        /// welds, are dropped.
        /// </summary>
        internal static List<Part> SelectConnectionParts(Picker picker)
        {
            ModelObjectEnumerator partSelection = null;

            try
            {
                partSelection = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Select parts of the connection.");
            }
            catch (Exception)
            {
            }
            
            List<Part> connectedParts = new List<Part>();

            if (partSelection != null)
            {
                while (partSelection.MoveNext())
                {
                    // A Beam is also a Part, so both branches add the object unchanged; the
                    // separate Beam test only decides which branch runs.
                    if (partSelection.Current is Beam beam)
                    {
                        connectedParts.Add(beam);
                    }
                    else if (partSelection.Current is Part part)
                    {
                        connectedParts.Add(part);
                    }
                }
            }
            
            return connectedParts;
        }

        #endregion
    }
}
