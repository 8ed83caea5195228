/*
 * Turns the folded plates of a connection into general-plate commands in connectionData.OpCommands
 * and records weld relations between them in RelationWeldFoldedPlates. Each flat plate becomes one
 * command through AddPlate. Each bend is rebuilt as a circular arc, split into chords, and each
 * chord becomes a thin four-cornered strip plate through CreateBentInArctOfBentPlate.
 * FindClosestEdgeIndex picks the outline edge of each flat plate that meets the first or last
 * strip, so the relations tie the strips to the flat plates. Every command takes its Id from the
 * shared OperationId counter, and all geometry is placed relative to the main connection point.
 */
using System;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Properties;
using System.Collections.Generic;
using GALVENO;
namespace PrideZa.OpenModelLink
{
    using ConModeler;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.Data;
    using CI.Geometry3D;
    using SyneLin.GeometricItems;
    using SyneLin.MPRL;
    using SyneLin.OpenModel;
    using System.Windows;
    using System.Windows.Media.Media3D;
    using WsLib = SyneLin.WsLib;
    using PrideZa.Diagnostics;
    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;

    internal partial class IdeaConProjFactory : IDisposable
    {
        private void AddFoldedPlates(ConnectionDescriptor conDescriptor, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
        {
            // plateId starts at OperationId, and AddPlate and CreateBentInArctOfBentPlate each
            // raise both by one, so the value stored for a plate in platesIds equals the command
            // Id that AddPlate gave it.
            var plateId = OperationId;

            foreach (var foldedPlateDescriptor in conDescriptor.FoldedPlates)
            {
                // Maps each plate Id to its operation Id for this folded plate only. Add throws if
                // two plates of one folded plate share an Id, and the lookups below throw if a
                // bend names a plate that is not in this folded plate.
                var platesIds = new Dictionary<int, int>();

                foreach (var plateDescriptor in foldedPlateDescriptor.Plates)
                {
                    AddPlate(plateDescriptor, plateId, conDescriptor, connectionData, mprl, contextProvider);

                    platesIds.Add(plateDescriptor.Plate.Id, plateId);
                    plateId++;
                }

                // Each bend is drawn as an arc in a local 2D cross-section, split into chords, and
                // each chord is swept along side boundary 1 into a strip plate.
                foreach (var bend in foldedPlateDescriptor.FoldedPlate.Bends)
                {
                    var connectionPoint = conDescriptor.MainConnectionPoint.ToMediaPoint();
                    var p1 = new Point3D(bend.Point1OfSideBoundary1.X, bend.Point1OfSideBoundary1.Y, bend.Point1OfSideBoundary1.Z);
                    var p2 = new Point3D(bend.Point2OfSideBoundary1.X, bend.Point2OfSideBoundary1.Y, bend.Point2OfSideBoundary1.Z);
                    var p3 = new Point3D(bend.Point1OfSideBoundary2.X, bend.Point1OfSideBoundary2.Y, bend.Point1OfSideBoundary2.Z);

                    var v1 = new Vector3D(bend.EndFaceNormal1.X, bend.EndFaceNormal1.Y, bend.EndFaceNormal1.Z);

                    // Points are taken relative to the main connection point, the same frame that
                    // AddPlate and FindClosestEdgeIndex use.
                    var pOrigin1 = p1 - connectionPoint;
                    var v2 = p2 - p1;
                    v2.Normalize();

                    var uvX = v2.ToIndoVector3D();
                    var uvZ = v1.ToIndoVector3D();
                    var uvY = uvX * uvZ;

                    // The bend-line direction uvX is passed last, as the plate Z axis is in
                    // FindClosestEdgeIndex, so the bend line is the local normal and the
                    // cross-section lies in the local XY plane. p1 is the origin, so p1LCS comes
                    // out at about (0,0).
                    var matrix = new Matrix44((Point3D)pOrigin1, uvZ, uvY, uvX);
                    var p1LCS = (Point3D)(p1 - connectionPoint);
                    p1LCS = matrix.TransformToLCS(p1LCS);

                    var p3LCS = (Point3D)(p3 - connectionPoint);
                    p3LCS = matrix.TransformToLCS(p3LCS);

                    var radius = bend.Radius;
                    Point v1l = new Point(p1LCS.X, p1LCS.Y);
                    Point v2l = new Point(p3LCS.X, p3LCS.Y);
                    // Example: a radius of 10 and a chord of 12 give distanceOry 6, distanceBend 8
                    // (the distance from the centre to the chord) and a sagitta of 10 - 8 = 2. A
                    // chord longer than twice the radius makes the square root NaN.
                    var distanceOry = (v2l - v1l).Length / 2.0;
                    var distanceBend = Math.Sqrt(radius * radius - distanceOry * distanceOry);

                    var perpendicularVector = (v2l - v1l).Perpendicular();
                    perpendicularVector.Normalize();

                    // Scaled to the sagitta, so oRy is the arc's midpoint: half-way along the
                    // chord and pushed out by the sagitta, on the side that Perpendicular points
                    // to.
                    perpendicularVector *= (radius - distanceBend);

                    var oRy = v1l + (v2l - v1l) / 2.0 + perpendicularVector;

                    // Built from v2l and the midpoint oRy. The polyline below supplies v1l as its
                    // start.
                    var arc = new CI.Geometry2D.CircularArcSegment2D(v2l, oRy);

                    var arcSegment = new CI.Geometry2D.PolyLine2D(1) { StartPoint = v1l };
                    arcSegment.Segments.Add(arc);

                    var polyLine2DDiscretizator = new CI.Geometry2D.PolyLine2DDiscretizator();
                    // Angle sets how finely the arc is split. resultPoints receives the chord end
                    // points in order along the arc.
                    polyLine2DDiscretizator.Angle = 20;
                    CI.Geometry2D.IPolygon2D resultPoints = new CI.Geometry2D.Polygon2D();

                    polyLine2DDiscretizator.Discretize(arcSegment, ref resultPoints, null);

                    // Two points or fewer give at most one chord, and such a bend gets no strip
                    // plates and no weld relations.
                    if (resultPoints.Count > 2)
                    {
                        var plateDescriptor = foldedPlateDescriptor.Plates[0];
                        // EdgeInx 4 is only a starting value and is replaced in the first loop
                        // pass. This relation and the later ones take their thickness from the
                        // folded plate's first plate.
                        var ideaRelationWeld = new RelationWeldFoldedPlate { EdgeInx = 4, OperationId = platesIds[bend.Plate1Id], Thickness = plateDescriptor.Plate.Thickness };

                        RelationWeldFoldedPlates.Add(ideaRelationWeld);

                        // offset is -v2 times the side length, so subtracting it moves a point
                        // from the p1 end of the bend to the p2 end. Each strip therefore spans
                        // the whole bend length.
                        var lenght = (p1 - p2).Length;
                        v2.Negate();
                        var offset = v2 * lenght;
                        var points = new List<Point3D>();
                        for (int i = 1; i < resultPoints.Count; i++)
                        {
                            // Each pass takes arc points i-1 and i (z = 0 in the bend frame) and
                            // their shifted copies. The corners 0-1 and 2-3 of the resulting
                            // quadrilateral run along the bend line.
                            var p1AGCS = matrix.TransformToGCS(new Point3D(resultPoints[i - 1].X, resultPoints[i - 1].Y, 0));
                            var p2AGCS = p1AGCS - offset;
                            var p3AGCS = matrix.TransformToGCS(new Point3D(resultPoints[i].X, resultPoints[i].Y, 0));
                            var p4AGCS = p3AGCS - offset;
                            points = new List<Point3D> { p1AGCS, p2AGCS, p4AGCS, p3AGCS };
                            CreateBentInArctOfBentPlate(conDescriptor, connectionData, ref plateId, foldedPlateDescriptor, points, mprl, contextProvider);

                            // Edge 0-1 of the first strip lies at the start of the arc, next to
                            // Plate1. FindClosestEdgeIndex returns one more than an outline
                            // segment index, and lowering it by one gives the segment numbering
                            // used for edges 1 and 3 in CreateBentInArctOfBentPlate.
                            if (i == 1)
                            {
                                ideaRelationWeld.EdgeInx = FindClosestEdgeIndex(foldedPlateDescriptor.Plates.Find(descriptor => descriptor.Plate.Id == bend.Plate1Id), connectionPoint, points[0], points[1]);
                                if (ideaRelationWeld.EdgeInx > 0) ideaRelationWeld.EdgeInx--;
                            }
                        }

                        // After the loop, points holds the last strip, whose edge 2-3 lies at the
                        // end of the arc next to Plate2.
                        RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate { EdgeInx = FindClosestEdgeIndex(foldedPlateDescriptor.Plates.Find(descriptor => descriptor.Plate.Id == bend.Plate2Id), connectionPoint, points[2], points[3]), OperationId = platesIds[bend.Plate2Id], Thickness = plateDescriptor.Plate.Thickness });

                        // Lowers the edge index of this bend's Plate2 relation, just added, as its
                        // Plate1 relation is lowered above.
                        RelationWeldFoldedPlates[RelationWeldFoldedPlates.Count - 1].EdgeInx--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one more than the index of the outline segment whose line is nearest to both A
        /// and B, measured by their summed distance.
        /// </summary>
        private static int FindClosestEdgeIndex(PlateDescriptor relPlate, Point3D MainConnectionPoint, Point3D PointA, Point3D PointB)
        {
            var plateCoordOrg = new CI.Geometry3D.Point3D(relPlate.Plate.Origin.X, relPlate.Plate.Origin.Y, relPlate.Plate.Origin.Z);
            // The frame's origin is the plate origin minus the main connection point, the frame
            // the bend points were built in, so A and B can be compared with the outline in plate
            // coordinates.
            var uvPlateCoord = new Matrix44(
                (plateCoordOrg - (CI.Geometry3D.Point3D)MainConnectionPoint.ToIndoPoint3D()).ToMediaPoint(),
                new CI.Geometry3D.Vector3D(relPlate.Plate.AxisX.X, relPlate.Plate.AxisX.Y, relPlate.Plate.AxisX.Z),
                new CI.Geometry3D.Vector3D(relPlate.Plate.AxisY.X, relPlate.Plate.AxisY.Y, relPlate.Plate.AxisY.Z),
                new CI.Geometry3D.Vector3D(relPlate.Plate.AxisZ.X, relPlate.Plate.AxisZ.Y, relPlate.Plate.AxisZ.Z));

            var PointALCS = uvPlateCoord.TransformToLCS(PointA);
            var PointBLCS = uvPlateCoord.TransformToLCS(PointB);
            // The first two parameters of each outline segment are read as the x and y of its
            // point, with segment 0 as the start point. An outline with no segments makes
            // Segments[0] throw.
            Region rs = PolylineHelper.RegionFromString(relPlate.Plate.Region);
            // If the outline has a single segment, the loop never runs and the result is 2.
            int findIndex = 1;
            double findDistance = double.MaxValue;
            Point point1 = new Point(rs.Outline.Segments[0].Parameters[0], rs.Outline.Segments[0].Parameters[1]);
            // Edge i runs from the point of segment i-1 to the point of segment i. Only a strictly
            // smaller sum replaces the best, so ties keep the earlier edge. Example: a rectangle
            // of a start point and four lines has edges 1 to 4, and if edge 3 is best the result
            // is 4.
            for (int i = 1; i < rs.Outline.Segments.Count; i++)
            {
                Point point2 = new Point(rs.Outline.Segments[i].Parameters[0], rs.Outline.Segments[i].Parameters[1]);
                Vector vector = point2 - point1;
                Point q1 = new Point(PointALCS.X, PointALCS.Y);
                Point q2 = new Point(PointBLCS.X, PointBLCS.Y);

                var distance1 = CI.Geometry2D.GeomTools2D.LineToPointDistance(ref point1, ref vector, ref q1);
                var distance2 = CI.Geometry2D.GeomTools2D.LineToPointDistance(ref point1, ref vector, ref q2);
                if (findDistance > (distance1 + distance2))
                {
                    findIndex = i;
                    findDistance = distance1 + distance2;
                }
                point1 = point2;
            }
            return findIndex + 1;
        }

        /// <summary>
        /// Builds one strip plate from four corners given relative to the main connection point. It
        /// adds the plate's command and two weld relations, then raises both OperationId and partId
        /// by one.
        /// </summary>
        private void CreateBentInArctOfBentPlate(ConnectionDescriptor conDescriptor, ConnData connectionData, ref int partId, FoldedPlateDescriptor foldedPlate, List<Point3D> points, IMprlManager mprl, IConnectionEditorContextProvider contextProvider)
        {
            var p1 = points[0];
            var v1 = points[1] - points[0];
            v1.Normalize();

            var uvZ = v1.ToIndoVector3D();
            var v2 = points[1] - points[0];
            var v3 = points[2] - points[1];
            var v4 = new Vector3D();
            // The cross product of edges 0-1 and 1-2 is the strip's normal. If the two edges are
            // parallel the product is zero and v3 is used instead, which keeps a zero vector out
            // of Normalize.
            v4 = Vector3D.CrossProduct(v2, v3);
            if (v4.Length == 0)
                v4 = v3;
            v4.Normalize();
            var uvX = v4.ToIndoVector3D();
            var uvY = uvX * uvZ;

            // The frame's axes are uvY, uvZ (along edge 0-1) and the normal uvX. partCoordSystem
            // lists the origin and these axes in the same order, so the outline built below
            // matches the frame handed to the plate.
            var matrix = new Matrix44(p1, uvY, uvZ, uvX);

            var partCoordSystem = new List<double> { p1.X, p1.Y, p1.Z, uvY.DirectionX, uvY.DirectionY, uvY.DirectionZ, uvZ.DirectionX, uvZ.DirectionY, uvZ.DirectionZ, uvX.DirectionX, uvX.DirectionY, uvX.DirectionZ };

            var region = new Region();
            var polyline = region.Outline;

            // points[0] is the frame origin. The corners are joined in order and closed back to
            // the start, which makes outline segments 1 to 4 the edges 0-1, 1-2, 2-3 and 3-0.
            var pLCS = points[0];
            pLCS = matrix.TransformToLCS(pLCS);
            polyline.Segments.Add(Segment.StartPoint(pLCS.X, pLCS.Y));
            for (int i = 1; i < points.Count; i++)
            {
                var p = points[i];
                p = matrix.TransformToLCS(p);
                polyline.Segments.Add(Segment.LineSegment(p.X, p.Y));
            }

            polyline.Segments.Add(Segment.LineSegment(pLCS.X, pLCS.Y));

            // Every strip takes its material and thickness from the folded plate's first plate.
            var plateDescriptor = foldedPlate.Plates[0];
            var ideaMat = MatProvider.GetSteelMaterial(plateDescriptor.Material, mprl);

            GeneralPlateLibCmd generalPlateApiHelper = new GeneralPlateLibCmd(contextProvider);

            var ideaGeneralPlateParameters = new GeneralPlateData
            {
                PlateMaterialName = "#" + ideaMat.IdeaId,
                Shape = PlateShapeCode.CustomGeometry,
                Thickness = plateDescriptor.Plate.Thickness,
                LocRelatedTo = PlateRelatedTo.Global,
                CoordSystem = partCoordSystem,
                CustomGeometry = region
            };

            // toci settings must be created by command
            WsLib.LibItemData toci = generalPlateApiHelper.GetDefaultLibData();
            generalPlateApiHelper.FromCM(toci, ideaGeneralPlateParameters);
            OpCommandData command = OpCommandData.Default;
            command.Data = toci;
            command.CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid;
            command.Id = OperationId;
            command.Name = $"{Resources.Plate} {partId}";
            ideaLogger.LogDebug("Added " + command.Name);
            connectionData.OpCommands.Add(OperationId, command);

            // Segments 1 and 3 are the edges that run along the bend line, where the strip meets a
            // neighbouring strip or a flat plate.
            RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate { EdgeInx = 1, OperationId = OperationId, Thickness = plateDescriptor.Plate.Thickness });
            RelationWeldFoldedPlates.Add(new RelationWeldFoldedPlate { EdgeInx = 3, OperationId = OperationId, Thickness = plateDescriptor.Plate.Thickness });

            OperationId += 1;
            partId++;
        }

        /// <summary>
        /// Adds one flat plate as a general-plate command with Id OperationId and then raises
        /// OperationId by one. plateId is used only in the fallback name.
        /// </summary>
        private void AddPlate(PlateDescriptor plate, int plateId, ConnectionDescriptor conDescriptor, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
        {
            GeneralPlateLibCmd generalPlateApiHelper = new GeneralPlateLibCmd(contextProvider);

            var ideaGeneralPlateParameters = new GeneralPlateData();
            var PlateCoordOrg = new CI.Geometry3D.Point3D(plate.Plate.Origin.X, plate.Plate.Origin.Y, plate.Plate.Origin.Z);
            // partCoordSystem holds this offset from the main connection point, then the plate's
            // X, Y and Z axes. The region from plate.Plate.Region is placed in that frame.
            var conPlateOriginDifference = PlateCoordOrg - conDescriptor.MainConnectionPoint;

            List<double> partCoordSystem = new List<double> { conPlateOriginDifference.DirectionX, conPlateOriginDifference.DirectionY, conPlateOriginDifference.DirectionZ,
                                                                      plate.Plate.AxisX.X, plate.Plate.AxisX.Y, plate.Plate.AxisX.Z,
                                                                      plate.Plate.AxisY.X, plate.Plate.AxisY.Y, plate.Plate.AxisY.Z,
                                                                      plate.Plate.AxisZ.X, plate.Plate.AxisZ.Y, plate.Plate.AxisZ.Z };

            var region = PolylineHelper.RegionFromString(plate.Plate.Region);
            var ideaMat = MatProvider.GetSteelMaterial(plate.Material, mprl);

            ideaGeneralPlateParameters.CustomGeometry = region;
            ideaGeneralPlateParameters.PlateMaterialName = "#" + ideaMat.IdeaId;
            ideaGeneralPlateParameters.Shape = PlateShapeCode.CustomGeometry;
            ideaGeneralPlateParameters.Thickness = plate.Plate.Thickness;
            ideaGeneralPlateParameters.LocRelatedTo = PlateRelatedTo.Global;
            ideaGeneralPlateParameters.CoordSystem = partCoordSystem;

            // Only flat plates get ShapeData here: a single entry marked as a Plate part. The
            // strip plates get none.
            ideaGeneralPlateParameters.ShapeData = new List<SyneLin.Connections.Data.PlateEditor.PlateEditorData>();
            //ShapeData.PartType
            var data = SyneLin.Connections.Data.PlateEditor.PlateEditorData.Default;
            data.PartType = SyneLin.Connections.Data.PlateEditor.PartType.Plate;
            ideaGeneralPlateParameters.ShapeData.Add(data);

            // toci settings must be created by command
            WsLib.LibItemData toci = generalPlateApiHelper.GetDefaultLibData();
            generalPlateApiHelper.FromCM(toci, ideaGeneralPlateParameters);

            OpCommandData command = OpCommandData.Default;
            command.Data = toci;
            command.CommandId = SyneLin.Connections.ConnectionCmdTypes.GeneralPlateCommandGuid;
            command.Id = OperationId;
            // If the plate name is blank or whitespace, the name falls back to the resource word
            // plus plateId.
            command.Name = string.IsNullOrWhiteSpace(plate.Plate.Name) ? $"{Resources.Plate} {plateId}" : plate.Plate.Name;
            connectionData.OpCommands.Add(OperationId, command);
            // PltIdMap keeps the first operation Id seen for an original model Id. A later plate
            // with the same Id leaves the entry unchanged.
            if (!conDescriptor.PltIdMap.ContainsKey(plate.Plate.OriginalModelId))
            {
                conDescriptor.PltIdMap.Add(plate.Plate.OriginalModelId, OperationId);
            }


            ideaLogger.LogDebug("Added " + command.Name);
            OperationId += 1;
        }
    }
}
