/*
 * Converts an in-memory connection model (beams, plates, bolt and anchor grids, welds, cuts,
 * solids, openings, loads and code setup) into OpenModel exchange objects. ExportToIOMModel builds
 * an OpenModelContainer with one origin node, one ConnectionPoint and one ConnectionData. It then
 * runs AddBeams, AddPlates, AddBolts, AddAnchors, AddWelds, AddSolids, AddCutBeamByBeam,
 * AddLoading and AddCodeSetup in a fixed order, and most of these write into the last entry of
 * OpenModel.Connections. The cut and solid steps find BeamData and PlateData that earlier steps
 * added, matching them by OriginalModelId or by the "Beam{Id}" / "Plate{UniqueId}" fallbacks, so
 * the identifier scheme and the call order must stay in step. ExportToIOM is a separate path that
 * returns a standalone ConnectionData without touching an OpenModel. Cross sections and materials
 * are cached per exporter instance by library Id, so repeated references resolve to one shared
 * object.
 */
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.StructModel;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using SyneLin.GeometricItems;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using PrideZa.Diagnostics;
using StructuralModelTools.Creator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Unity;
using LineSegment2D = SyneLin.OpenModel.Geometry2D.LineSegment2D;
using LineSegment3D = SyneLin.OpenModel.Geometry3D.LineSegment3D;
using Point2D = SyneLin.OpenModel.Geometry2D.Point2D;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Polygon2D = SyneLin.OpenModel.Geometry2D.Polygon2D;
using PolyLine2D = SyneLin.OpenModel.Geometry2D.PolyLine2D;
using PolyLine3D = SyneLin.OpenModel.Geometry3D.PolyLine3D;
using Region2D = SyneLin.OpenModel.Geometry2D.Region2D;
using Region3D = CI.Geometry3D.Region3D;
using CoordSystemByVector = SyneLin.OpenModel.Geometry3D.CoordSystemByVector;
using TemperatureCurve2D = SyneLin.OpenModel.Geometry2D.TemperatureCurve2D;
using Vector3D = SyneLin.OpenModel.Geometry3D.Vector3D;
using BeamData = SyneLin.OpenModel.Connection.BeamData;

namespace SyneLin.Connections.Tools
{
    /// <summary>
    /// Holds two per-instance caches that ConvertCSS and GetMaterial fill during an export. No
    /// method of the class clears them, so a second export with the same instance returns the cross
    /// sections and materials built for the first model whenever the library Ids match. Those
    /// cached objects were added to the earlier OpenModel, not to the new one.
    /// </summary>
    public class ConnectionExporter
    {
        /// <summary>
        /// Cross-section cache keyed by the library cross-section Id and filled by ConvertCSS right
        /// after the section is added to the OpenModel. A later lookup returns that same object, so
        /// every Element1D using the section references one OpenModel entry instead of a duplicate.
        /// Values are stored as object and cast back with "as" on the way out.
        /// </summary>
        private Dictionary<int, object> omMap = new System.Collections.Generic.Dictionary<int, object>();
        /// <summary>
        /// Material cache keyed by the library material Id and filled only by GetMaterial, and only
        /// when one of its known material kinds produced a result. A material of an unhandled kind
        /// yields null, is never stored, and is dispatched again on every request.
        /// </summary>
        private Dictionary<int, object> matMap = new System.Collections.Generic.Dictionary<int, object>();

        public ConnectionExporter()
        {
        }

        /// <summary>
        /// Static logger shared by every exporter instance; each method writes an entry line under
        /// this category before doing its work, which traces the export order in the log.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.connectionExporter");

