/*
 * Finds which Tekla reinforcement bars belong to or pass through a set of beams and converts them
 * into open-model RebarGeneral items, and also writes a connection's added beams into the open
 * model. A selected bar is tested against each beam in turn: the beam's solid faces are split into
 * triangles, and the geometry operations decide whether the bar's points lie inside that mesh or
 * cross it. The first beam that accepts a bar supplies its material, ids and group id. Bars
 * returned per beam by ImportRebarFromBeam come ahead of the selected bars in the result. Each
 * added beam produces nodes, a segment, a polyline, an element, a member and a BeamData entry,
 * which is appended to the last connection of the model.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Material;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Messages;
using PrideZa.TeklaShared.Utilities;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using TeklaPart = Tekla.Structures.Model.Part;
using IOM = SyneLin.OpenModel;
using Operations = CI.Geometry3D.GeomOperation;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Weld;
using System;
using PrideZa.TeklaShared.TeklaDataProvider;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;
using SyneLin.WsBasicTypes;
using CI.Geometry3D;
using Tekla.Structures.Catalogs;
using TeklaCatalogs = Tekla.Structures.Catalogs;
using SyneLin.OpenModel.Weld.Parameter;
using System.Linq;
using Polyline = Tekla.Structures.Model.Polyline;
using Point3D = CI.Geometry3D.Point3D;
using CoordSystemByVector = SyneLin.OpenModel.Geometry3D.CoordSystemByVector;
using PrideZa.TeklaPluginBase.LicenseModel;
using SyneLin.ConnectionService;
using SyneLin.OpenModel.Model.ModelData;
using SyneLin.ModifyConnectionService;
using PrideZa.Plugin.Utilities;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Filtering;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    // Tekla Structures' own namespace: within PrideZa the namespace PrideZa.Tekla would be found first.
    using Tekla = global::Tekla;
    // The open model's members, as the model's lists hold them (CI.Geometry3D has classes of the same names).
    using PolyLine3D = SyneLin.OpenModel.Geometry3D.PolyLine3D;
    using LineSegment3D = SyneLin.OpenModel.Geometry3D.LineSegment3D;
    /// <summary>
    /// Converter of Tekla OpenAPI to OpenModel
    /// </summary>
    public partial class TeklaToIOM
    {

        #region Rebar Reinforcement

        /// <summary>
        /// Import rebar 
        /// </summary>
        /// <param name="selectedObjects"> selected rebar</param>
        /// <returns>List Rebar general for add into openModel</returns>
        public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(ModelObjectEnumerator selectedObjects)
        {
            // GetSelectedRebarAndBeams splits the enumerator into beams and reinforcements. The
            // open model is passed as null and reaches the material lookups unchanged.
            Tuple<List<Beam>, List<Reinforcement>> SelectedrebarAndBeams = GetSelectedRebarAndBeams(selectedObjects);
            return ImportSelectedRebarsFromSelectedBeams(null, SelectedrebarAndBeams.Item1, SelectedrebarAndBeams.Item2);
        }

        /// <summary>
        /// Import rebar 
        /// </summary>
        /// <param name="selectedObjects"> selected rebar</param>
        /// <param name="selectedBeams">beams attached on joint</param>
        /// <returns>List Rebar general for add into openModel</returns>
        public List<RebarGeneral> ImportSelectedRebarsFromSelectedBeams(SyneLin.OpenModel.OpenModel openStructModel, List<Beam> selectedBeams, List<Reinforcement> selectedReinforcements)
        {
            // Both lists must be non-empty, otherwise the result is null rather than an empty
            // list. Selected bars can only be placed through a beam, so with no beams none of them
            // is imported.
            if (selectedBeams == null || selectedBeams.Count <= 0)
            {
                return null;
            }

            if (selectedReinforcements == null || selectedReinforcements.Count <= 0)
            {
                return null;
            }

            List<RebarGeneral> rebarSList = new List<RebarGeneral>();
            // Each tuple holds the beam, the bar and a containment code: 1 for bars from
            // ImportRebarFromBeam, 2 or 3 for selected bars. Only Item2 reaches the returned list.
            List<Tuple<Beam, RebarGeneral, Byte>> tempSelectedRebarList = new List<Tuple<Beam, RebarGeneral, byte>>();

            // Bars from the beams come first, in beam order, and a null result from a beam is
            // skipped.
            for (int i = 0; i < selectedBeams.Count; i++)
            {
                List<RebarGeneral> rebarGeneralList = ImportRebarFromBeam(openStructModel, selectedBeams[i]);
                if (rebarGeneralList != null)
                {
                    for (int j = 0; j < rebarGeneralList.Count; j++)
                    {
                        tempSelectedRebarList.Add(new Tuple<Beam, RebarGeneral, Byte>(selectedBeams[i], rebarGeneralList[j], 1));
                    }
                }
            }
            for (int i = 0; i < selectedReinforcements.Count; i++)
            {
                // Each selected bar is taken from the first beam that yields a non-empty list, so it is
                // added at most once even if it crosses several beams.
                List<Tuple<Beam, RebarGeneral, Byte>> rebarGeneralList = ImportSelectedRebarFromSelectedBeams(openStructModel, selectedReinforcements[i], selectedBeams);
                if (rebarGeneralList != null)
                {
                    tempSelectedRebarList.AddRange(rebarGeneralList);
                }
            }
            // Flattens the tuples into the result, keeping the order in which they were added.
            for (int i = 0; i < tempSelectedRebarList.Count; i++)
            {
                rebarSList.Add(tempSelectedRebarList[i].Item2);
            }

            return rebarSList;
        }

        /// <summary>
        /// Import rebar 
        /// </summary>
        /// <param name="selectedObjects"> selected rebar</param>
        /// <param name="selectedBeams">beams attached on joint</param>
        /// <returns>List Rebar general for add into openModel</returns>
        public List<Tuple<Beam, RebarGeneral, Byte>> ImportSelectedRebarFromSelectedBeams(SyneLin.OpenModel.OpenModel openStructModel, Reinforcement selectedReinforcement, List<Beam> selectedBeams)
        {
            // A null list, an empty list or a null bar all give null, the same as a bar that no
            // beam accepts.
            if (selectedBeams == null || selectedBeams.Count <= 0)
            {
                return null;
            }

            if (selectedReinforcement == null)
            {
                return null;
            }

            for (int i = 0; i < selectedBeams.Count; i++)
            {
                List<Tuple<Beam, RebarGeneral, Byte>> rebarGeneralList = ImportSelectedRebarFromSelectedBeam(openStructModel, selectedReinforcement, selectedBeams[i]);
                if (rebarGeneralList != null && rebarGeneralList.Count > 0)
                {
                    // Only a non-empty list ends the search. Beams that give an empty list, or
                    // null by being null themselves or already owning the bar, pass it on to the
                    // next beam.
                    return rebarGeneralList;
                }
            }
            // No beam accepted the bar, so the caller adds nothing for it.
            return null;
        }
        /// <summary>
        /// Convert RebarGeometry to IPoint3D
        /// </summary>
        /// <param name="geom">Tekla rebar</param>
        /// <returns></returns>
        public IList<IPoint3D> ConvertRebarGeometryToPointList(RebarGeometry geom)
        {
            // A null geometry gives null. IsReinforcementGeometryInsideOrCrossingBeamMesh checks
            // for null before it calls this.
            if (geom == null)
            {
                return null;
            }
            // Entries of the shape's point list that are not Tekla Points are dropped, so the
            // result can be shorter than the reserved capacity.
            var teklaPoints2 = geom.Shape.Points;
            List<IPoint3D> initialRebarMesh = new List<IPoint3D>(teklaPoints2.Count);
            for (int indPoint = 0; indPoint < teklaPoints2.Count; indPoint++)
            {
                if (teklaPoints2[indPoint] is Point)
                {
                    var point = (teklaPoints2[indPoint] as Point);
                    initialRebarMesh.Add(new Point3D(point.X, point.Y, point.Z));
                }
            }

            return initialRebarMesh;
        }
        /// <summary>
        /// Returns null for null input or when the beam owns the bar. Otherwise it returns a list,
        /// which is empty when no geometry of the bar touches the beam mesh or the bar is neither a
        /// SingleRebar nor a RebarGroup. The caller moves on to the next beam in both of these
        /// cases.
        /// </summary>
        internal List<Tuple<Beam, RebarGeneral, Byte>> ImportSelectedRebarFromSelectedBeam(SyneLin.OpenModel.OpenModel openStructModel, Reinforcement selectedReinforcement, Beam selectedBeam)
        {
            if (selectedBeam == null)
            {
                return null;
            }

            if (selectedReinforcement == null)
            {
                return null;
            }

            List<Tuple<Beam, RebarGeneral, Byte>> tempSelectedRebarList = new List<Tuple<Beam, RebarGeneral, byte>>();

            // A bar that is a child of this beam is not taken from this beam, so the search passes
            // it on to the next beam.
            if (IsRebarChildInBeam(selectedReinforcement, selectedBeam))
            {
                return null;
            }

            // The mesh is built for every beam and bar pair before the bar's type is checked.
            List<IVertexesTriangleMesh> beamFacesMesh = GetBeamFacesMesh(selectedBeam);

            List<RebarGeneral> rebarGeneralList = null;

            // Keeps the code (2 or 3) of the geometry that triggered the import. It stays 0 only
            // when nothing is imported, and then no tuples are produced.
            byte isRebarIn = 0;

            int rebarId = selectedReinforcement.Identifier.ID;
            if (selectedReinforcement is SingleRebar)
            {
                ArrayList geoms = selectedReinforcement.GetRebarGeometries(true);
                for (int i = 0; i < geoms.Count; i++)
                {
                    RebarGeometry geom = (geoms[i] as RebarGeometry);
                    // The first geometry found inside or crossing the mesh ends the loop, and the
                    // whole bar is imported, not only that geometry.
                    isRebarIn = IsReinforcementGeometryInsideOrCrossingBeamMesh(beamFacesMesh, geom);

                    if (isRebarIn != 0)
                    {
                        rebarGeneralList = ImportRebarFromSingleRebar(selectedReinforcement as SingleRebar);
                        break;
                    }
                }
            }
            else if (selectedReinforcement is RebarGroup)
            {
                ArrayList geoms = selectedReinforcement.GetRebarGeometries(true);
                for (int i = 0; i < geoms.Count; i++)
                {
                    RebarGeometry geom = (geoms[i] as RebarGeometry);
                    isRebarIn = IsReinforcementGeometryInsideOrCrossingBeamMesh(beamFacesMesh, geom);

                    if (isRebarIn != 0)
                    {
                        // The whole group is imported. Every resulting item gets the group's Tekla
                        // ID as GroupId, so the bars of one group can be told apart from other
                        // groups.
                        rebarGeneralList = ImportRebarFromRebarGroup(selectedReinforcement as RebarGroup);
                        for (int j = 0; j < rebarGeneralList.Count; j++)
                        {
                            rebarGeneralList[j].GroupId = selectedReinforcement.Identifier.ID;
                        }
                        break;
                    }
                }
            }
            if (rebarGeneralList != null)
            {
                SyneLin.OpenModel.Material.Material reinforcementOpenMaterial = null;
                // The material is looked up first through the rebar's material item. If that item
                // is missing or gives no match, the lookup falls back to the bar's Grade. If both
                // fail, Material stays unset on every item.
                MaterialItem reinforcementMaterial = GetRebarMaterialItem(selectedReinforcement);
                if (reinforcementMaterial != null)
                {
                    reinforcementOpenMaterial = GetMaterialReinforcement(openStructModel, reinforcementMaterial);
                }
                if (reinforcementOpenMaterial == null)
                {
                    reinforcementOpenMaterial = GetMaterialReinforcement(openStructModel, selectedReinforcement.Grade);
                }
                for (int j = 0; j < rebarGeneralList.Count; j++)
                {
                    if (reinforcementOpenMaterial != null)
                    {
                        rebarGeneralList[j].Material = new ReferenceElement(reinforcementOpenMaterial);
                    }

                    // The id is built from the Tekla ID and the item's index. For example, a group
                    // with ID 500 and three bars calls GetTableReinforcement with (500, 0), (500,
                    // 1) and (500, 2).
                    rebarGeneralList[j].Id = GetTableReinforcement(rebarId, j);
                }
                for (int i = 0; i < rebarGeneralList.Count; i++)
                {
                    // All items of one bar carry the same code, taken from the geometry that
                    // triggered the import.
                    tempSelectedRebarList.Add(new Tuple<Beam, RebarGeneral, Byte>(selectedBeam, rebarGeneralList[i], isRebarIn));
                }
            }

            return tempSelectedRebarList;
        }
        /// <summary>
        /// Walks the beam's direct children once and compares each Reinforcement child with Equals.
        /// Null input gives false.
        /// </summary>
        internal bool IsRebarChildInBeam(Reinforcement selectedReinforcement, Beam selectedBeam)
        {
            if (selectedBeam == null)
            {
                return false;
            }

            if (selectedReinforcement == null)
            {
                return false;
            }
            ModelObjectEnumerator beamChildren = selectedBeam.GetChildren();
            while (beamChildren.MoveNext())
            {
                if (beamChildren.Current is Reinforcement)
                {
                    if ((beamChildren.Current as Reinforcement).Equals(selectedReinforcement))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns 0 for null input or for no contact, 2 when the bar is inside and 3 when it
        /// crosses. The inside test runs first, so a bar that passes it always gets 2.
        /// </summary>
        internal byte IsReinforcementGeometryInsideOrCrossingBeamMesh(List<IVertexesTriangleMesh> beamMesh, RebarGeometry rebarGeometry)
        {
            if (beamMesh == null)
            {
                return 0;
            }
            if (rebarGeometry == null)
            {
                return 0;
            }
            // The bar's polyline points are what get tested, not a solid of the bar.
            IList<IPoint3D> initialRebarMesh = ConvertRebarGeometryToPointList(rebarGeometry);
            if (Operations.IsReinforcementInsideBeamMesh(beamMesh, initialRebarMesh))
            {
                //all inside member; add in first step
                return 2;
            }

            else if (Operations.IsReinforcementCrossingBeamMesh(beamMesh, initialRebarMesh))
            {
                //cross the meshes; add in first step
                return 3;
            }

            return 0;
        }
        /// <summary>
        /// A null beam gives an empty list, not null.
        /// </summary>
        internal List<IVertexesTriangleMesh> GetBeamFacesMesh(Beam beam1)
        {
            List<IVertexesTriangleMesh> facesMesh = new List<IVertexesTriangleMesh>();

            if (beam1 == null)
            {
                return facesMesh;
            }

            FaceEnumerator faceEnumerator = beam1.GetSolid().GetFaceEnumerator();
            while (faceEnumerator.MoveNext())
            {
                // Only the first loop of each face is read, and its vertices become the face
                // outline.
                List<Tekla.Structures.Geometry3d.Point> pointList = PointToList(LoopToList(faceEnumerator.Current.GetLoopEnumerator()).FirstOrDefault()?.GetVertexEnumerator());
                if (pointList != null)
                {
                    IVertexesTriangleMesh tmp = null;
                    Point point1 = null;
                    Point point2 = null;
                    Point point3 = null;

                    // A three-vertex face becomes one triangle, with the vertices in reverse of
                    // their loop order.
                    if (pointList.Count == 3)
                    {
                        point1 = pointList[2];
                        point2 = pointList[1];
                        point3 = pointList[0];
                        tmp = new VertexesTriangleMesh(new Point3D(point1.X, point1.Y, point1.Z),
                            new Point3D(point2.X, point2.Y, point2.Z), new Point3D(point3.X, point3.Y, point3.Z));
                        facesMesh.Add(tmp);
                    }
                    else if (pointList.Count == 4)
                    {
                        // A four-vertex face is fanned from vertex 0 into triangles (2,1,0) and
                        // (3,2,0). Both triangles keep the reversed order. Faces with any other
                        // vertex count are left out of the mesh.
                        point1 = pointList[2];
                        point2 = pointList[1];
                        point3 = pointList[0];
                        tmp = new VertexesTriangleMesh(new Point3D(point1.X, point1.Y, point1.Z),
                            new Point3D(point2.X, point2.Y, point2.Z), new Point3D(point3.X, point3.Y, point3.Z));
                        facesMesh.Add(tmp);

                        point1 = pointList[3];
                        point2 = pointList[2];
                        point3 = pointList[0];
                        tmp = new VertexesTriangleMesh(new Point3D(point1.X, point1.Y, point1.Z),
                            new Point3D(point2.X, point2.Y, point2.Z), new Point3D(point3.X, point3.Y, point3.Z));
                        facesMesh.Add(tmp);
                    }
                }
            }
            return facesMesh;
        }
        /// <summary>
        /// Tests collinearity by checking whether the vectors from point1 to point2 and from point1
        /// to point3 are parallel.
        /// </summary>
        internal static bool ArePointAligned(Point point1, Point point2, Point point3)
        {
            Vector vector1 = new Vector(point2.X - point1.X, point2.Y - point1.Y, point2.Z - point1.Z);
            Vector vector2 = new Vector(point3.X - point1.X, point3.Y - point1.Y, point3.Z - point1.Z);
            return Parallel.VectorToVector(vector1, vector2);

        }

        #endregion
        #region other
        /// <summary>
        /// Reads the enumerator to its end and collects every face in order.
        /// </summary>
        public static List<Face> FaceToList(FaceEnumerator faceEnumerator)
        {
            List<Face> faceList = new List<Face>();
            while (faceEnumerator.MoveNext())
            {
                Face face = faceEnumerator.Current;
                faceList.Add(face);
            }
            return faceList;
        }
        /// <summary>
        /// Reads the enumerator to its end and collects every loop in order.
        /// </summary>
        public static List<Loop> LoopToList(LoopEnumerator loopEnumerator)
        {
            List<Loop> loops = new List<Loop>();
            while (loopEnumerator.MoveNext())
            {
                Loop loop = loopEnumerator.Current;
                loops.Add(loop);
            }
            return loops;
        }
        /// <summary>
        /// Reads the enumerator to its end and collects every vertex in order.
        /// </summary>
        public static List<Point> PointToList(VertexEnumerator vertexEnumerator)
        {
            List<Point> pointList = new List<Point>();
            while (vertexEnumerator.MoveNext())
            {
                Point point = vertexEnumerator.Current;
                pointList.Add(point);
            }
            return pointList;
        }

        /// <summary>
        /// Create geometry for added profile
        /// </summary>
        /// <param name="openModel"></param>
        /// <param name="conDescriptor"></param>
        /// <returns></returns>
        private void AddAddedBeamsInConnection(SyneLin.OpenModel.OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // Each added beam is turned into model objects independently of the others.
            foreach (BeamDescriptor addedBeam in conDescriptor.AddedBeams)
            {
                Beam beam = addedBeam.Beam;
                // Profile
                string profileName = beam.Profile.ProfileString;
                string materialName = beam.Material.MaterialString;
                string csDescriptor = $"{profileName}_{materialName}";
                // One cross-section is used for both ends of the element.
                CrossSection crossSection = this.TeklaToIOM_CSS(openModel, beam);

                // The member, polyline, segment and element all take the beam's Tekla ID. For
                // example, ID 42 gives the element the name "EB_added42".
                Member1D memb1d = new Member1D
                {
                    Id = beam.Identifier.ID
                };
                var member1dId = memb1d.Id;
                string elementName = $"B_added{member1dId}";
                PolyLine3D polyline = new PolyLine3D
                {
                    Id = member1dId
                };

                LineSegment3D lineSegment = new LineSegment3D
                {
                    Id = member1dId
                };

                Element1D element1d = new Element1D()
                {
                    Id = member1dId,
                    Name = $"E{elementName}",
                    Segment = new ReferenceElement(lineSegment)
                };


                // The polyline and segment go into the model lists before their points and
                // segments are filled in below. The same objects are then completed in place.
                openModel.PolyLine3D.Add(polyline);
                openModel.LineSegment3D.Add(lineSegment);

                Point startPoint = beam.StartPoint;
                Point endPoint = beam.EndPoint;


                // First length: the distance from start point to end point times 0.001, so 2500 mm
                // gives 2.5. It is kept only in the haunch case below.
                addedBeam.Length = 0.001 * new Vector(endPoint - startPoint).GetLength();

                // From here on, startPoint and endPoint are the first and last points of the
                // center line, and the nodes are made from them.
                ArrayList centerLine = beam.GetCenterLine(true);
                startPoint = centerLine[0] as Point;
                endPoint = centerLine[centerLine.Count - 1] as Point;
                double centerLineLength = 0.001 * new Vector(endPoint - startPoint).GetLength();

                // Example: a length of 0.6 against a center line of 0.5 on a beam named "HAUNCH"
                // becomes 0.9, and each eccentricity becomes (0.9 − 0.5) / 2 = 0.2. Any other beam
                // simply takes the center-line length.
                if (addedBeam.Length > centerLineLength && beam.Name == "HAUNCH")
                {
                    addedBeam.Length *= 1.5; // fix for standard haunches in IS 
                    // EccentricityBeginX and EccentricityEndX each receive half of the excess.
                    // Both values derive from the already lengthened Length, so the multiplication
                    // must stay before this line.
                    element1d.EccentricityBeginX = element1d.EccentricityEndX = (addedBeam.Length - centerLineLength) / 2;
                }
                else
                {
                    addedBeam.Length = centerLineLength;
                }

                // AddNodeToOpenModel turns the center-line ends into the nodes that the segment
                // references.
                SyneLin.OpenModel.Geometry3D.Point3D node1 = this.AddNodeToOpenModel(startPoint, openModel);
                SyneLin.OpenModel.Geometry3D.Point3D node2 = this.AddNodeToOpenModel(endPoint, openModel);
                lineSegment.StartPoint = new ReferenceElement(node1);
                lineSegment.EndPoint = new ReferenceElement(node2);


                var lcs_segment = addedBeam.LcsSegmentMatrix;

                // The segment's local axes are copied one by one from the descriptor's
                // LcsSegmentMatrix.
                lineSegment.LocalCoordinateSystem = new CoordSystemByVector()
                {
                    VecX = new SyneLin.OpenModel.Geometry3D.Vector3D()
                    {
                        X = lcs_segment.AxisX.DirectionX,
                        Y = lcs_segment.AxisX.DirectionY,
                        Z = lcs_segment.AxisX.DirectionZ
                    },
                    VecY = new SyneLin.OpenModel.Geometry3D.Vector3D()
                    {
                        X = lcs_segment.AxisY.DirectionX,
                        Y = lcs_segment.AxisY.DirectionY,
                        Z = lcs_segment.AxisY.DirectionZ,
                    },
                    VecZ = new SyneLin.OpenModel.Geometry3D.Vector3D()
                    {
                        X = lcs_segment.AxisZ.DirectionX,
                        Y = lcs_segment.AxisZ.DirectionY,
                        Z = lcs_segment.AxisZ.DirectionZ
                    }
                };

                polyline.Segments.Add(new ReferenceElement(lineSegment));

                // The element takes its rotation from the descriptor and is added to the model
                // before the member that references it.
                element1d.RotationRx = addedBeam.RotationX; // add rotation
                element1d.CrossSectionBegin = new ReferenceElement(crossSection);
                element1d.CrossSectionEnd = new ReferenceElement(crossSection);
                openModel.Element1D.Add(element1d);
                memb1d.Elements1D.Add(new ReferenceElement(element1d));
                openModel.Member1D.Add(memb1d);

                // MirrorY is set only for parametric cross-sections of type RolledAngle.
                Boolean mirrorY = false;
                if (crossSection is CrossSectionParameter)
                {
                    if (((CrossSectionParameter)crossSection).CrossSectionType == CrossSectionType.RolledAngle)
                    {
                        mirrorY = true;
                    }
                }

                // The BeamData shares the member's id and records the final length, after any
                // haunch lengthening.
                BeamData beamData = new BeamData()
                {
                    Id = memb1d.Id,
                    OriginalModelId = beam.Identifier.ID.ToString(),
                    IsAdded = true,
                    AddedMember = new ReferenceElement(memb1d),
                    RefLineInCenterOfGravity = false,
                    AutoAddCutByWorkplane = true,
                    IsNegativeObject = addedBeam.IsNegativeObject,
                    MirrorY = mirrorY,
                    AddedMemberLength = addedBeam.Length
                };

                // Makes sure there is at least one connection, so that the last-index lookup below
                // always finds one.
                if (openModel.Connections.Count == 0)
                {
                    openModel.Connections.Add(new ConnectionData());
                }
                // AddBeamCut gets the BeamData before it is stored in the connection.
                AddBeamCut(beamData, addedBeam, conDescriptor);
                // The BeamData goes into the last connection in the list. That connection's Beams
                // list is created first if it is null.
                ConnectionData lastConnection = openModel.Connections[openModel.Connections.Count - 1];
                (lastConnection.Beams ?? (lastConnection.Beams = new List<BeamData>())).Add(beamData);
            }
        }
        #endregion
    }
}