        /// <summary>
        /// For every connector grid that implements IAnchorGrid, builds an OpenModel AnchorGrid
        /// with the fastener data, a detailed ConcreteBlockData and a simplified ConcreteBlock, and
        /// appends them to the last connection. It indexes Connections[Count - 1], so at least one
        /// ConnectionData must already exist; ExportToIOMModel adds one before calling this. Plain
        /// bolt grids are left to AddBolts.
        /// </summary>
        public void AddAnchors(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddAnchors ");
            
            foreach (var connector in connectionModel.ConnectorGrids.Values)
            {
            
                if (connector is IAnchorGrid)
                {
                    // FillBoltGrid copies the fastener properties, positions and connected parts
                    // shared with ordinary bolt grids. It never sets IsAnchor, so the flag is set
                    // here afterwards.
                    var boltGridOM = new OpenModel.Connection.AnchorGrid();
                    FillBoltGrid(boltGridOM, connector);
                    boltGridOM.IsAnchor = true;
                    // The grid is read as Model.AnchorGrid to reach its ConcreteBlock and
                    // BasePlate, which the IAnchorGrid test above does not expose.
                    var ags = connector as Model.AnchorGrid;
                    var icb = ags.ConcreteBlock;
                    var cbOM = new ConcreteBlockData()
                    {
                        Material = icb.Material.Name,
                        Depth = icb.Depth,
                        Id = icb.Id,
                        Name = icb.Name
                    };

                    // GetMaterial converts the block material and adds it to the model's concrete
                    // material list on first use, keyed by material Id, so the material name
                    // stored in ConcreteBlockData has a matching material entry in the OpenModel.
                    // Later blocks with the same material hit the cache instead of adding it
                    // again.
                    var materialOM = GetMaterial(openModelContainer.OpenModel, icb.Material);
                   

                    // The block outline is taken into a Region3D and then expressed in the block's
                    // own coordinate system. lcsOrigin is the local point (0,0,0) mapped to global
                    // coordinates, which is where the exported Origin sits, and lCS rebuilds the
                    // frame from that origin and the X and Y axes of the block matrix.
                    var region3D = new Region3D(icb.Geometry);
                    var matrix = icb.LCS as Matrix44;                    
                    var lcsOrigin = matrix.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0d, 0d, 0d)).ToIndoPoint3D();
                    var lCS = new Matrix44(lcsOrigin, matrix.AxisX, matrix.AxisY);
                    // After this transform the outline lies in the block plane, so GetPoints and
                    // GetSvgRegion below can keep only X and Y. Without it the 2D outline would be
                    // a projection of global coordinates onto the global XY plane.
                    GeomOperation.TransformToLCS(matrix, region3D);
                    // OutlinePoints and Region describe the same outline twice: as a point list
                    // (start point plus every segment end) and as an SVG-style path string that
                    // keeps arcs.
                    cbOM.OutlinePoints = ConnectionExporter.GetPoints(region3D.Outline);
                    cbOM.Region = ConnectionExporter.GetSvgRegion(region3D.Outline);
                    cbOM.Origin = new Point3D() { X = lCS.Origin.X, Y = lCS.Origin.Y, Z = lCS.Origin.Z };
                    // Center prefers a point on the base plate's centre plane; with no base plate
                    // it falls back to the block origin. For example, with no base plate and an
                    // origin at (0, 0, -500), Center is also (0, 0, -500).
                    if (ags.BasePlate == null)
                    {
                        cbOM.Center = cbOM.Origin;
                    }
                    else
                    {
                        cbOM.Center = new Point3D() { X = ags.BasePlate.CenterPlane.PointOnPlane.X, Y = ags.BasePlate.CenterPlane.PointOnPlane.Y, Z = ags.BasePlate.CenterPlane.PointOnPlane.Z }; ;
                    }
                    
                    // The three axes come from the rebuilt lCS frame, so they stay consistent with
                    // the Origin written above.
                    var v = lCS.AxisX;
                    cbOM.AxisX = new Vector3D() { X = v.DirectionX, Y = v.DirectionY, Z = v.DirectionZ };
                    var v1 = lCS.AxisY;
                    cbOM.AxisY = new Vector3D() { X = v1.DirectionX, Y = v1.DirectionY, Z = v1.DirectionZ };
                    var v2 = lCS.AxisZ;
                    cbOM.AxisZ = new Vector3D() { X = v2.DirectionX, Y = v2.DirectionY, Z = v2.DirectionZ };
                    // The concrete block list on the last connection is created lazily on the
                    // first anchor grid, so a model without anchors keeps whatever the
                    // ConcreteBlocks default of ConnectionData is.
                    if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].ConcreteBlocks == null)
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].ConcreteBlocks = new List<ConcreteBlockData>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].ConcreteBlocks.Add(cbOM);

                    // The bounding box is inflated with the block outline already moved to the
                    // block's local frame, while the plate box comes from the first connected
                    // part's plate. Length and Width are the differences of the two boxes; for
                    // example, a 600 x 500 block under a 400 x 300 plate gives Lenght 200 and
                    // Width 200. ConnectedParts must contain at least one element, since index 0
                    // is read directly.
                    BoundingBox3D bbox = new BoundingBox3D();
                    bbox.Inflate(region3D);
                    BoundingBox3D bboxPlate = connector.ConnectedParts[0].Plate.GetBoundingBox();
                    boltGridOM.ConcreteBlock = new OpenModel.Connection.ConcreteBlock()
                    {
                        Material = cbOM.Material,
                        Height = icb.Depth,
                        Lenght = bbox.Length - bboxPlate.Length,
                        Width = bbox.Width - bboxPlate.Width,
                    };

                    // The anchor grid list is created lazily and the finished grid is appended
                    // after its concrete block data, so both belong to the same last connection.
                    if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].AnchorGrids == null)
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].AnchorGrids = new List<OpenModel.Connection.AnchorGrid>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].AnchorGrids.Add(boltGridOM);
                }
            }
        }

        /// <summary>
        /// Turns each exported beam into an OpenModel member chain: a Member1D, one Element1D, one
        /// LineSegment3D inside a PolyLine3D, two deduplicated Point3D nodes, and a BeamData entry
        /// in the last connection. All of these share the beam Id. The connection point, when
        /// given, gets a ConnectedMember for the beam. Cuts by planes are attached at the end,
        /// while cuts by plates are left to AddCutBeamByBeam.
        /// </summary>
        private void AddBeams(IConnectionModel connectionModel, ConnectionPoint connection, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddBeams");
            foreach (var connectedBeams in connectionModel.Beams)
            {   
                // A beam is skipped only when it is a negative object and its section is a
                // RigidMember as well; AddSolids exports those as negative plates instead. A
                // negative object with an ordinary section, or a non-negative rigid member, is
                // exported here like any other beam.
                if (connectedBeams.Value.BeamType != Model.BeamType.NegativeObject || connectedBeams.Value.CrossSection.CrossSectionType != GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RigidMember)
                {
                    // ConvertCSS returns the cached OpenModel section when this library section
                    // was already converted, so beams with the same profile share one
                    // cross-section entry.
                    var openCss = ConvertCSS(connectedBeams.Value.CrossSection, openModelContainer.OpenModel);
                    var member1D = new Member1D() { Id = connectedBeams.Value.Id };
                    var polyLine3D = new PolyLine3D() { Id = member1D.Id };
                    var segment3DL = new LineSegment3D() { Id = member1D.Id };
                    // guidMember is "B" plus the beam Id, and the element name prefixes it with
                    // "E"; for beam Id 5 the element is named "EB5".
                    string guidMember = "B" + member1D.Id.ToString();
                    // The polyline and segment are added to the model before their content is set;
                    // their points, segments and coordinate system are filled in below.
                    openModelContainer.OpenModel.PolyLine3D.Add(polyLine3D);
                    openModelContainer.OpenModel.LineSegment3D.Add(segment3DL);
                    List<IPoint3D> circumscribedPoints = new List<CI.Geometry3D.IPoint3D>();
                    // The reference line is flattened to a point list and only its first and last
                    // points are used, so any intermediate vertices are dropped and the member
                    // becomes one straight segment. First and Last throw on an empty list, so the
                    // reference line must yield at least one point.
                    GeomOperation.ConvertPolylineToPointList(connectedBeams.Value.ReferenceLine, circumscribedPoints, false);
                    var startPoint = circumscribedPoints.First();
                    var endPoint = circumscribedPoints.Last();
                    // For added members the segment direction must follow the beam's local X axis.
                    // If the normalised start-to-end vector differs from LCS.AxisX, the two ends
                    // are swapped; for example, a reference line from (1,0,0) to (0,0,0) with
                    // AxisX = (1,0,0) becomes a segment from (0,0,0) to (1,0,0).
                    if (Commands.ConnectedBeamTools.IsAddedMember(connectedBeams.Value))
                    {
                        var beamVector = GeomOperation.ToMediaPoint(endPoint) - GeomOperation.ToMediaPoint(startPoint);
                        beamVector.Normalize();
                        if (!GeomOperation.IsEqual(GeomOperation.ToMediaVector(connectedBeams.Value.LCS.AxisX), beamVector))
                        {
                            endPoint = circumscribedPoints.First();
                            startPoint = circumscribedPoints.Last();
                        }
                    }

                    // AddNodeToOpenModel reuses any existing node within 0.001 on each coordinate,
                    // so beams meeting at a point share one node, and a beam end at the origin
                    // reuses the origin node created by ExportToIOMModel.
                    Point3D startPoint3DOM = AddNodeToOpenModel(startPoint, openModelContainer.OpenModel);
                    Point3D endPoint3DOM = AddNodeToOpenModel(endPoint, openModelContainer.OpenModel);

                    segment3DL.StartPoint = new ReferenceElement(startPoint3DOM);
                    segment3DL.EndPoint = new ReferenceElement(endPoint3DOM);
                    polyLine3D.Segments.Add(new ReferenceElement(segment3DL));
                    var element1D = new Element1D() { Id = member1D.Id };
                    element1D.Name = "E" + guidMember;
                    element1D.Segment = new ReferenceElement(segment3DL);
                    // The creation parameters are read as CreateSegmentParamWrp only to take
                    // MirrorY further down; for beams created another way the cast gives null and
                    // MirrorY keeps its default.
                    var parCreSeg = connectedBeams.Value.Parameters as CreateSegmentParamWrp;
                    // The same section is referenced at both ends, so every exported element is
                    // prismatic.
                    element1D.CrossSectionBegin = new ReferenceElement(openCss);
                    element1D.CrossSectionEnd = new ReferenceElement(openCss);
                    // The segment's coordinate system copies the beam's LCS axes as given,
                    // independent of whether the end points were swapped above.
                    segment3DL.LocalCoordinateSystem = new CoordSystemByVector()
                    {
                        VecX = new Vector3D() { X = connectedBeams.Value.LCS.AxisX.DirectionX, Y = connectedBeams.Value.LCS.AxisX.DirectionY, Z = connectedBeams.Value.LCS.AxisX.DirectionZ },
                        VecY = new Vector3D() { X = connectedBeams.Value.LCS.AxisY.DirectionX, Y = connectedBeams.Value.LCS.AxisY.DirectionY, Z = connectedBeams.Value.LCS.AxisY.DirectionZ },
                        VecZ = new Vector3D() { X = connectedBeams.Value.LCS.AxisZ.DirectionX, Y = connectedBeams.Value.LCS.AxisZ.DirectionY, Z = connectedBeams.Value.LCS.AxisZ.DirectionZ },
                    };
                    openModelContainer.OpenModel.Element1D.Add(element1D);
                    member1D.Elements1D.Add(new ReferenceElement(element1D));
                    openModelContainer.OpenModel.Member1D.Add(member1D);

                    // ExportToIOMModel always passes its connection point, so each exported beam
                    // is listed as a connected member there, with the continuity flag taken from
                    // ConnectedBeamTools.
                    if (connection != null)
                    {
                        var connectedMember = new ConnectedMember()
                        {
                            Id = member1D.Id,
                            MemberId = new ReferenceElement(member1D),
                            IsContinuous = Commands.ConnectedBeamTools.IsContinuous(connectedBeams.Value)
                        };
                        connection.ConnectedMembers.Add(connectedMember);
                    }
                    // OriginalModelId falls back to "Beam{Id}" when the beam has a blank id. That
                    // same key is what AddCutBeamByBeam and AddSolids use to find this BeamData
                    // again, so the two must produce identical strings. MirrorY starts false and
                    // may be overwritten below.
                    var beamConnectionOM = new BeamData()
                    {
                        Id = member1D.Id,
                        OriginalModelId = string.IsNullOrWhiteSpace(connectedBeams.Value.OriginalModelId) ? GetBeamIdentificator(connectedBeams.Value) : connectedBeams.Value.OriginalModelId,
                        IsAdded = Commands.ConnectedBeamTools.IsAddedMember(connectedBeams.Value),
                        MirrorY = false,
                        RefLineInCenterOfGravity = true,
                        AutoAddCutByWorkplane = false,
                        IsNegativeObject = connectedBeams.Value.BeamType == Model.BeamType.NegativeObject,
                        Name = connectedBeams.Value.Name,
                        IsBearingMember = connectedBeams.Value.IsBearingMember
                    };
                    // The two MirrorY sources are applied in order: creation-segment parameters
                    // first, then the added-member wrapper. For an added member whose parameters
                    // are an AddedParamWrapperJoint, its MirrorY is the value that remains.
                    if (parCreSeg != null)
                    {
                        beamConnectionOM.MirrorY = parCreSeg.MirrorY;
                    }

                    if (beamConnectionOM.IsAdded)
                    {
                        var addedParam = connectedBeams.Value.Parameters as AddedParamWrapperJoint;
                        if (addedParam != null)
                        {
                            beamConnectionOM.MirrorY = addedParam.MirrorY;
                        }
             
                        // Added members also point their BeamData at the Member1D created above,
                        // linking the connection entry to the 1D geometry.
                        beamConnectionOM.AddedMember = new ReferenceElement(member1D);
                    }

                    // A ConnectionData is created here only when the model has none, so AddBeams
                    // also works when it is called on a container that ExportToIOMModel did not
                    // prepare.
                    if (openModelContainer.OpenModel.Connections.Count == 0)
                    {
                        openModelContainer.OpenModel.Connections.Add(new ConnectionData());
                    }

                    if (openModelContainer.OpenModel.Connections.Count > 0)
                    {
                        if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams == null)
                            openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams = new List<BeamData>();
                        // The beam data always goes to the last connection in the list, the same
                        // one every other Add method writes to.
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Add(beamConnectionOM);
                    }

                    // Runs after the BeamData is in the connection list; it appends cut data to
                    // the same object, so the stored entry gains the cuts.
                    AddBeamCuts(beamConnectionOM, connectedBeams.Value.Cuts);
                }
            }
        }

        /// <summary>
        /// Copies each planar cut of a beam into BeamData.Cuts as a plane point and a normal. Cuts
        /// whose plane is a PlateSurface are skipped, because AddCutBeamByBeam exports them as
        /// cut-by-beam or cut-by-plate relations. The list is created only when the first planar
        /// cut is found, so a beam with no planar cuts keeps a null Cuts.
        /// </summary>
        private void AddBeamCuts(BeamData beamData, IList<ICut> cuts)
        {
            foreach (var cut in cuts)
            {
                if (cut.CuttingPlane is PlateSurface)
                    continue;
                var cutData = new CutData();
                cutData.PlanePoint = new Point3D() { X = cut.CuttingPlane.PointOnPlane.X, Y = cut.CuttingPlane.PointOnPlane.Y, Z = cut.CuttingPlane.PointOnPlane.Z };
                cutData.NormalVector = new Vector3D() { X = cut.CuttingPlane.NormalVector.X, Y = cut.CuttingPlane.NormalVector.Y, Z = cut.CuttingPlane.NormalVector.Z };
                if (beamData.Cuts == null)
                    beamData.Cuts = new List<CutData>();
                beamData.Cuts.Add(cutData);
            }
        }

        /// <summary>
        /// Returns an existing node when one lies within limits on each of X, Y and Z; otherwise it
        /// creates, registers and returns a new one. The test is per coordinate, not by distance:
        /// with the default 0.001, (1.0009, 0, 0) matches (1, 0, 0), but (1.002, 0, 0) does not.
        /// The search is linear over all nodes.
        /// </summary>
        public Point3D AddNodeToOpenModel(IPoint3D point, OpenModel.OpenModel openStructModel, double limits = 0.001)
        {

            var existPoint = openStructModel.Point3D.Find(c => c.X.IsEqual(point.X, limits) && c.Y.IsEqual(point.Y, limits) && c.Z.IsEqual(point.Z, limits));
            if (existPoint != null)
            {
                return existPoint;
            }

            var np3d = new Point3D() { X = point.X, Y = point.Y, Z = point.Z };
            // The new Id is one above the largest Point3D Id that GetMaxId reports for the model,
            // and the name is the Id as text, so node names stay unique as long as Ids do.
            np3d.Id = openStructModel.GetMaxId(np3d) + 1;
            np3d.Name = np3d.Id.ToString();
            openStructModel.Point3D.Add(np3d);
            return np3d;
        }

        /// <summary>
        /// Fallback identifier for beams without an OriginalModelId: "Beam" followed by the Id, so
        /// beam Id 12 gives "Beam12". Every lookup in AddCutBeamByBeam, AddSolids and
        /// GetIdentificator depends on this exact format.
        /// </summary>
        public string GetBeamIdentificator(IConnectedBeam beam)
        {
            return string.Format("Beam{0}", beam.Id.ToString());
        }

        /// <summary>
        /// Exports each connector grid that is a Model.BoltGrid into the last connection's
        /// BoltGrids, creating that list on first use. Anchor grids are handled by AddAnchors. The
        /// last connection must exist before this runs.
        /// </summary>
        public void AddBolts(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddBolts plate {0}");

            foreach (var boltGrid in connectionModel.ConnectorGrids.Values)
            {
            
                if (boltGrid is Model.BoltGrid)
                {
                    var boltGridOM = new OpenModel.Connection.BoltGrid();
                    FillBoltGrid(boltGridOM, boltGrid);
                    if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].BoltGrids == null)
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].BoltGrids = new List<OpenModel.Connection.BoltGrid>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].BoltGrids.Add(boltGridOM);
                }
            }
        }

        /// <summary>
        /// Fills an OpenModel bolt grid from a fastener grid. Fastener properties are copied one to
        /// one, with both HoleDiameter and BoreHole taken from BoreHole. Fastener positions are
        /// converted from the grid plane to global coordinates, and the connected plates are
        /// recorded both by UniqueId and by export identifier. AddBolts and AddAnchors both rely on
        /// this shared filling.
        /// </summary>
        private void FillBoltGrid(OpenModel.Connection.BoltGrid boltGridOM, IFastenerGrid boltGrid)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.ExportToIOMModel.FillBoltGrid boltgrid {0}", boltGrid.Name));
            boltGridOM.Id = boltGrid.Id;

            boltGridOM.BoltAssemblyName = boltGrid.FastenerProperties.BoltAssemblyName;
            boltGridOM.Diameter = boltGrid.FastenerProperties.Diameter;
            boltGridOM.HeadDiameter = boltGrid.FastenerProperties.HeadDiameter;
            boltGridOM.HoleDiameter = boltGrid.FastenerProperties.BoreHole;
            boltGridOM.HeadHeight = boltGrid.FastenerProperties.HeadThickness;
            boltGridOM.DiagonalHeadDiameter = boltGrid.FastenerProperties.DiagonalHeadDiameter;
            boltGridOM.BoreHole = boltGrid.FastenerProperties.BoreHole;
            boltGridOM.TensileStressArea = boltGrid.FastenerProperties.ConnectorTensileArea;
            boltGridOM.NutThickness = boltGrid.FastenerProperties.NutThickness;
            // AnchorLen takes the length of the first fastener only; an empty grid leaves
            // AnchorLen at its default.
            if (boltGrid.Fasteners.Count > 0)
            {
                boltGridOM.AnchorLen = boltGrid.Fasteners[0].Length;
            }
            boltGridOM.Material = boltGrid.FastenerProperties.GradeName;

            // The grid LCS must be a Matrix44. Origin and all three axes are copied straight from
            // that matrix.
            var matrix = boltGrid.LCS as Matrix44;
            var lcsOrigin = matrix.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0d, 0d, 0d)).ToIndoPoint3D();
            var lCS = new Matrix44(lcsOrigin, matrix.AxisX, matrix.AxisY);
            boltGridOM.Origin = new Point3D() { X = matrix.Origin.X, Y = matrix.Origin.Y, Z = matrix.Origin.Z };
            boltGridOM.AxisX = new Vector3D() { X = matrix.AxisX.DirectionX, Y = matrix.AxisX.DirectionY, Z = matrix.AxisX.DirectionZ };
            boltGridOM.AxisY = new Vector3D() { X = matrix.AxisY.DirectionX, Y = matrix.AxisY.DirectionY, Z = matrix.AxisY.DirectionZ };
            boltGridOM.AxisZ = new Vector3D() { X = matrix.AxisZ.DirectionX, Y = matrix.AxisZ.DirectionY, Z = matrix.AxisZ.DirectionZ };
            // The position list is pre-sized to the fastener count because exactly one point is
            // added per fastener.
            boltGridOM.Positions = new List<Point3D>(boltGrid.Fasteners.Count);

            foreach (var bolt in boltGrid.Fasteners)
            {
                // PositionInGrid is a 2D location in the grid plane; it is lifted to Z = 0 and
                // mapped to global coordinates. For a grid at (100, 0, 0) with global-aligned
                // axes, a bolt at (30, 40) exports as (130, 40, 0).
                var point = bolt.PositionInGrid;
                var position = matrix.TransformToGCS(new CI.Geometry3D.Point3D() { X = point.X, Y = point.Y, Z = 0 });
                boltGridOM.Positions.Add(new Point3D() { X = position.X, Y = position.Y, Z = position.Z });
            }
            // ConnectedPlates records the UniqueId of each connected part's plate, in the same
            // order as ConnectedParts.
            boltGridOM.ConnectedPlates = new List<int>(boltGrid.ConnectedParts.Count);
            foreach (var r in boltGrid.ConnectedParts)
            {
                boltGridOM.ConnectedPlates.Add(r.Plate.UniqueId);
            }
            // ConnectedPartIds holds export identifiers instead of numbers. Parts that are Plate
            // objects use GetIdentificator directly, ConnectorGridPart entries use their inner
            // plate, and any other kind of part is left out, so this list can be shorter than
            // ConnectedPlates.
            boltGridOM.ConnectedPartIds = new List<string>();
            foreach (var con in boltGrid.ConnectedParts)
            {
                var plate = con as Plate;
                if (plate != null)
                {
                    boltGridOM.ConnectedPartIds.Add(GetIdentificator(plate));
                }
                else
                {
                    var conPart = con as ConnectorGridPart;
                    if (conPart != null)
                    {
                        boltGridOM.ConnectedPartIds.Add(GetIdentificator(conPart.Plate));
                    }
                }
            }
        }

        /// <summary>
        /// Gives the export identifier a bolt grid uses for a plate. A plate inside a connected
        /// beam's assembly maps to that beam: its OriginalModelId or "Beam{Id}", so bolting a
        /// flange refers to the beam. A plate in any other assembly returns an empty string. A
        /// standalone plate uses its own OriginalModelId or "Plate{UniqueId}".
        /// </summary>
        private string GetIdentificator(IPlate plate)
        {
            if (plate.Assembly != null)
            {
                var connectedBeam = plate.Assembly as IConnectedBeam;
                if (connectedBeam != null)
                {
                    if (string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId))
                    {
                        return this.GetBeamIdentificator(connectedBeam);
                    }
                    else
                    {
                        return connectedBeam.OriginalModelId;
                    }
                }
                return "";
            }

            if (!string.IsNullOrWhiteSpace(plate.OriginalModelId))
            {
                return plate.OriginalModelId;
            }
            return this.GetPlateIdentificator(plate);
        }

        /// <summary>
        /// Writes the design-code setup into OpenModel.ConnectionSetup. First it makes sure the
        /// process-wide SharedAppData container exists and has an IUnitsProvider registered; these
        /// registrations persist after the export and are visible to other code that uses the
        /// container. Only the first CodeSetup entry of the contract is used.
        /// </summary>
        public void AddCodeSetup(OpenModelContainer openModelContainer, ConnectionDataContract connectionDataContract)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddCodeSetup");
            if (SharedAppData.Container == null)
            {
                ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddCodeSetup register UnityContainer");
                SharedAppData.Container = new Unity.UnityContainer();
            }
            if (!SharedAppData.Container.IsRegistered<IUnitsProvider>())
            {
                ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddCodeSetup register UnitsProvider");
                var unitProvider = new UnitsProvider();
                SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitProvider);
            }



            // The null-conditional chain makes a null contract or a null CodeSetup compare as
            // false, so both cases fall through to the log-only branch and leave ConnectionSetup
            // untouched.
            if (connectionDataContract?.CodeSetup?.Count > 0)
            {
                var item = connectionDataContract.CodeSetup.First();
                var codeFactory = new CodeSetupFactory(SharedAppData.Container);
                // The factory is resolved from the shared container and creates the setup handler
                // for the entry's TypeId; that handler's ToIOM call below copies the library data
                // into the connection setup.
                var s = SharedAppData.Container.Resolve<CodeSetupFactory>().CreateType(item.Value.TypeId);
                openModelContainer.OpenModel.ConnectionSetup = new OpenModel.ConnectionSetup();
                // The steel setup class is chosen by the header's design code; any code not
                // listed, including ones with a known name but no case here, falls back to the
                // ECEN setup.
                switch (connectionDataContract.HeaderData.DesignCode)
                {
                    case SyneLin.WsLibCssService.CodeType.EC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupECEN();
                        break;
                    case SyneLin.WsLibCssService.CodeType.AISC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupAISC();
                        break;
                    case SyneLin.WsLibCssService.CodeType.CISC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupCISC();
                        break;
                    case SyneLin.WsLibCssService.CodeType.AUS:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupAUS();
                        break;
                    case SyneLin.WsLibCssService.CodeType.RUS:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupRUS();
                        break;
                    case SyneLin.WsLibCssService.CodeType.IND:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupIND();
                        break;
                    case SyneLin.WsLibCssService.CodeType.HKG:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupHKG();
                        break;
                    default:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupECEN();
                        break;
                        
                }
                // InitByCode runs once, before ToIOM, so values that ToIOM writes are not reset by
                // the code initialisation afterwards.
                openModelContainer.OpenModel.ConnectionSetup.InitByCode();
                s.ToIOM(item.Value.LibData, openModelContainer.OpenModel.ConnectionSetup);
            }
            else
            {
                ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddCodeSetup code setup not available");
            }

        }

        /// <summary>
        /// Converts a library cross section to an OpenModel one, at most once per section Id per
        /// exporter. A single-component section with a recognised parametric shape becomes a
        /// CrossSectionParameter, filled by OpenModelCssFactory and given the component's material.
        /// Any other single-component section, and every multi-component section, becomes a general
        /// CrossSectionComponent built from outlines. Each new section is added to the OpenModel
        /// and cached before it is returned.
        /// </summary>
        private OpenModel.CrossSection.CrossSection ConvertCSS(GALVENO.StructModel.Libraries.CrossSection.ICrossSection iCss, OpenModel.OpenModel openModel)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.ConvertCSS {0}", iCss.Name));
            object exist = null;
            if (this.omMap.TryGetValue(iCss.Id, out exist))
            {
                return exist as OpenModel.CrossSection.CrossSection;
            }

            OpenModel.CrossSection.CrossSection omCss = null;
            // The case patterns below are tested from top to bottom, so a geometry that matches
            // more than one listed type is converted by the first matching case.
            if (iCss.Components.Items.Count == 1)
            {
                omCss = new OpenModel.CrossSection.CrossSectionParameter();
                var comp = iCss.Components.Items.FirstOrDefault();
                switch (comp.Geometry)
                {
                    case Rectangle2D rec:
                        OpenModelCssFactory.GetRectangle2DParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case Trapezoid1 t:
                        OpenModelCssFactory.GetTrapezoid1Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeI t:
                        OpenModelCssFactory.GetShapeIParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeIBase t:
                        OpenModelCssFactory.GetShapeIBaseParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case BeamShapeIHaunchChamfer t:
                        OpenModelCssFactory.GetShapeIHaunchChamferParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeT t:
                        OpenModelCssFactory.GetShapeTParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeT1 t:
                        OpenModelCssFactory.GetShapeT1Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeT2 t:
                        OpenModelCssFactory.GetShapeT2Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeTrev t:
                        OpenModelCssFactory.GetShapeTrevParams(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeTrev1 t:
                        OpenModelCssFactory.GetShapeTrev1Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeTrev2 t:
                        OpenModelCssFactory.GetShapeTrev2Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeTChamfer1 t:
                        OpenModelCssFactory.GetShapeTChamfer1Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case ShapeTChamfer2 t:
                        OpenModelCssFactory.GetShapeTChamfer2Params(omCss as CrossSectionParameter, iCss);
                        break;
                    case CssSteelShapeIrec t:
                        OpenModelCssFactory.GetShapeIrec(omCss as CrossSectionParameter, iCss);
                        break;
                    case CI.Geometry2D.Shapes.Steel.CssSteelChannel t:
                        OpenModelCssFactory.GetSteelChannel(omCss as CrossSectionParameter, iCss);
                        break;
                    case CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow t:
                        OpenModelCssFactory.GetRectangularHollow(omCss as CrossSectionParameter, iCss);
                        break;
                    case CI.Geometry2D.Shapes.Steel.CssSteelAngle t:
                        OpenModelCssFactory.GetAngle(omCss as CrossSectionParameter, iCss);
                        break;
                    case CssSteelShapeTrec t:
                        OpenModelCssFactory.GetShapeTrec(omCss as CrossSectionParameter, iCss);
                        break;
                    // An unrecognised single shape goes through the general outline path. It
                    // returns early, so the parameter-section material assignment after the switch
                    // is skipped; the general section already carries a material per component.
                    default:
                        omCss = GetGeneralCss(openModel, iCss.Components);
                        openModel.AddObject(omCss);
                        omMap.Add(iCss.Id, omCss);
                        return omCss as OpenModel.CrossSection.CrossSection;

                }

                // The material is resolved, and added to the model on first use, only after the
                // factory has filled the shape parameters, and it is attached as a reference to
                // the shared material object.
                var mtrl = GetMaterial(openModel, comp.Material);
                (omCss as CrossSectionParameter).Material = new ReferenceElement(mtrl);
            }
            else
            {
                omCss = GetGeneralCss(openModel, iCss.Components);
            }
            // Registering the section in the model and in omMap at the same point keeps the two
            // consistent. The earlier TryGetValue guard prevents Dictionary.Add from throwing on a
            // duplicate Id.
            openModel.AddObject(omCss);
            omMap.Add(iCss.Id, omCss);
            return omCss as OpenModel.CrossSection.CrossSection;
        }

        /// <summary>
        /// Builds a component-based section with one OpenModel component per library component, in
        /// the library order, each with its own outline, openings and material.
        /// </summary>
        private OpenModel.CrossSection.CrossSection GetGeneralCss(OpenModel.OpenModel openModel, GALVENO.StructModel.Libraries.CrossSection.ICssComponents components)
        {
            OpenModel.CrossSection.CrossSection generalCss = new CrossSectionComponent();

            foreach (var comp in components.Items)
            {
                (generalCss as CrossSectionComponent).Components.Add(GetComponent(openModel, comp));
            }

            return generalCss;
        }

        /// <summary>
        /// Converts one section component into a 2D region with the outer outline and any openings,
        /// and attaches its material through GetMaterial, so materials used only inside general
        /// sections are still registered.
        /// </summary>
        private OpenModel.CrossSection.CssComponent GetComponent(OpenModel.OpenModel openModel, GALVENO.StructModel.Libraries.CrossSection.ICssComponent cssComponent)
        {
            OpenModel.CrossSection.CssComponent omComponent = new OpenModel.CrossSection.CssComponent();
            Region2D region2D = new Region2D();
            region2D.Outline = GetPolyline2D(cssComponent.Geometry.Outline);


            foreach (var openinng in cssComponent.Geometry.Openings)
            {
                region2D.Openings.Add(GetPolyline2D(openinng));
            }


            omComponent.Geometry = region2D;
            var mtrl = GetMaterial(openModel, cssComponent.Material);
            omComponent.Material = new ReferenceElement(mtrl);
            return omComponent;
        }

        /// <summary>
        /// Rebuilds a 2D polyline from its start point and the end point of each segment. Every
        /// source segment becomes a LineSegment2D, so an arc is represented by the chord between
        /// its ends in this conversion.
        /// </summary>
        private PolyLine2D GetPolyline2D(IPolyLine2D polyLine2D)
        {
            var omPolyline = new PolyLine2D();
            omPolyline.StartPoint = new Point2D();
            omPolyline.StartPoint.X = polyLine2D.StartPoint.X;
            omPolyline.StartPoint.Y = polyLine2D.StartPoint.Y;

            foreach (ISegment2D segm in polyLine2D.Segments)
            {
                var omSegm = new LineSegment2D();
                omSegm.EndPoint = new Point2D();
                omSegm.EndPoint.X = segm.EndPoint.X;
                omSegm.EndPoint.Y = segm.EndPoint.Y;
                omPolyline.Segments.Add(omSegm);
            }

            return omPolyline;
        }

        /// <summary>
        /// Builds a standalone ConnectionData with beams (each with its own plates and recomputed
        /// cuts), free plates, cut relations, welds, bolt grids and the concrete blocks of anchor
        /// grids. It registers no nodes, members, cross sections or materials. Its beam identifiers
        /// fall back to Id.ToString() only when OriginalModelId is null, so an empty string is kept
        /// as the key; this differs from the "Beam{Id}" fallback used by ExportToIOMModel.
        /// </summary>
        public OpenModel.Connection.ConnectionData ExportToIOM(IConnectionModel connectionModel)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM");

            var connection = connectionModel as ConnectionModel;
            OpenModel.Connection.ConnectionData iom = new SyneLin.OpenModel.Connection.ConnectionData()
            {
                Plates = new List<SyneLin.OpenModel.Connection.PlateData>(connectionModel.Parts.Count),
                Beams = new List<SyneLin.OpenModel.Connection.BeamData>(connectionModel.Beams.Count),
                BoltGrids = new List<OpenModel.Connection.BoltGrid>(connectionModel.ConnectorGrids.Count),
                Welds = new List<SyneLin.OpenModel.Connection.WeldData>(connectionModel.Welds.Count),
                ConcreteBlocks = new List<OpenModel.Connection.ConcreteBlockData>(),
                CutBeamByBeams = new List<CutBeamByBeamData>(),
                AnchorGrids = new List<OpenModel.Connection.AnchorGrid>(),
                FoldedPlates = new List<FoldedPlateData>(),
                ConenctionPointId = connection?.NodeId  > 0 ? connection.NodeId : 1
            };

            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export beams");
            foreach (var beam in connectionModel.Beams.Values)
            {
                var ibeam = new OpenModel.Connection.BeamData()
                {
                    Id = beam.Id,
                    Name = beam.Name,
                    OriginalModelId = beam.OriginalModelId ?? beam.Id.ToString(),
                    Plates = new List<PlateData>(),
                    IsNegativeObject = beam.BeamType == BeamType.NegativeObject,
                    IsAdded = beam.BeamType == Model.BeamType.Added,
                    AutoAddCutByWorkplane = false,
                    Cuts = new List<CutData>(beam.Cuts.Count),
                };
                // MprlName prefers the library MPRLName and falls back to the section name; a beam
                // without a section is labelled "GeneralSteel" with an empty MprlName.
                if (beam.CrossSection != null)
                {
                    ibeam.CrossSectionType = beam.CrossSection.CrossSectionType.ToString();
                    if (string.IsNullOrWhiteSpace(beam.CrossSection.MPRLName))
                    {
                        ibeam.MprlName = beam.CrossSection.Name;
                    }
                    else
                    {
                        ibeam.MprlName = beam.CrossSection.MPRLName;
                    }
                }
                else
                {
                    ibeam.CrossSectionType = "GeneralSteel";
                    ibeam.MprlName = "";
                }
                // A beam's own plates are exported inside its BeamData; standalone parts are
                // exported separately into iom.Plates below.
                foreach (var plate in beam.Plates.Values)
                {
                    var iplate = this.CreatePlate(plate);
                    ibeam.Plates.Add(iplate);
                }

                foreach (ICut cut in beam.Cuts)
                {
                    // The cut normal is rebuilt from a matrix placed at the plane point. The
                    // angles in degrees between the original normal and the matrix X and Y axes
                    // drive rotations of 90° minus each angle about X and then Y, and the rotated
                    // Z axis is exported as the normal. If the matrix starts with global axes, a
                    // normal of (0,0,1) is at 90° to both, both rotations are zero, and the
                    // exported normal stays the unrotated Z axis.
                    Matrix44 matrix = new Matrix44(cut.CuttingPlane.PointOnPlane.ToIndoPoint3D());
                    double angleAxisY = System.Windows.Media.Media3D.Vector3D.AngleBetween(cut.CuttingPlane.NormalVector, matrix.AxisX.ToMediaVector());
                    double angleAxisZ = System.Windows.Media.Media3D.Vector3D.AngleBetween(cut.CuttingPlane.NormalVector, matrix.AxisY.ToMediaVector());
                    matrix.Rotate(Math.PI / 2.0 - Conversions.DegreesToRadians(angleAxisZ), Axis.X);
                    matrix.Rotate(Math.PI / 2.0 - Conversions.DegreesToRadians(angleAxisY), Axis.Y);
                    ibeam.Cuts.Add(new CutData()
                    {
                        NormalVector = new OpenModel.Geometry3D.Vector3D() { X = matrix.AxisZ.DirectionX, Y = matrix.AxisZ.DirectionY, Z = matrix.AxisZ.DirectionZ },
                        PlanePoint = new OpenModel.Geometry3D.Point3D() { X = cut.CuttingPlane.PointOnPlane.X, Y = cut.CuttingPlane.PointOnPlane.Y, Z = cut.CuttingPlane.PointOnPlane.Z }
                    });
                }
                iom.Beams.Add(ibeam);
            }

            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export plates");
            // Only parts that are IPlate are exported as plates; other part kinds are ignored.
            foreach (var part in connectionModel.Parts.Values)
            {
                if (part is IPlate plate)
                {
                    var iPlate = this.CreatePlate(plate);
                    iom.Plates.Add(iPlate);
                }
            }
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export cuts");

            //cuts
            foreach (var beam in connectionModel.Beams.Values)
            {
                // The beam's own entry is found with the same null-only fallback used when it was
                // created above; if no entry matches, no cut relations are added for this beam.
                var iomBeam = iom.Beams.Find(x => x.OriginalModelId == (beam.OriginalModelId ?? beam.Id.ToString()));

                foreach (ICut cut in beam.Cuts)
                {
                    // Plate-surface cuts become cut relations. A plate inside a connected beam's
                    // assembly makes that beam the cutting object; a standalone Plate is matched
                    // to its exported PlateData by OriginalModelId or "Plate{UniqueId}", the same
                    // key CreatePlate sets. Both kinds use FarSide orientation and no weld.
                    var wsPlate = cut.CuttingPlane as PlateSurface;
                    if (wsPlate != null)
                    {
                        var cuttigBeam = wsPlate.Plate.Assembly as IConnectedBeam;
                        if (cuttigBeam != null)
                        {
                            var iomCuttingBeam = iom.Beams.Find(x => x.OriginalModelId == (cuttigBeam.OriginalModelId ?? cuttigBeam.Id.ToString()));
                            if (iomCuttingBeam != null && iomBeam != null)
                            {
                                iom.CutBeamByBeams.Add(new CutBeamByBeamData()
                                {
                                    CuttingObject = new ReferenceElement(iomCuttingBeam),
                                    ModifiedObject = new ReferenceElement(iomBeam),
                                    Orientation = CutOrientation.FarSide,
                                    IsWeld = false
                                });
                            }
                        }
                        else
                        {
                            var plate = wsPlate.Plate as Plate;
                            if (plate != null)
                            {
                                var iomCuttingPlate = iom.Plates.Find(x =>
                                    x.OriginalModelId == (string.IsNullOrWhiteSpace(plate.OriginalModelId) ? this.GetPlateIdentificator(plate) : plate.OriginalModelId));
                                if (iomCuttingPlate != null && iomBeam != null)
                                {

                                    iom.CutBeamByBeams.Add(new CutBeamByBeamData()
                                    {
                                        CuttingObject = new ReferenceElement(iomCuttingPlate),
                                        ModifiedObject = new ReferenceElement(iomBeam),
                                        Orientation = CutOrientation.FarSide,
                                        IsWeld = false
                                    });
                                }

                            }
                        }
                    }
                }
                ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export cuts by nvol");
                // A negative-object beam also cuts every beam named as ModifiedObject in a
                // CutBeamParamWrp whose CuttingObject is this beam. These relations keep the
                // default orientation and method of CutBeamByBeamData.
                if (beam.BeamType == BeamType.NegativeObject)
                {
                    foreach (var par in connectionModel.Parameters)
                    {
                        var par2 = par.Value;
                        var cutBeamParam = par2 as CutBeamParamWrp;
                        if (cutBeamParam != null && cutBeamParam.CuttingObject.Id == beam.Id)
                        {
                            var iomModifiedBeam = iom.Beams.Find(x => x.OriginalModelId == (cutBeamParam.ModifiedObject.OriginalModelId ?? cutBeamParam.ModifiedObject.Id.ToString()));
                            var iomNOVBeam = iom.Beams.Find(x => x.OriginalModelId == (beam.OriginalModelId ?? beam.Id.ToString()));

                            if (iomModifiedBeam != null)
                            {
                                iom.CutBeamByBeams.Add(new CutBeamByBeamData()
                                {
                                    CuttingObject = new ReferenceElement(iomNOVBeam),
                                    ModifiedObject = new ReferenceElement(iomModifiedBeam),
                                    IsWeld = false
                                });
                            }
                        }
                    }
                }
            }

            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export welds");
            //welds
            foreach (var iWeld in connectionModel.Welds.Values)
            {
                CI.Geometry3D.IPoint3D start;
                CI.Geometry3D.IPoint3D end;
                var weld = new WeldData()
                {
                    ConnectedPartIds = new List<string>()
                };
                foreach (var item in iWeld.ConnectedParts)
                {
                    var plate = item as Plate;
                    if (plate != null)
                    {
                        if (plate.Assembly != null)
                        {
                            var conBeam = plate.Assembly as IConnectedBeam;
                            if (conBeam != null)
                            {
                                if (string.IsNullOrWhiteSpace(conBeam.OriginalModelId))
                                {
                                    weld.ConnectedPartIds.Add(conBeam.Id.ToString());
                                }
                                else
                                {
                                    weld.ConnectedPartIds.Add(conBeam.OriginalModelId);
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(plate.OriginalModelId))
                            {
                                weld.ConnectedPartIds.Add(plate.OriginalModelId);
                            }
                            else
                            {
                                weld.ConnectedPartIds.Add(this.GetPlateIdentificator(plate));
                            }
                        }
                    }
                }
                weld.Id = iWeld.UniqueId;
                weld.Material = iWeld.Material.Name;
                weld.Name = iWeld.Name;
                weld.Thickness = iWeld.Size;
                // The weld line runs along the related plate edge; without one, both ends are
                // exported as default points, so the weld has zero length.
                if (iWeld.Geometry.RelatedPltEdge != null)
                {
                    start = iWeld.Geometry.RelatedPltEdge.StartPoint;
                    end = iWeld.Geometry.RelatedPltEdge.EndPoint;
                }
                else
                {
                    start = new CI.Geometry3D.Point3D();
                    end = new CI.Geometry3D.Point3D();
                }
                var s = new Point3D() { X = start.X, Y = start.Y, Z = start.Z };
                var e = new Point3D() { X = end.X, Y = end.Y, Z = end.Z };
                weld.Start = s;
                weld.End = e;
                iom.Welds.Add(weld);
            }

            ideaLogger.LogInformation("ConnectionExporter.ExportToIOM export bolt grid");
            //bolts
            foreach (var boltGrid in connectionModel.ConnectorGrids.Values)
            {
                var iGrid = new OpenModel.Connection.BoltGrid();
                if (boltGrid is IAnchorGrid)
                {
                    iGrid.IsAnchor = true;
                    var ags = boltGrid as Model.AnchorGrid;
                    var icb = ags.ConcreteBlock;
                    var cb = new ConcreteBlockData()
                    {
                        Material = icb.Material.Name,
                        Depth = icb.Depth,
                        Id = icb.Id,
                        Name = icb.Name
                    };

                    var region3D = new Region3D(icb.Geometry);
                    var matrix = icb.LCS as Matrix44;
                    var lcsOrigin = matrix.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0d, 0d, 0d)).ToIndoPoint3D();
                    // This frame is built with all four arguments, including the block's AxisZ,
                    // while CreatePlate and AddAnchors build theirs from X and Y only.
                    var lCS = new Matrix44(lcsOrigin, matrix.AxisX, matrix.AxisY, matrix.AxisZ);
                    GeomOperation.TransformToLCS(matrix, region3D);
                    cb.OutlinePoints = ConnectionExporter.GetPoints(region3D.Outline);
                    cb.Region = ConnectionExporter.GetSvgRegion(region3D.Outline);
                    cb.Origin = new Point3D() { X = lCS.Origin.X, Y = lCS.Origin.Y, Z = lCS.Origin.Z };
                    if (ags.BasePlate == null)
                    {
                        cb.Center = cb.Origin;
                    }
                    else
                    {
                        cb.Center = new Point3D() { X = ags.BasePlate.CenterPlane.PointOnPlane.X, Y = ags.BasePlate.CenterPlane.PointOnPlane.Y, Z = ags.BasePlate.CenterPlane.PointOnPlane.Z };
                    }
                    var v = lCS.AxisX;
                    cb.AxisX = new Vector3D() { X = v.DirectionX, Y = v.DirectionY, Z = v.DirectionZ };
                    var v1 = lCS.AxisY;
                    cb.AxisY = new Vector3D() { X = v1.DirectionX, Y = v1.DirectionY, Z = v1.DirectionZ };
                    var v2 = lCS.AxisZ;
                    cb.AxisZ = new Vector3D() { X = v2.DirectionX, Y = v2.DirectionY, Z = v2.DirectionZ };
                    iom.ConcreteBlocks.Add(cb);
                }

                iGrid.Id = boltGrid.Id;
                iGrid.BoltAssemblyName = boltGrid.FastenerProperties.BoltAssemblyName;
                iGrid.Diameter = boltGrid.FastenerProperties.Diameter;
                iGrid.HoleDiameter = boltGrid.FastenerProperties.BoreHole;
                // Origin comes from the grid matrix directly, while the axes come from lCS2, which
                // is rebuilt from the matrix's X and Y axes and its mapped origin.
                var matrix2 = boltGrid.LCS as Matrix44;
                var lcsOrigin2 = matrix2.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0d, 0d, 0d)).ToIndoPoint3D();
                var lCS2 = new Matrix44(lcsOrigin2, matrix2.AxisX, matrix2.AxisY);
                iGrid.Origin = new Point3D() { X = matrix2.Origin.X, Y = matrix2.Origin.Y, Z = matrix2.Origin.Z };
                var v3 = lCS2.AxisX;
                iGrid.AxisX = new Vector3D() { X = v3.DirectionX, Y = v3.DirectionY, Z = v3.DirectionZ };
                var v4 = lCS2.AxisY;
                iGrid.AxisY = new Vector3D() { X = v4.DirectionX, Y = v4.DirectionY, Z = v4.DirectionZ };
                var v5 = lCS2.AxisZ;
                iGrid.AxisZ = new Vector3D() { X = v5.DirectionX, Y = v5.DirectionY, Z = v5.DirectionZ };
                iGrid.Positions = new List<Point3D>(boltGrid.Fasteners.Count);

                // Positions stay in grid-local coordinates with Z = 0, unlike FillBoltGrid, which
                // maps them to global coordinates; a consumer of ExportToIOM must combine them
                // with Origin and the axes itself.
                foreach (var bolt in boltGrid.Fasteners)
                {
                    var point = bolt.PositionInGrid;
                    iGrid.Positions.Add(new Point3D() { X = point.X, Y = point.Y, Z = 0 });
                }
                iGrid.ConnectedPlates = new List<int>(boltGrid.ConnectedParts.Count);
                foreach (var r in boltGrid.ConnectedParts)
                {
                    iGrid.ConnectedPlates.Add(r.Plate.UniqueId);
                }
                iom.BoltGrids.Add(iGrid);
            }

            return iom;
        }

        /// <summary>
        /// Creates a new OpenModelContainer for one connection and fills it step by step.
        /// OriginSettings records the ISO country code and the current time as creation date. The
        /// two division counts are passed only to AddSolids, for the geometry of plate openings.
        /// The model must be a ConnectionModel: the "as" cast yields null otherwise, and reading
        /// NodeId below then throws.
        /// </summary>
        public OpenModelContainer ExportToIOMModel(IConnectionModel connectionModel, ConnectionDataContract connectionDataContract, int divisionCylindricalTubes = 64, int divisionRectangularTube = 16)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel");

            OpenModelContainer iomContainer = new OpenModelContainer()
            {
                OpenModel = new OpenModel.OpenModel()
                {
                    OriginSettings = new OpenModel.OriginSettings()
                    {
                        CountryCode = CountryCode.ISO,
                        DateOfCreate = DateTime.Now,
                    },
                }
            };

            var connection = connectionModel as ConnectionModel;
            // OM model needs at least node
            ConnectionPoint connectionPoint = new ConnectionPoint();

            // A node at the global origin with Id 1 is added first, so the model always has at
            // least one node for the connection point to reference, even when no beam is exported.
            Point3D origin = new Point3D() { X = 0, Y = 0, Z = 0 };
            origin.Id = 1;
            origin.Name = origin.Id.ToString();
            iomContainer.OpenModel.Point3D.Add(origin);
            connectionPoint.Node = new ReferenceElement(origin);

            List<string> orgIds = new List<string>();
            foreach (var beam in connectionModel.Beams.Values)
            {
                orgIds.Add(string.IsNullOrWhiteSpace(beam.OriginalModelId) ? beam.Id.ToString() : beam.OriginalModelId);
            }
            orgIds.Sort();

            // The connection point uses NodeId when it is positive, otherwise 1, and is named
            // "Conn-" plus that Id, for example "Conn-1".
            connectionPoint.Id = connection.NodeId > 0 ? connection.NodeId : 1;
            connectionPoint.Name = string.Format("Conn-{0}", connectionPoint.Id);
            iomContainer.OpenModel.ConnectionPoint.Add(connectionPoint);

            // This is the single ConnectionData that every later Add step writes to through
            // Connections[Count - 1] or the saved last index, and its ConenctionPointId ties it to
            // the connection point above.
            iomContainer.OpenModel.Connections.Add(new ConnectionData()
            {
                ConenctionPointId = connectionPoint.Id
            });


            // The order is required. AddBeams must run first because AddSolids and
            // AddCutBeamByBeam look up BeamData in the last connection, and AddPlates must precede
            // AddCutBeamByBeam, which looks up plate entries. AddSolids adds negative plates and
            // their cuts after beams and plates exist, AddLoading runs only with a contract, and
            // AddCodeSetup handles a null contract itself.
            AddBeams(connectionModel, connectionPoint, iomContainer);
            AddPlates(connectionModel, iomContainer);
            AddBolts(connectionModel, iomContainer);
            AddAnchors(connectionModel, iomContainer);
            AddWelds(connectionModel, iomContainer);

            AddSolids(connectionModel, iomContainer, divisionCylindricalTubes, divisionRectangularTube);
            AddCutBeamByBeam(connectionModel, iomContainer);
            if (connectionDataContract != null)
            {
                AddLoading(iomContainer, connectionDataContract);
            }
            AddCodeSetup(iomContainer, connectionDataContract);
            return iomContainer;

        }

        /// <summary>
        /// Lists the start point of the first segment and then the end point of every segment, X
        /// and Y only, so a closed 4-segment rectangle yields 5 points with the last equal to the
        /// first. Indexing line[0] throws on a polyline without segments. The capacity of twice the
        /// segment count is only a size hint.
        /// </summary>
        internal static List<Point2D> GetPoints(CI.Geometry3D.IPolyLine3D line)
        {
            var points = new System.Collections.Generic.List<Point2D>(line.Count * 2);

            var startPoint = line[0].StartPoint;
            points.Add(new Point2D() { X = startPoint.X, Y = startPoint.Y });
            foreach (var segment in line.Segments)
            {
                points.Add(new Point2D() { X = segment.EndPoint.X, Y = segment.EndPoint.Y });
            }
            return points;
        }

        /// <summary>
        /// Writes a 3D outline, already in local coordinates, as an SVG-style path using X and Y
        /// only: "M x y" for the start, "L x y" for lines and "A r r 0 0 sweep x y" for arcs.
        /// Segments of any other type are skipped. The large-arc flag is always written as 0.
        /// </summary>
        internal static string GetSvgRegion(CI.Geometry3D.IPolyLine3D line)
        {
            var builder = new StringBuilder();
            var startPoint = line[0].StartPoint;
            builder.AppendFormat("M {0} {1}", startPoint.X, startPoint.Y);
            foreach (var segment in line.Segments)
            {
                if (segment.SegmentType == CI.Geometry3D.SegmentType.Line3D)
                {
                    builder.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                }
                else if (segment.SegmentType == CI.Geometry3D.SegmentType.Arc3D)
                {
                    var arcSeg = segment as CI.Geometry3D.IArcSegment3D;
                    CI.Geometry3D.IPoint3D centre = new CI.Geometry3D.Point3D();
                    // When no centre can be found for an arc, it is written as a straight line to
                    // its end point, so the path stays continuous.
                    if (!GeomOperation.GetCentrePoint(arcSeg, ref centre))
                    {
                        builder.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                    }
                    else
                    {
                        double radius = GeomOperation.GetRadius(arcSeg);
                        System.Windows.Vector toEnd = new System.Windows.Vector(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y);
                        System.Windows.Point mid = new System.Windows.Point(0.5 * (segment.EndPoint.X + segment.StartPoint.X), 0.5 * (segment.EndPoint.Y + segment.StartPoint.Y));
                        System.Windows.Vector expectedIntermediatePointDir = new System.Windows.Vector(-toEnd.Y, toEnd.X);
                        System.Windows.Vector toIntermediate = new System.Windows.Point(arcSeg.IntermedPoint.X, arcSeg.IntermedPoint.Y) - mid;
                        toIntermediate.Normalize();
                        expectedIntermediatePointDir.Normalize();
                        // The sweep flag comes from the sign of the 2D cross product of (start -
                        // centre) and (end - centre): clearly negative gives 0, otherwise 1. For
                        // start (1,0), end (0,1) and centre (0,0) the product is 1·1 − 0·0 = 1, so
                        // the output is " A 1 1 0 0 1 0 1".
                        var addAngle = ((segment.StartPoint.X - centre.X) * (segment.EndPoint.Y - centre.Y) - (segment.StartPoint.Y - centre.Y) * (segment.EndPoint.X - centre.X)).IsLesser(0.0d, 1e-10) ? 0 : 1;
                        builder.AppendFormat(" A {0} {1} 0 0 {4} {2} {3}", radius, radius, segment.EndPoint.X, segment.EndPoint.Y, addAngle);
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same path format for a 2D polyline. Here the arc radius and direction come from the
        /// CircularArcSegment2D itself, which needs the previous point; startPoint is moved to each
        /// segment's end point after writing it, so every arc is measured from the correct start.
        /// Any segment that is not a circular arc is written as a line.
        /// </summary>
        internal static string GetSvgRegion(CI.Geometry2D.IPolyLine2D line)
        {
            var builder = new StringBuilder();
            var startPoint = line.StartPoint;
            builder.AppendFormat("M {0} {1}", startPoint.X, startPoint.Y);
            foreach (var segment in line.Segments)
            {
                if (segment is CI.Geometry2D.CircularArcSegment2D arcSeg)
                {
                    var prevPoint = new System.Windows.Point(startPoint.X, startPoint.Y);
                    var radius = arcSeg.GetRadius(ref prevPoint);
                    // The integer returned by IsCounterClockwise is written directly as the sweep
                    // flag in the arc command.
                    int addAngle = arcSeg.IsCounterClockwise(ref prevPoint);
                    builder.AppendFormat(" A {0} {1} 0 0 {4} {2} {3}", radius, radius, segment.EndPoint.X, segment.EndPoint.Y, addAngle);
                }
                else
                {                    
                    builder.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                }
                startPoint = segment.EndPoint;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Adds cut relations with their full parameters to the last connection. For every
        /// plate-surface cut of a beam, it finds the operation parameter that created the cut to
        /// recover method, orientation, plane side, offset and weld. Cuts between a beam-owned
        /// plate and a beam need a CutBeamParamWrp naming both beams. Standalone plates may match a
        /// CutBeamParamWrp, an EndPlateParamWrp or a BeamSegmentStubParamWrp. Negative-object beams
        /// add their own relations at the end.
        /// </summary>
        public void AddCutBeamByBeam(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddCutBeamByBeam");

            if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams == null)
                openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams = new List<SyneLin.OpenModel.Connection.CutBeamByBeamData>();

            //cuts
            foreach (var beam in connectionModel.Beams.Values)
            {
                // The modified beam is looked up with the "Beam{Id}" fallback used by AddBeams.
                // Rigid-member negative objects have no BeamData, because AddBeams skips them, so
                // iomBeam is null for them and none of their plate cuts produce relations here.
                var iomBeam = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(beam.OriginalModelId) ? this.GetBeamIdentificator(beam) : beam.OriginalModelId));
                foreach (ICut cut in beam.Cuts)
                {
                    var wsPlate = cut.CuttingPlane as PlateSurface;
                    if (wsPlate != null)
                    {
                        var cuttigBeam = wsPlate.Plate.Assembly as IConnectedBeam;
                        if (cuttigBeam != null)
                        {
                            foreach (var par in connectionModel.Parameters)
                            {
                                var cutBeamParam = par.Value as CutBeamParamWrp;
                                // The parameter must name the cutting beam and this beam as the
                                // modified one; the first such parameter whose beams are both
                                // found produces the relation, and the break stops the search
                                // there.
                                if (cutBeamParam != null && cutBeamParam.CuttingObject.Id == cuttigBeam.Id && cutBeamParam.ModifiedObject.Id == beam.Id)
                                {
                                    var iomCuttingBeam = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(cuttigBeam.OriginalModelId) ? this.GetBeamIdentificator(cuttigBeam) : cuttigBeam.OriginalModelId));
                                    if (iomCuttingBeam != null && iomBeam != null)
                                    {
                                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new ReferenceElement(iomCuttingBeam),
                                            ModifiedObject = new ReferenceElement(iomBeam),
                                            IsWeld = cutBeamParam.IsWeld,
                                            Method = (CutMethod)Enum.Parse(typeof(CutMethod), cutBeamParam.Method.ToString()),
                                            Orientation = (CutOrientation)Enum.Parse(typeof(CutOrientation), cutBeamParam.Orientation.ToString()),
                                            PlaneOnCuttingObject = (DistanceComparison)Enum.Parse(typeof(DistanceComparison), cutBeamParam.PlaneOnCuttingObject.ToString()),
                                            Offset = cutBeamParam.Offset
                                        });
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            var plate = wsPlate.Plate as Plate;
                            if (plate != null)
                            {
                                foreach (var par in connectionModel.Parameters)
                                {
                                    var cutBeamParam = par.Value as CutBeamParamWrp;
                                    // For a standalone plate, a CutBeamParamWrp that cuts this
                                    // beam with this plate wins first. If the plate or the beam
                                    // entry is missing, the loop moves on to the next parameter
                                    // rather than trying the end-plate and stub checks for this
                                    // one.
                                    if (cutBeamParam != null && cutBeamParam.CuttingObject.Id == plate.Id && cutBeamParam.ModifiedObject.Id == beam.Id)
                                    {
                                        var iomCuttingPlate = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate.OriginalModelId) ? this.GetPlateIdentificator(plate) : plate.OriginalModelId));
                                        if (iomCuttingPlate == null || iomBeam == null)
                                            continue;

                                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new ReferenceElement(iomCuttingPlate),
                                            ModifiedObject = new ReferenceElement(iomBeam),
                                            IsWeld = cutBeamParam.IsWeld,
                                            Method = (CutMethod)Enum.Parse(typeof(CutMethod), cutBeamParam.Method.ToString()),
                                            Orientation = (CutOrientation)Enum.Parse(typeof(CutOrientation), cutBeamParam.Orientation.ToString()),
                                            PlaneOnCuttingObject = (DistanceComparison)Enum.Parse(typeof(DistanceComparison), cutBeamParam.PlaneOnCuttingObject.ToString()),
                                            Offset = cutBeamParam.Offset
                                        });
                                        break;
                                    }

                                    // An end plate is tied to its cut by sharing the OperationId
                                    // of the end-plate parameter; that relation uses fixed values
                                    // (automatic method, far side, zero offset) and takes only
                                    // IsWeld from the parameter.
                                    var endPlateParam = par.Value as EndPlateParamWrp;
                                    if (endPlateParam != null && endPlateParam.OperationId == plate.OperationId)
                                    {
                                        var endPlate = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate.OriginalModelId) ? this.GetPlateIdentificator(plate) : plate.OriginalModelId));
                                        if (endPlate == null || iomBeam == null)
                                            continue;

                                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new ReferenceElement(endPlate),
                                            ModifiedObject = new ReferenceElement(iomBeam),
                                            IsWeld = endPlateParam.IsWeld,
                                            Method = CutMethod.Automatic,
                                            Orientation = CutOrientation.FarSide,
                                            PlaneOnCuttingObject = DistanceComparison.OnFarSide,
                                            Offset = 0
                                        });
                                        break;
                                    }

                                    // A beam-segment stub matched by OperationId gets the same
                                    // fixed relation as an end plate, but never with a weld.
                                    var stubParam = par.Value as BeamSegmentStubParamWrp;
                                    if (stubParam != null && stubParam.OperationId == plate.OperationId)
                                    {
                                        var stubPlate = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate.OriginalModelId) ? this.GetPlateIdentificator(plate) : plate.OriginalModelId));
                                        if (stubPlate != null && iomBeam != null)
                                        {
                                            openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                            {
                                                CuttingObject = new ReferenceElement(stubPlate),
                                                ModifiedObject = new ReferenceElement(iomBeam),
                                                IsWeld = false,
                                                Method = CutMethod.Automatic,
                                                Orientation = CutOrientation.FarSide,
                                                PlaneOnCuttingObject = DistanceComparison.OnFarSide,
                                                Offset = 0
                                            });
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A negative-object beam cuts the beams named in the CutBeamParamWrp parameters
                // that list it as cutting object. The break after the first relation means at most
                // one relation is added per negative object, even when several parameters name it.
                // Rigid-member negative objects find no BeamData, so AddSolids creates their
                // relations instead.
                if (beam.BeamType == BeamType.NegativeObject)
                {
                    foreach (var par in connectionModel.Parameters)
                    {
                        var cutBeamParam = par.Value as CutBeamParamWrp;
                        if (cutBeamParam != null && cutBeamParam.CuttingObject.Id == beam.Id)
                        {
                            var iomModifiedBeam = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(cutBeamParam.ModifiedObject.OriginalModelId) ? this.GetBeamIdentificator(cutBeamParam.ModifiedObject) : cutBeamParam.ModifiedObject.OriginalModelId));
                            var iomNOVBeam = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(beam.OriginalModelId) ? this.GetBeamIdentificator(beam) : beam.OriginalModelId));
                            if (iomModifiedBeam != null && iomNOVBeam != null)
                            {
                                openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                {
                                    CuttingObject = new ReferenceElement(iomNOVBeam),
                                    ModifiedObject = new ReferenceElement(iomModifiedBeam),
                                    IsWeld = cutBeamParam.IsWeld,
                                    Method = (CutMethod)Enum.Parse(typeof(CutMethod), cutBeamParam.Method.ToString()),
                                    Orientation = (CutOrientation)Enum.Parse(typeof(CutOrientation), cutBeamParam.Orientation.ToString()),
                                    PlaneOnCuttingObject = (DistanceComparison)Enum.Parse(typeof(DistanceComparison), cutBeamParam.PlaneOnCuttingObject.ToString()),
                                    Offset = cutBeamParam.Offset
                                });
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the contract's loads into OpenModel load cases and internal-force results. Each
        /// load becomes a LoadCase of fixed type. Each referenced force is written to a per-beam
        /// ResultOnMember with two relative sections at 0 and 1, and every force is added to both
        /// sections with the same values. All members go into one ResultOnMembers, which replaces
        /// any earlier OpenModelResult on the container.
        /// </summary>
        public void AddLoading(OpenModelContainer openModelContainer, ConnectionDataContract connectionDataContract)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddLoading");

            openModelContainer.OpenModelResult = new OpenModelResult();
            openModelContainer.OpenModelResult.ResultOnMembers = new List<ResultOnMembers>();
            Dictionary<int, ResultOnMember> toOMResMembers = new Dictionary<int, ResultOnMember>();
            ResultOnMembers resultMembers = new ResultOnMembers() { Members = new List<ResultOnMember>() };

            foreach (var value in connectionDataContract.Loads.Values)
            {
                LoadCase loadCase = new LoadCase();
                loadCase.Id = value.Id;
                loadCase.Name = value.Name;
                loadCase.LoadType = LoadCaseType.Other;
                loadCase.Type = LoadCaseSubType.PermanentDeadAndCranes;
                loadCase.Variable = VariableType.Fixed;

                // The load case is added to the model before its forces are processed; results
                // refer to it only through its Id in ResultOfLoading.
                openModelContainer.OpenModel.AddObject(loadCase);

                foreach (var inForce in value.InternalForces)
                {
                    InternalForcesData forceData;
                    // Force ids that are missing from the Forces dictionary are skipped silently,
                    // so a load can end up with fewer results than it lists.
                    if (connectionDataContract.Forces.TryGetValue(inForce, out forceData))
                    {
                        ResultOnMember resOnMember = null;
                        // The first force on a beam creates its member result with the two
                        // sections; later forces on the same beam, from this or other load cases,
                        // reuse it, so each section collects one result per force. The member Id
                        // is the force's BeamId.
                        if (!toOMResMembers.ContainsKey(forceData.BeamId))
                        {
                            resOnMember = new ResultOnMember();
                            resOnMember.Member = new OpenModel.Result.Member() { Id = forceData.BeamId, MemberType = MemberType.Member1D };
                            resOnMember.ResultType = ResultType.BasicResult;
                            resOnMember.Results = new List<ResultBase>();
                            var zero = new ResultOnSection()
                            {
                                AbsoluteRelative = AbsoluteRelative.Relative,
                                Position = 0.0d,
                            };
                            resOnMember.Results.Add(zero);

                            var one = new ResultOnSection()
                            {
                                AbsoluteRelative = AbsoluteRelative.Relative,
                                Position = 1.0d,
                            };
                            resOnMember.Results.Add(one);

                            resultMembers.Members.Add(resOnMember);
                            toOMResMembers[forceData.BeamId] = resOnMember;
                        }
                        else
                        {
                            resOnMember = toOMResMembers[forceData.BeamId];
                        }

                        // Signs are flipped component by component depending on which end the
                        // force belongs to. With IsBegin true the "end" array applies, negating N,
                        // Mx and Mz and keeping Vy, Vz and My; with IsBegin false the "beg" array
                        // negates Vy, Vz and My instead. For N = 10, an IsBegin force exports N =
                        // -10 and the other exports N = 10.
                        float[] beg = new float[] { 1, -1, -1, 1, -1, 1 };
                        float[] end = new float[] { -1, 1, 1, -1, 1, -1 };
                        float[] coef = beg;
                        if (forceData.IsBegin)
                            coef = end;

                        foreach (var res in resOnMember.Results)
                        {
                            var resOnSection = res as ResultOnSection;
                            if (resOnSection != null)
                            {
                                ResultOfInternalForces resultOfInternalForces = new ResultOfInternalForces();
                                resultOfInternalForces.Loading = new ResultOfLoading();
                                resultOfInternalForces.Loading.Id = loadCase.Id;
                                resultOfInternalForces.Loading.LoadingType = LoadingType.LoadCase;
                                resultOfInternalForces.Loading.Items = new List<ResultOfLoadingItem>();
                                // Each result refers to its load case by Id and type, with a
                                // single loading item of coefficient 1.
                                resultOfInternalForces.Loading.Items.Add(new ResultOfLoadingItem() { Coefficient = 1 });
                                // The coefficient index for each component is fixed: N uses 0, Vy
                                // (as Qy) 1, Vz (as Qz) 2, Mx 3, My 4 and Mz 5, although the
                                // assignments below are not in that order.
                                resultOfInternalForces.N = forceData.N * coef[0];
                                resultOfInternalForces.My = forceData.My * coef[4];
                                resultOfInternalForces.Qz = forceData.Vz * coef[2];
                                resultOfInternalForces.Mz = forceData.Mz * coef[5];
                                resultOfInternalForces.Qy = forceData.Vy * coef[1];
                                resultOfInternalForces.Mx = forceData.Mx * coef[3];
                                resOnSection.Results.Add(resultOfInternalForces);
                            }
                        }
                    }
                }
            }
            // The single resultMembers instance is filled by every load case and added once.
            openModelContainer.OpenModelResult.ResultOnMembers.Add(resultMembers);


        }

        /// <summary>
        /// Returns the OpenModel material for a library material, converting it once per material
        /// Id. Steel, concrete and bolt-grade materials are dispatched to their fill methods; any
        /// other kind returns null and is not cached. Callers such as AddSolids read Name from the
        /// result, so they depend on the material being one of these three kinds.
        /// </summary>
        private Material GetMaterial(OpenModel.OpenModel openStructModel, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.GetMaterial {0}", material.Name));
            object exist = null;
            if (this.matMap.TryGetValue(material.Id, out exist))
            {
                return exist as Material;
            }

            Material iMat = null;
            switch (material)
            {
                case GALVENO.StructModel.Libraries.Material.MaterialSteel matsteel:
                    iMat = FillMatSteel(openStructModel, matsteel);
                    break;
                case GALVENO.StructModel.Libraries.Material.MaterialConcrete matConc:
                    iMat = FillMatConcrete(openStructModel, matConc);
                    break;
                case GALVENO.StructModel.Libraries.Material.MaterialBoltGrade matBolt:
                    iMat = FillMatBoltGrade(openStructModel, matBolt);
                    break;
            }

            if (iMat != null)
            {
                matMap.Add(material.Id, iMat);
            }
            return iMat;
        }

        /// <summary>
        /// Creates the code-specific steel material with its strength values, then copies the
        /// common elastic and thermal properties, converting the user curves, and adds the result
        /// to the model's MatSteel list. An unlisted steel type becomes a plain MatSteelEc2 with
        /// only the common properties set.
        /// </summary>
        private MatSteel FillMatSteel(OpenModel.OpenModel openStructModel, GALVENO.StructModel.Libraries.Material.MaterialSteel materialSteel)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.FillMatSteel {0}", materialSteel.Name));
            MatSteel iMat = null;
            switch (materialSteel)
            {
                case GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN ecen:
                    iMat = new MatSteelEc2()
                    {
                        fy = ecen.fy,
                        fy40 = ecen.fy40,
                        fu = ecen.fu,
                        fu40 = ecen.fu40,
                        DiagramType = ecen.DiagramType,
                        UserDiagram = ConverPolygon(ecen.UserDiagram),
                        MaterialStrength = ConverMaterialStrength(ecen.MaterialStrength)
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.American.MatSteelASTM ast:
                    iMat = new MatSteelAISC()
                    {
                        fy = ast.fy,
                        fy40 = ast.fy40,
                        fu = ast.fu,
                        fu40 = ast.fu40
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.Canadian.MatSteelCAN can:
                    iMat = new MatSteelCISC()
                    {
                        fy = can.fy,
                        fu = can.fu
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.AUS.MatSteelAUS aus:
                    iMat = new MatSteelAUS()
                    {
                        PhiOMFu = aus.PhiOMFu,
                        PhiOMFy = aus.PhiOMFy,
                        fu = aus.fu,
                        fy = aus.fy,
                        MaterialStrength = ConverMaterialStrength(aus.MaterialStrength)
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.CHN.MatSteelCHN chn:
                    iMat = new MatSteelCHN()
                    {
                        PhiOMFu = chn.PhiOMFu,
                        PhiOMFy = chn.PhiOMFy,
                        fu = chn.fu,
                        fy = chn.fy,
                        MaterialStrength = ConverMaterialStrength(chn.MaterialStrength)
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.HKG.MatSteelHKG hkg:
                    iMat = new MatSteelHKG()
                    {
                        GammaOVfu = hkg.GammaOVfu,
                        GammaOVfy = hkg.GammaOVfy,
                        fu = hkg.fu,
                        fy = hkg.fy,
                        MaterialStrength = ConverMaterialStrength(hkg.MaterialStrength) 
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.IND.MatSteelIND ind:
                    iMat = new MatSteelIND()
                    {
                        GammaOVfu = ind.GammaOVfu,
                        GammaOVfy = ind.GammaOVfy,
                        fu = ind.fu,
                        fy = ind.fy,
                        MaterialStrength = ConverMaterialStrength(ind.MaterialStrength)
                    };
                    break;
                default:
                    iMat = new MatSteelEc2();
                    break;
            }


            // The common properties are set after the switch, so every branch, including the
            // default one, gets the same elastic, mass and thermal values.
            iMat.E = materialSteel.E;
            iMat.G = materialSteel.G;
            iMat.Id = materialSteel.Id;
            iMat.IsDefaultMaterial = materialSteel.IsDefaultMaterial;
            iMat.Name = materialSteel.Name;
            iMat.OrderInCode = materialSteel.OrderInCode;
            iMat.Poisson = materialSteel.Poisson;
            iMat.SpecificHeat = materialSteel.SpecificHeat;
            iMat.StateOfThermalConductivity = materialSteel.StateOfThermalConductivity;
            iMat.StateOfThermalExpansion = materialSteel.StateOfThermalExpansion;
            iMat.StateOfThermalSpecificHeat = materialSteel.StateOfThermalSpecificHeat;
            iMat.StateOfThermalStrain = materialSteel.StateOfThermalStrain;
            iMat.StateOfThermalStressStrain = materialSteel.StateOfThermalStressStrain;
            iMat.ThermalConductivity = materialSteel.ThermalConductivity;
            iMat.ThermalExpansion = materialSteel.ThermalExpansion;
            iMat.UnitMass = materialSteel.UnitMass;
            iMat.UserThermalConductivityCurvature = ConverPolygon(materialSteel.UserThermalConductivityCurvature);
            iMat.UserThermalExpansionCurvature = ConverPolygon(materialSteel.UserThermalExpansionCurvature);
            iMat.UserThermalSpecificHeatCurvature = ConverPolygon(materialSteel.UserThermalSpecificHeatCurvature);
            iMat.UserThermalStrainCurvature = ConverPolygon(materialSteel.UserThermalStrainCurvature);
            iMat.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialSteel.UserThermalStressStrainCurvature);

            openStructModel.MatSteel.Add(iMat);
            return iMat;
        }

        /// <summary>
        /// Same pattern for concrete: a code-specific class with its strength values, then the
        /// shared properties, then registration in the model's MatConcrete list. An unlisted
        /// concrete type becomes a plain MatConcreteEc2.
        /// </summary>
        private OpenModel.Material.MatConcrete FillMatConcrete(OpenModel.OpenModel openStructModel, GALVENO.StructModel.Libraries.Material.MaterialConcrete materialConcrete)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.FillMatConcrete {0}", materialConcrete.Name));
            MatConcrete iMat = null;
            switch (materialConcrete)
            {
                case GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN ecen:
                    iMat = new MatConcreteEc2()
                    {
                        CalculateDependentValues = ecen.CalculateDependentValues,
                        Fck = ecen.Fck,
                        Ecm = ecen.Ecm,
                        Epsc1 = ecen.Epsc1,
                        Epsc2 = ecen.Epsc2,
                        Epsc3 = ecen.Epsc3,
                        Epscu1 = ecen.Epscu1,
                        Epscu2 = ecen.Epscu2,
                        Epscu3 = ecen.Epscu3,
                        Fctm = ecen.Fctm,
                        Fctk_0_05 = ecen.Fctk_0_05,
                        Fctk_0_95 = ecen.Fctk_0_95,
                        NFactor = ecen.NFactor,
                        Fcm = ecen.Fcm,
                        StoneDiameter = ecen.StoneDiameter,
                        CementClass = (ConcCementClass)Enum.Parse(typeof(ConcCementClass), ecen.CementClass.ToString()),
                        AggregateType = (ConcAggregateType)Enum.Parse(typeof(ConcAggregateType), ecen.AggregateType.ToString()),
                        DiagramType = (ConcDiagramType)Enum.Parse(typeof(ConcDiagramType), ecen.DiagramType.ToString()),
                        SilicaFume = ecen.SilicaFume,
                        PlainConcreteDiagram = ecen.PlainConcreteDiagram,
                        UserDiagram = ConverPolygon(ecen.UserDiagram),

                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.American.MatConcreteACI ast:
                    iMat = new MatConcreteACI()
                    {
                        Fcc = ast.Fcc

                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.Canadian.MatConcreteCAN can:
                    // Canadian concrete is written as a MatConcreteACI with its Fcc, the same
                    // class as American concrete.
                    iMat = new MatConcreteACI()
                    {
                        Fcc = can.Fcc
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.AUS.MatConcreteAUS aus:
                    iMat = new MatConcreteAUS()
                    {
                        Fcc = aus.Fcc
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.CHN.MatConcreteCHN chn:
                    // The Chinese concrete class receives the library Fcc value in its Fck
                    // property.
                    iMat = new MatConcreteCHN()
                    {
                        Fck = chn.Fcc
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.HKG.MatConcreteHKG hkg:
                    iMat = new MatConcreteHKG()
                    {
                        Fcu = hkg.Fcu,
                        Epscu2 = hkg.Epscu2
                    };
                    break;
                case GALVENO.StructModel.Libraries.Material.IND.MatConcreteIND ind:
                    iMat = new MatConcreteIND()
                    {
                        Fck = ind.Fck
                    };
                    break;
                default:
                    iMat = new MatConcreteEc2();
                    break;
            }


            iMat.E = materialConcrete.E;
            iMat.G = materialConcrete.G;
            iMat.Id = materialConcrete.Id;
            iMat.IsDefaultMaterial = materialConcrete.IsDefaultMaterial;
            iMat.Name = materialConcrete.Name;
            iMat.OrderInCode = materialConcrete.OrderInCode;
            iMat.Poisson = materialConcrete.Poisson;
            iMat.SpecificHeat = materialConcrete.SpecificHeat;
            iMat.StateOfThermalConductivity = materialConcrete.StateOfThermalConductivity;
            iMat.StateOfThermalExpansion = materialConcrete.StateOfThermalExpansion;
            iMat.StateOfThermalSpecificHeat = materialConcrete.StateOfThermalSpecificHeat;
            iMat.StateOfThermalStrain = materialConcrete.StateOfThermalStrain;
            iMat.StateOfThermalStressStrain = materialConcrete.StateOfThermalStressStrain;
            iMat.ThermalConductivity = materialConcrete.ThermalConductivity;
            iMat.ThermalExpansion = materialConcrete.ThermalExpansion;
            iMat.UnitMass = materialConcrete.UnitMass;
            iMat.UserThermalConductivityCurvature = ConverPolygon(materialConcrete.UserThermalConductivityCurvature);
            iMat.UserThermalExpansionCurvature = ConverPolygon(materialConcrete.UserThermalExpansionCurvature);
            iMat.UserThermalSpecificHeatCurvature = ConverPolygon(materialConcrete.UserThermalSpecificHeatCurvature);
            iMat.UserThermalStrainCurvature = ConverPolygon(materialConcrete.UserThermalStrainCurvature);
            iMat.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialConcrete.UserThermalStressStrainCurvature);

            openStructModel.MatConcrete.Add(iMat);
            return iMat;
        }

        /// <summary>
        /// Builds the bolt-grade material: the HKG grade adds Ps, Pbb and Pt, and every other grade
        /// becomes a plain MaterialBoltGrade. Unlike steel and concrete, the result is not added to
        /// any OpenModel material list; it exists only in matMap and in the value returned to
        /// GetMaterial.
        /// </summary>
        private OpenModel.Material.MaterialBoltGrade FillMatBoltGrade(OpenModel.OpenModel openStructModel, GALVENO.StructModel.Libraries.Material.MaterialBoltGrade materialBoltGrade)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.FillMatBoltGrade {0}", materialBoltGrade.Name));
            OpenModel.Material.MaterialBoltGrade iMat = null;
            if (materialBoltGrade is GALVENO.StructModel.Libraries.Material.HKG.MaterialBoltGradeHKG hkg)
            {
                iMat = new MaterialBoltGradeHKG() { Ps = hkg.Ps, Pbb = hkg.Pbb, Pt = hkg.Pt };
            }
            else
            {
                iMat = new MaterialBoltGrade();
            }

            iMat.E = materialBoltGrade.E;
            iMat.G = materialBoltGrade.G;
            iMat.Id = materialBoltGrade.Id;
            iMat.IsDefaultMaterial = materialBoltGrade.IsDefaultMaterial;
            iMat.Name = materialBoltGrade.Name;
            iMat.OrderInCode = materialBoltGrade.OrderInCode;
            iMat.Poisson = materialBoltGrade.Poisson;
            iMat.SpecificHeat = materialBoltGrade.SpecificHeat;
            iMat.StateOfThermalConductivity = materialBoltGrade.StateOfThermalConductivity;
            iMat.StateOfThermalExpansion = materialBoltGrade.StateOfThermalExpansion;
            iMat.StateOfThermalSpecificHeat = materialBoltGrade.StateOfThermalSpecificHeat;
            iMat.StateOfThermalStrain = materialBoltGrade.StateOfThermalStrain;
            iMat.StateOfThermalStressStrain = materialBoltGrade.StateOfThermalStressStrain;
            iMat.ThermalConductivity = materialBoltGrade.ThermalConductivity;
            iMat.ThermalExpansion = materialBoltGrade.ThermalExpansion;
            iMat.UnitMass = materialBoltGrade.UnitMass;
            iMat.UserThermalConductivityCurvature = ConverPolygon(materialBoltGrade.UserThermalConductivityCurvature);
            iMat.UserThermalExpansionCurvature = ConverPolygon(materialBoltGrade.UserThermalExpansionCurvature);
            iMat.UserThermalSpecificHeatCurvature = ConverPolygon(materialBoltGrade.UserThermalSpecificHeatCurvature);
            iMat.UserThermalStrainCurvature = ConverPolygon(materialBoltGrade.UserThermalStrainCurvature);
            iMat.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialBoltGrade.UserThermalStressStrainCurvature);

            return iMat;
        }

        /// <summary>
        /// Copies polygon points into a new OpenModel polygon; a null input gives an empty polygon,
        /// never null, so material curves are always set.
        /// </summary>
        private Polygon2D ConverPolygon(IPolygon2D polygon)
        {
            ideaLogger.LogInformation("ConnectionExporter.ConverPolygon");
            var polygon2D = new Polygon2D();

            if (polygon != null)
            {
                polygon.ForEach(p => polygon2D.Points.Add(new Point2D() { X = p.X, Y = p.Y }));
            }

            return polygon2D;
        }

        /// <summary>
        /// Copies each temperature curve with its temperature and points; a null list gives an
        /// empty list.
        /// </summary>
        private List<TemperatureCurve2D> ConverTemperatureCurve(IList<ITemperatureCurve2D> listTemperatureCurve)
        {
            ideaLogger.LogInformation("ConnectionExporter.ConverTemperatureCurve ");
            var listTemperatureCurve2D = new List<TemperatureCurve2D>();

            if (listTemperatureCurve != null)
            {
                listTemperatureCurve.ForEach(tc =>
                {
                    var temperatureCurve = new TemperatureCurve2D() { Temperature = tc.Temperature, Points = new List<Point2D>() };
                    tc.ForEach(p => temperatureCurve.Points.Add(new Point2D() { X = p.X, Y = p.Y }));
                    listTemperatureCurve2D.Add(temperatureCurve);
                });
            }

            return listTemperatureCurve2D;
        }

        /// <summary>
        /// Copies each strength band (Fu, Fy, MaxThickness) into a new property object; a null
        /// input yields an object with an empty list instead of null.
        /// </summary>
        private MaterialStrengthProperty ConverMaterialStrength(SyneLin.MprlModel.Material.MaterialStrengthProperty materialStrengthProperty)
        {
            ideaLogger.LogInformation("ConnectionExporter.ConverMaterialStrength");
            var materialStrengt = new MaterialStrengthProperty()
            {
                List = new List<MaterialStrength>()
            };

            if (materialStrengthProperty != null)
            {
                materialStrengthProperty.List.ForEach(ms => materialStrengt.List.Add(new OpenModel.Material.MaterialStrength()
                {
                    Fu = ms.Fu,
                    Fy = ms.Fy,
                    MaxThickness = ms.MaxThickness,
                }));
            }

            return materialStrengt;
        }


        /// <summary>
        /// Adds every IPlate part of the model to the last connection's plate list, creating the
        /// list on first use. Nothing is added when the container has no connection.
        /// </summary>
        public void AddPlates(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddPlates");


            foreach (var part in connectionModel.Parts.Values)
            {

                if (part is IPlate plate)
                {
                    var iPlate = this.CreatePlate(plate);
                    if (openModelContainer.OpenModel.Connections.Count > 0)
                    {
                        if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates == null)
                            openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates = new List<PlateData>();

                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Add(iPlate);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a PlateData from a plate: material name, thickness, UniqueId as Id, and an
        /// OriginalModelId that falls back to "Plate{UniqueId}", the same key AddCutBeamByBeam uses
        /// to find the plate. The outline is moved into the plate's own frame and stored as an
        /// SVG-style path, with origin and axes describing that frame.
        /// </summary>
        private PlateData CreatePlate(IPlate plate)
        {
            ideaLogger.LogInformation(string.Format("ConnectionExporter.ExportToIOMModel.CreatePlate plate {0}", plate.Name));
            var iPlate = new OpenModel.Connection.PlateData()
            {
                Material = plate.Material.Name,
                Thickness = plate.Thickness
            };
            iPlate.Id = plate.UniqueId;
            iPlate.OriginalModelId = string.IsNullOrWhiteSpace(plate.OriginalModelId) ? this.GetPlateIdentificator(plate) : plate.OriginalModelId;
            iPlate.Name = plate.Name;

            Region3D region3D = new Region3D(plate.Geometry);
            var matrix = plate.LCS as Matrix44;
            var lcsOrigin = matrix.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0d, 0d, 0d)).ToIndoPoint3D();
            var lCS = new Matrix44(lcsOrigin, matrix.AxisX, matrix.AxisY);
            // The region must be in plate-local coordinates before GetSvgRegion runs, because the
            // path keeps only X and Y; Origin and the axes below let a consumer place it back in
            // 3D.
            GeomOperation.TransformToLCS(matrix, region3D);

            iPlate.Region = GetSvgRegion(region3D.Outline);
            iPlate.Origin = new Point3D() { X = lCS.Origin.X, Y = lCS.Origin.Y, Z = lCS.Origin.Z };
            var v = lCS.AxisX;
            iPlate.AxisX = new Vector3D() { X = v.DirectionX, Y = v.DirectionY, Z = v.DirectionZ };
            var v1 = lCS.AxisY;
            iPlate.AxisY = new Vector3D() { X = v1.DirectionX, Y = v1.DirectionY, Z = v1.DirectionZ };
            var v2 = lCS.AxisZ;
            iPlate.AxisZ = new Vector3D() { X = v2.DirectionX, Y = v2.DirectionY, Z = v2.DirectionZ };
            return iPlate;
        }

        /// <summary>
        /// Fallback plate identifier: "Plate" followed by the UniqueId, so UniqueId 7 gives
        /// "Plate7"; CreatePlate, GetIdentificator, the weld export and all plate lookups must
        /// agree on this format.
        /// </summary>
        public string GetPlateIdentificator(IPlate plate)
        {
            return string.Format("Plate{0}", plate.UniqueId.ToString());
        }

        /// <summary>
        /// Adds negative solids to the last connection in two passes. First, every rigid-member
        /// negative object, which AddBeams skipped, becomes a negative plate built from its
        /// matching SolidParamWrp, together with one orthogonal cut relation. Second, every
        /// plate-opening parameter becomes one negative plate per opening outline, with Ids placed
        /// after the highest plate Id, and with a cut relation on the opening's member when its
        /// BeamData exists.
        /// </summary>
        public void AddSolids(IConnectionModel connectionModel, OpenModelContainer openModelContainer, int divisionCylindricalTubes, int divisionRectangularTube)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddSolids");

            // conlAdded fixes the last connection's index once; with no connection it is -1, and
            // indexing with it throws, so a connection must exist before this runs.
            var conlAdded = openModelContainer.OpenModel.Connections.Count - 1;
            //Find rigigMembers
            foreach (var member in connectionModel.Beams)
            {
                if (member.Value.BeamType == BeamType.NegativeObject && member.Value.CrossSection.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RigidMember)
                {
                    foreach (var par in connectionModel.Parameters)
                    {
                        var par2 = par.Value;
                        var solid = par2 as SolidParamWrp;
                        // The solid parameter is matched to the negative beam by Name only, so two
                        // solids sharing a name both produce a plate for that beam.
                        if (solid != null && member.Value.Name == solid.Name)
                        {
                            var plate = new PlateData();
                            // The coordinate system is read as a flat list of 12 numbers: origin,
                            // then the X, Y and Z axes, three components each. A shorter list
                            // makes the index access throw.
                            var coord = solid.CoordSystem.ToList();
                            plate.Origin = new Point3D() { X = coord[0], Y = coord[1], Z = coord[2] };
                            plate.AxisX = new Vector3D() { X = coord[3], Y = coord[4], Z = coord[5] };
                            plate.AxisY = new Vector3D() { X = coord[6], Y = coord[7], Z = coord[8] };
                            plate.AxisZ = new Vector3D() { X = coord[9], Y = coord[10], Z = coord[11] };
                            plate.Thickness = solid.AddedMemberLen1;
                            plate.Region = PolylineHelper.RegionToString(solid.CustomGeometry);
                            plate.IsNegativeObject = true;
                            // The thickness comes from AddedMemberLen1, the outline from the
                            // custom geometry, and the identifier falls back to
                            // "NegativeBeam{Id}", so beam Id 4 gives "NegativeBeam4". The material
                            // comes from the first component of the beam's section.
                            plate.OriginalModelId = string.IsNullOrWhiteSpace(solid.OriginalModelId) ? string.Format("NegativeBeam{0}", member.Value.Id.ToString()) : solid.OriginalModelId;
                            plate.Name = member.Value.Name;
                            plate.Id = member.Value.Id;
                            var mt = GetMaterial(openModelContainer.OpenModel, member.Value.CrossSection.Components.Items.FirstOrDefault().Material);
                            plate.Material = mt.Name;
                            if (openModelContainer.OpenModel.Connections.Count > 0)
                            {

                                if (openModelContainer.OpenModel.Connections[conlAdded].Plates == null)
                                    openModelContainer.OpenModel.Connections[conlAdded].Plates = new List<PlateData>();

                                openModelContainer.OpenModel.Connections[conlAdded].Plates.Add(plate);
                            }

                            foreach (var par2a in connectionModel.Parameters)
                            {

                                var par3 = par2a.Value;
                                var cutBeamParam = par3 as CutBeamParamWrp;
                                // The first CutBeamParamWrp with this negative beam as cutting
                                // object whose modified beam has BeamData gets an orthogonal
                                // far-side cut relation to the new plate; the break limits this to
                                // one relation per solid.
                                if (cutBeamParam != null && cutBeamParam.CuttingObject.Id == member.Value.Id)
                                {
                                    var iomBeam = openModelContainer.OpenModel.Connections[conlAdded].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(cutBeamParam.ModifiedObject.OriginalModelId) ? this.GetBeamIdentificator(cutBeamParam.ModifiedObject) : cutBeamParam.ModifiedObject.OriginalModelId));
                                    if (iomBeam != null)
                                    {

                                        if (openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams == null)
                                            openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams = new List<CutBeamByBeamData>();
                                        openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new ReferenceElement(plate),
                                            ModifiedObject = new ReferenceElement(iomBeam),
                                            IsWeld = false,
                                            Method = CutMethod.Orthogonal,
                                            Orientation = CutOrientation.FarSide,
                                            PlaneOnCuttingObject = DistanceComparison.OnFarSide
                                        });
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
            }


            // index numbers the opening plates across all opening parameters, starting at 1, and
            // max is the highest plate Id present so far. With max = 40 and three outlines in
            // total, the openings get Ids 41, 42, 43 and names NegativeOpening1 to
            // NegativeOpening3.
            int index = 1;
            int max = 0;
            if (openModelContainer.OpenModel.Connections.Count > 0)
            {
                max = openModelContainer.OpenModel.Connections[conlAdded].Plates?.Count > 0 ? openModelContainer.OpenModel.Connections[conlAdded].Plates.MaxBy(x => x.Id).Id : 0;
            }
            // Nvol plate opening
            foreach (var par in connectionModel.Parameters)
            {
                var openParam = par.Value as IPlateOpeningParam;
                if (openParam != null)
                {
                    var member = openParam.Member;
                    var plate = openParam.Plate;
                    // The two division counts from ExportToIOMModel are passed through to the
                    // opening geometry; each returned outline becomes its own negative plate.
                    var cuttig = PlateOpeningCommand.GetGeometryOfOpening(openParam, divisionCylindricalTubes, divisionRectangularTube);
                    var sCenter = PlateOpeningCommand.GetCenterPoint(openParam, openParam.OffsetX, member, plate);

                    foreach (var itemCuttig in cuttig)
                    {
                        var plateOM = new PlateData();
                        // The opening plate uses the host plate's coordinate system, so the
                        // outline returned for the opening is read in that plate's frame.
                        plateOM.Origin = new Point3D()
                        {
                            X = plate.LCS.Origin.X,
                            Y = plate.LCS.Origin.Y,
                            Z = plate.LCS.Origin.Z
                        };
                        plateOM.AxisX = new Vector3D()
                        {
                            X = plate.LCS.AxisX.DirectionX,
                            Y = plate.LCS.AxisX.DirectionY,
                            Z = plate.LCS.AxisX.DirectionZ
                        };
                        plateOM.AxisY = new Vector3D()
                        {
                            X = plate.LCS.AxisY.DirectionX,
                            Y = plate.LCS.AxisY.DirectionY,
                            Z = plate.LCS.AxisY.DirectionZ
                        };
                        plateOM.AxisZ = new Vector3D()
                        {
                            X = plate.LCS.AxisZ.DirectionX,
                            Y = plate.LCS.AxisZ.DirectionY,
                            Z = plate.LCS.AxisZ.DirectionZ
                        };

                        // The negative plate is given twice the host plate's thickness; a 10 thick
                        // plate yields a 20 thick opening solid.
                        plateOM.Thickness = plate.Thickness * 2;
                        plateOM.Region = GetSvgRegion(itemCuttig);
                        plateOM.IsNegativeObject = true;
                        plateOM.OriginalModelId = string.Format("NegativeOpening{0}", index.ToString());
                        plateOM.Name = string.Format("NegativeOpening{0}", index.ToString());
                        plateOM.Id = max + index;
                        // The material is taken from the first component of the member's cross
                        // section, not from the host plate.
                        var mt = GetMaterial(openModelContainer.OpenModel, member.CrossSection.Components.Items.FirstOrDefault().Material);
                        plateOM.Material = mt.Name;

                        if (openModelContainer.OpenModel.Connections.Count > 0)
                        {

                            if (openModelContainer.OpenModel.Connections[conlAdded].Plates == null)
                                openModelContainer.OpenModel.Connections[conlAdded].Plates = new List<PlateData>();

                            openModelContainer.OpenModel.Connections[conlAdded].Plates.Add(plateOM);
                        }

                        // The cut relation targets the opening member's BeamData, found by its
                        // OriginalModelId or "Beam{Id}"; if none exists, the opening plate is
                        // still exported, but without a cut.
                        var memberOM = openModelContainer.OpenModel.Connections[conlAdded].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(member.OriginalModelId) ? this.GetBeamIdentificator(member) : member.OriginalModelId));
                        if (memberOM != null)
                        {

                            if (openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams == null)
                                openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams = new List<CutBeamByBeamData>();

                            openModelContainer.OpenModel.Connections[conlAdded].CutBeamByBeams.Add(new CutBeamByBeamData()
                            {
                                CuttingObject = new ReferenceElement(plateOM),
                                ModifiedObject = new ReferenceElement(memberOM),
                                IsWeld = false,
                                Method = CutMethod.Orthogonal,
                                Orientation = CutOrientation.FarSide,
                                PlaneOnCuttingObject = DistanceComparison.OnFarSide
                            });
                        }
                        index++;
                    }
                }
            }

        }

        /// <summary>
        /// Exports the welds of the model into the last connection, except welds whose OperationId
        /// matches a CutBeamParamWrp; for those, the cut relation written by AddCutBeamByBeam
        /// carries the weld through IsWeld. Connected plates on a beam map to the beam's
        /// OriginalModelId or "Beam{Id}", standalone plates to their OriginalModelId or
        /// "Plate{UniqueId}", and non-plate parts are left out.
        /// </summary>
        public void AddWelds(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddWelds");

            foreach (var iWeld in connectionModel.Welds.Values)
            {
                var Export = true;
                foreach (var par in connectionModel.Parameters)
                {
                    var par2 = par.Value;
                    var cutBeamParam = par2 as CutBeamParamWrp;
                    if (cutBeamParam != null && cutBeamParam.OperationId == iWeld.OperationId)
                    {
                        Export = false;
                        break;
                    }
                }
                if (Export)
                {
                    var weld = new WeldData()
                    {
                        ConnectedPartIds = new List<string>()
                    };
                    foreach (var item in iWeld.ConnectedParts)
                    {
                        var plate = item as Plate;
                        if (plate != null)
                        {
                            if (plate.Assembly != null)
                            {
                                var conBeam = plate.Assembly as IConnectedBeam;
                                if (conBeam != null)
                                {
                                    if (string.IsNullOrWhiteSpace(conBeam.OriginalModelId))
                                    {
                                        weld.ConnectedPartIds.Add(this.GetBeamIdentificator(conBeam));
                                    }
                                    else
                                    {
                                        weld.ConnectedPartIds.Add(conBeam.OriginalModelId);
                                    }
                                }
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(plate.OriginalModelId))
                                {
                                    weld.ConnectedPartIds.Add(this.GetPlateIdentificator(plate));
                                }
                                else
                                {
                                    weld.ConnectedPartIds.Add(plate.OriginalModelId);
                                }
                            }
                        }
                    }
                    weld.Id = iWeld.UniqueId;
                    weld.Material = iWeld.Material.Name;
                    weld.Name = iWeld.Name;
                    weld.Thickness = iWeld.Size;
                    // The weld type is converted by member name, so both enums must share names,
                    // otherwise Enum.Parse throws and the export stops.
                    weld.WeldType = (OpenModel.Connection.WeldType)Enum.Parse(typeof(OpenModel.Connection.WeldType), iWeld.WeldType.ToString());
                    CI.Geometry3D.IPoint3D start;
                    CI.Geometry3D.IPoint3D end;
                    // The weld line follows the related plate edge; without an edge, both ends
                    // become default points and the weld has zero length.
                    if (iWeld.Geometry.RelatedPltEdge != null)
                    {
                        start = iWeld.Geometry.RelatedPltEdge.StartPoint;
                        end = iWeld.Geometry.RelatedPltEdge.EndPoint;
                    }
                    else
                    {
                        start = new CI.Geometry3D.Point3D();
                        end = new CI.Geometry3D.Point3D();
                    }
                    var s = new Point3D() { X = start.X, Y = start.Y, Z = start.Z };
                    var e = new Point3D() { X = end.X, Y = end.Y, Z = end.Z };
                    weld.Start = s;
                    weld.End = e;
                    // The weld list on the last connection is created lazily, so a model whose
                    // welds are all skipped keeps the default value of Welds.
                    if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Welds == null)
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Welds = new List<WeldData>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Welds.Add(weld);
                }
            }
        }
    }


}
