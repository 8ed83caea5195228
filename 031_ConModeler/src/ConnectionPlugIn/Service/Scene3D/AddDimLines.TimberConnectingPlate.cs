/*
 * Builds the dimension lines that label a timber connecting plate in the 3D connection scene:
 * dowel spacing along the member axis, the tongue and lid lengths, the member thickness with
 * surface offsets, and the outer sizes of the equal and inserted plates. The connection parts are
 * sorted by PartType, and the method exits without drawing if there is no lid plate, no inserted
 * plate, or no fastener grid on the lid that uses the inserted-plate fastening parameters. Points
 * are built by moving into a plate's local system, shifting along one axis and mapping back to
 * global coordinates. The points are grouped into chains, and each chain group becomes one
 * DimLineVM. Each DimLineVM is added both to the target data model and to the cache list.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO;
    using CI.DataModel;
    using CI.Geometry3D;
    using ConModeler.ConnectionPlugIn;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionPresenter;
    using SyneLin.Presentation.Scene3D;

    /// <summary>
    /// ISceneBuilderTask
    /// </summary>
    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Draw dimension lines of timber connecting plate
        /// </summary>
        /// <param name="arg">arg</param>
        /// <param name="target">target</param>
        /// <param name="tcpl">tcpl</param>
        /// <param name="beam">beam</param>
        /// <param name="plates">plates</param>
        /// <param name="model">model</param>
        /// <param name="cache">cache</param>
        /// <param name="setup">setup</param>
        private void DrawDimensionLinesTimberConnectingPlate(IConnectionDataRepository arg, IDataModel target, ITimberConnectingPlateParam tcpl, IConnectedBeam beam, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache, ConSceneBuilderSetup setup)
        {
            // Defining plates
            // equalPlates
            var equalPlates = plates.Where(plt => plt is IPlate plate && plate.PartType == PartType.PltConnectionEqualPlate).Select(p => p as IPlate);
            // insertedPlate
            var insertedPlates = plates.Where(plt => plt is IPlate plate && plate.PartType == PartType.PltInsertedPlate).Select(p => p as IPlate);
            // tonguePlate
            var tonguePlates = plates.Where(plt => plt is IPlate plate && plate.PartType == PartType.PltTonguePlate).Select(p => p as IPlate);
            // lidPlate
            var lidPlates = plates.Where(plt => plt is IPlate plate && plate.PartType == PartType.PltLidPlate).Select(p => p as IPlate);

            // The connected member supplies two things: its plates, which are added to the
            // collision outline, and its local bounding box, which sets the thickness dimension.
            var beamPlates = tcpl.ConnectedMember;
            beamPlates.Plates.Values.First();

            // firstEqualPlate
            var firstEqualPlate = equalPlates.FirstOrDefault();

            // firstInsertedPlate
            var firstInsertedPlates = insertedPlates.FirstOrDefault();

            // firstTonguePlate
            var firstTonguePlate = tonguePlates.FirstOrDefault();

            // firstLidPlate
            var firstLidPlate = lidPlates.FirstOrDefault();
            // Every dimension below is positioned from the lid plate or inserted plate coordinate
            // systems. Without both, nothing is drawn, and no element has been added to the target
            // at this point.
            if (firstLidPlate == null || firstInsertedPlates == null)
            {
                return;
            }

            // dimensions along the main tension element axisCS
            IList<IList<IPoint3D>> timberAxisCSDimension = new List<IList<IPoint3D>>();

            // width of the equal plate
            IList<IList<IPoint3D>> equalPlateWidthDimension = new List<IList<IPoint3D>>();

            // height of the equal plate
            IList<IList<IPoint3D>> equalPlateHeightDimension = new List<IList<IPoint3D>>();

            // dimensions of the lid in the axisCS
            IList<IList<IPoint3D>> lidYAxisCSDimension = new List<IList<IPoint3D>>();

            // dimensions in the direction of global X axis
            IList<IList<IPoint3D>> timberThicknessDimension = new List<IList<IPoint3D>>();

            // dimensions in the direction of global Y axis
            IList<IList<IPoint3D>> timberYAxisCSDimension = new List<IList<IPoint3D>>();

            // horizontal dimension of the inserted plate
            IList<IList<IPoint3D>> insertedPlateHorizDimension = new List<IList<IPoint3D>>();

            // vertical dimension of the inserted plate
            IList<IList<IPoint3D>> insertedPlateVertDimension = new List<IList<IPoint3D>>();

            // List of control points
            // for the main timber axisCS : we start at is the end of the dowel connection element,
            IList<IPoint3D> dowelsListAxisCS = new List<IPoint3D>();

            // Chain that runs from the tongue end back along the lid's local X by the tongue
            // length. It is filled only when a tongue plate exists.
            IList<IPoint3D> tonguePlateListAxisCS = new List<IPoint3D>();

            // Two corners of the equal plate's local bounding box, for its width dimension.
            IList<IPoint3D> equalPlateWidthList = new List<IPoint3D>();

            // Lower corner of the equal plate and a point PlateHeight above it, for its height
            // dimension.
            IList<IPoint3D> equalPlateHeightList = new List<IPoint3D>();

            // we measure the y-axis of lid plate, which we also did for the tonguePlate to confirm the dimension line between the main timber axisCS
            // and side axisCS
            IList<IPoint3D> lidListYAxisCS = new List<IPoint3D>();

            // we measure the start of inserted plate to confirm the dimension line between the previous point and tongue plate
            IList<IPoint3D> insertedPlateListAxisCS = new List<IPoint3D>();

            // Chain across the member: the two bounding-box extremes, followed by the transverse
            // fastener positions of the inserted-plate grid.
            IList<IPoint3D> timberThicknessList = new List<IPoint3D>();

            // to the left of the surface of wall
            IList<IPoint3D> timberListYAxisCS = new List<IPoint3D>();

            // Transverse fastener positions of the lid grid, followed by the top and bottom edges
            // of the tongue.
            IList<IPoint3D> tonguePlateListYAxisCS = new List<IPoint3D>();

            // The tongue's top and bottom edges alone, as a separate chain in the same transverse
            // dimension.
            IList<IPoint3D> tongueEdgeListYAxisCS = new List<IPoint3D>();

            // Minimum and maximum corners of the inserted plate's local bounding box, mapped to
            // global coordinates and shared by both inserted-plate dimensions.
            IList<IPoint3D> insPlateListCS = new List<IPoint3D>();

            // convert polyline into IPoint
            List<IPoint3D> convertedPlatePointList = new List<IPoint3D>();

            // Outline points of the connected member's first plate, used as collision points for
            // the lid and tongue dimensions.
            List<IPoint3D> beamPointList = new List<IPoint3D>();

            // Outline points of the inserted plate, used as collision points for both
            // inserted-plate dimensions.
            List<IPoint3D> insertedPointList = new List<IPoint3D>();

            // The collision set is every connection part except the inserted plates, plus all
            // plates of the connected member. It is flattened into one point list shared by the
            // axis and thickness dimensions.
            var collisionPlates = plates.Except<IConnectionPart>(insertedPlates).ToList();
            collisionPlates.AddRange(beamPlates.Plates.Values);
            foreach (var plate in collisionPlates)
            {
                // Each call appends to the same convertedPlatePointList, so the list grows with
                // every plate in the set.
                GeomOperation.ConvertPolylineToPointList(((IPlate)plate).Geometry.Outline, convertedPlatePointList, false, 15.0);
            }

            // convert lateral beamPlate into IPoints
            GeomOperation.ConvertPolylineToPointList(beamPlates.Plates.Values.First().Geometry.Outline, beamPointList, false, 15.0);

            // convert inserted plate into IPoints
            GeomOperation.ConvertPolylineToPointList(firstInsertedPlates.Geometry.Outline, insertedPointList, false, 15.0);

            // convert local LCS to find globalLCS for latergeomTransformation
            IMatrix44 localGlobalCS = new Matrix44(firstInsertedPlates.LCS);
            // A copy of the inserted plate's LCS, turned a quarter turn about its own Y axis. It
            // orients the dimensions that run along the member axis.
            localGlobalCS.Rotate(Math.PI / 2, localGlobalCS.AxisY);

            IMatrix44 vectorGlobalCS = new Matrix44(localGlobalCS);
            // A further quarter turn about Z of the already rotated system. It orients the
            // transverse dimensions: the tongue widths and the member thickness.
            vectorGlobalCS.Rotate(Math.PI / 2, vectorGlobalCS.AxisZ);

            // ------------------------------------------------------------------------
            // Main dimensions: first dimension, dowels along the princ axis
            // ------------------------------------------------------------------------

            // variables in the main tension element cs
            var timberConnector = default(IFastenerGrid);
            // Stays null unless a grid on the chosen tongue plate matches
            // tcpl.FasteningOnTonguePlate. While it is null, the lid fastener points are left out
            // of the chains.
            var lidConnector = default(IFastenerGrid);
            var insConnector = tcpl.FasteningOnInsertedPlate;
            var lidConnectorParam = tcpl.FasteningOnTonguePlate;

            // to find the tensioned element connection
            var findFastener = model.GetConnectorGridsConnectingThePlate(firstLidPlate);
            // Parameters are compared by reference, because == on interface types does not call an
            // overload. The first grid on the lid plate that holds the very same inserted-plate
            // fastening object is taken.
            foreach (var item in findFastener)
            {
                if (item.Parameters == insConnector)
                {
                    timberConnector = item;
                    break;
                }
            }

            // if nothing is fount then return and dont draw dimensionlines
            if (timberConnector == null)
            {
                // Without that grid there is no origin for the dowel chain, so the method stops
                // before anything has been added to the target.
                return;
            }

            // define default thickness in case some thicknesses are undefined
            var defaultThickness = 0.01;
            if (firstEqualPlate != null)
            {
                defaultThickness = ((IWeldable)firstEqualPlate).Thickness;
            }
            else if (firstInsertedPlates != null)
            {
                defaultThickness = ((IWeldable)firstInsertedPlates).Thickness;
            }

            // define thicknesses
            var plateThickness = tcpl.PlateThickness.IsZero(1e-9) ? defaultThickness : tcpl.PlateThickness;
            // Zero thicknesses fall back in a cascade. For example, if tcpl.Thickness is zero, the
            // inserted plate takes plateThickness. If ConnectionLidThickness is also zero, the
            // tongue takes that same value as well.
            var insertedPlateThicknesess = tcpl.Thickness.IsZero(1e-9) ? plateThickness : tcpl.Thickness;
            var tonguePlateThichness = tcpl.ConnectionLidThickness.IsZero(1e-9) ? insertedPlateThicknesess : tcpl.ConnectionLidThickness;

            // timberAxisCS point list: doubles
            var timberDowelPointList = GetDimensionLinePointsWithoutBegin(false, timberConnector.LCS, insConnector).ToList();
            // If no points come back for the inserted-plate grid, the whole dowel, tongue and lid
            // block is skipped. The empty dowel and inserted-plate chains are still added to the
            // axis dimension further down.
            if (timberDowelPointList.Count > 0)
            {
                dowelsListAxisCS.AddRange(timberDowelPointList);

                // point for the start of the inserted plate start
                IPoint3D endOfTimberDowelPoint = new Point3D(timberDowelPointList.Last());
                // Offset pattern used throughout: map into the lid plate's LCS, shift one
                // coordinate, and map back. For example, a last dowel at local X 0.20 with
                // InsertedPlateBoltEndOffset 0.05 gives a point at local X 0.25.
                var timberDowelPointLCS = firstLidPlate.LCS.TransformToLCS(endOfTimberDowelPoint);
                timberDowelPointLCS.X += tcpl.InsertedPlateBoltEndOffset;
                endOfTimberDowelPoint = firstLidPlate.LCS.TransformToGCS(timberDowelPointLCS);
                dowelsListAxisCS.Add(endOfTimberDowelPoint);

                // point where the inserted plate ends
                IPoint3D fasteningContactItem = new Point3D(timberConnector.LCS.Origin);
                // The origin of the inserted-plate grid marks where the inserted plate ends along
                // the axis.
                dowelsListAxisCS.Add(fasteningContactItem);

                IPoint3D fastingPointLCS = new Point3D(fasteningContactItem);
                var fasteningPointTransform = firstLidPlate.LCS.TransformToLCS(fastingPointLCS);
                // Moves back from the grid origin along the lid's local X by the tongue thickness
                // resolved above. The resulting point is reused as the start of the tongue chain
                // and of the lid dimension.
                fasteningPointTransform.X -= tonguePlateThichness;
                fastingPointLCS = firstLidPlate.LCS.TransformToGCS(fasteningPointTransform);
                dowelsListAxisCS.Add(fastingPointLCS);
                // The inserted-plate chain spans from the grid origin to the offset point past the
                // last dowel.
                insertedPlateListAxisCS.Add(fasteningContactItem);
                insertedPlateListAxisCS.Add(endOfTimberDowelPoint);

                // point where the lid plate ends : confirm dimline between inserted and lid plate
                if (firstTonguePlate != null)
                {
                    tonguePlateListAxisCS.Add(fastingPointLCS);
                    IPoint3D dimForConnectionTongue = new Point3D(fastingPointLCS);
                    var dimensionForTongue = firstLidPlate.LCS.TransformToLCS(dimForConnectionTongue);
                    // The tongue chain ends ConnectionTongueLength further back along the lid's
                    // local X from the thickness-shifted point.
                    dimensionForTongue.X -= tcpl.ConnectionTongueLength;
                    dimForConnectionTongue = firstLidPlate.LCS.TransformToGCS(dimensionForTongue);
                    tonguePlateListAxisCS.Add(dimForConnectionTongue);

                    IEnumerable<IFastenerGrid> tonguePlateFastenerGrid = null;

                    // Stops at the first tongue plate that has a grid with the lid fastening
                    // parameters. If none matches, the variable keeps the grids of the last tongue
                    // plate visited.
                    foreach (var tonguePlate in tonguePlates)
                    {
                        tonguePlateFastenerGrid = model.GetConnectorGridsConnectingThePlate(tonguePlate);
                        if (tonguePlateFastenerGrid != null && tonguePlateFastenerGrid.Any(g => g.Parameters == lidConnectorParam))
                        {
                            // break when tonguePlate has been found
                            break;
                        }
                    }

                    // point that collides with the start of the lid
                    if (lidConnectorParam != null && tonguePlateFastenerGrid != null)
                    {
                        // Searches the chosen grids again to pick the matching grid itself. When
                        // the loop above found no match, this search fails too and lidConnector
                        // stays null.
                        foreach (var grids in tonguePlateFastenerGrid)
                        {
                            if (grids.Parameters == lidConnectorParam)
                            {
                                lidConnector = grids;
                                break;
                            }
                        }

                        if (lidConnector != null)
                        {
                            // The lid grid's points are appended to the same axis chain as the
                            // inserted-plate dowels, so both fastener groups share one dimension
                            // line.
                            var listOfFastLD = GetDimensionLinePointsFromBegin(false, lidConnector.LCS, lidConnectorParam).ToList();
                            if (listOfFastLD.Count > 0)
                            {
                                dowelsListAxisCS.AddRange(listOfFastLD);
                            }
                        }
                    }

                    // dowel forstanden
                    if (firstEqualPlate != null)
                    {
                        // Adds the equal plate's middle to the axis chain: its origin moved half
                        // of PlateWidth along its local X. For example, a PlateWidth of 0.2 gives
                        // an offset of 0.1.
                        IPoint3D midPartLCS1 = new Point3D(firstEqualPlate.LCS.Origin);
                        var midPartLCS2 = firstEqualPlate.LCS.TransformToLCS(midPartLCS1);
                        midPartLCS2.X += tcpl.PlateWidth * 0.5;
                        midPartLCS1 = firstEqualPlate.LCS.TransformToGCS(midPartLCS2);

                        dowelsListAxisCS.Add(midPartLCS1);
                    }

                    // point for the YAxisCS
                    var printToCheckYAxisGCS = fastingPointLCS;

                    // point that collides with the start of the lid
                    IPoint3D lidToCheckLCS = new Point3D(fastingPointLCS);
                    // The lid dimension runs from the tongue-end point back by ConnectionXposition
                    // along the lid's local X.
                    var lidToCheckOffset = firstLidPlate.LCS.TransformToLCS(lidToCheckLCS);
                    lidToCheckOffset.X -= tcpl.ConnectionXposition;
                    lidToCheckLCS = firstLidPlate.LCS.TransformToGCS(lidToCheckOffset);
                    lidListYAxisCS.Add(printToCheckYAxisGCS);
                    lidListYAxisCS.Add(lidToCheckLCS);
                    lidYAxisCSDimension.Add(lidListYAxisCS);

                    // Drawn in the axis-oriented system on the opposite side, with the connected
                    // member's outline as collision points.
                    var dimensionLidYAxis = new DimLineVM(lidYAxisCSDimension);
                    dimensionLidYAxis.DimensionPosition = 0.1;
                    dimensionLidYAxis.LCS = localGlobalCS;
                    dimensionLidYAxis.OppositeSide = true;
                    dimensionLidYAxis.CollisionPoints = beamPointList;

                    target.AddDataElement(dimensionLidYAxis);
                    cache.Add(dimensionLidYAxis);

                    // point that collides with lower part of the tension element connector
                    var thickness = tcpl.ConnectionTongueWidth;

                    // The tongue edges are its origin moved plus and minus half of
                    // ConnectionTongueWidth along its local Y. For example, a width of 0.1 puts
                    // the edges at +0.05 and −0.05, so the chain spans the full width.
                    IPoint3D lidPlTopLCS = new Point3D(firstTonguePlate.LCS.Origin);
                    var lidPlTopLCS1 = firstTonguePlate.LCS.TransformToLCS(lidPlTopLCS);
                    lidPlTopLCS1.Y += thickness * 0.5;
                    lidPlTopLCS = firstTonguePlate.LCS.TransformToGCS(lidPlTopLCS1);

                    IPoint3D lidPlBotLCS = new Point3D(firstTonguePlate.LCS.Origin);
                    var lidPlBotLCS1 = firstTonguePlate.LCS.TransformToLCS(lidPlBotLCS);
                    lidPlBotLCS1.Y -= thickness * 0.5;
                    lidPlBotLCS = firstTonguePlate.LCS.TransformToGCS(lidPlBotLCS1);

                    // The fastener-plus-edges chain is built only when the lid grid was found. The
                    // edge-only chain below is added in every case, so the edges can appear in two
                    // chains.
                    if (lidConnectorParam != null && lidConnector != null)
                    {
                        var aPlDim = GetDimensionLinePointsWithoutBegin(true, lidConnector.LCS, lidConnectorParam).ToList();
                        if (aPlDim.Count > 0)
                        {
                            tonguePlateListYAxisCS.AddRange(aPlDim);
                        }

                        tonguePlateListYAxisCS.Add(lidPlTopLCS);
                        tonguePlateListYAxisCS.Add(lidPlBotLCS);
                        timberYAxisCSDimension.Add(tonguePlateListYAxisCS);
                    }

                    // point that collides with the side axis
                    tongueEdgeListYAxisCS.Add(lidPlTopLCS);
                    tongueEdgeListYAxisCS.Add(lidPlBotLCS);
                    timberYAxisCSDimension.Add(tongueEdgeListYAxisCS);

                    // Both transverse tongue chains are drawn as one dimension element in the
                    // rotated system, on the near side.
                    var dimensionLidPlate = new DimLineVM(timberYAxisCSDimension);
                    dimensionLidPlate.DimensionPosition = 0.1;
                    dimensionLidPlate.LCS = vectorGlobalCS;
                    dimensionLidPlate.OppositeSide = false;
                    dimensionLidPlate.CollisionPoints = beamPointList;

                    target.AddDataElement(dimensionLidPlate);
                    cache.Add(dimensionLidPlate);
                }
            }

            // Up to three chains make up the axis dimension: dowels, tongue (only when a tongue
            // plate exists) and inserted plate. Each chain is added even when it is empty.
            timberAxisCSDimension.Add(dowelsListAxisCS);
            if (firstTonguePlate != null)
            {
                timberAxisCSDimension.Add(tonguePlateListAxisCS);
            }

            timberAxisCSDimension.Add(insertedPlateListAxisCS);

            // This line and the thickness dimension use the full collision outline of the
            // non-inserted and member plates.
            var dimensionAxisCS = new DimLineVM(timberAxisCSDimension);
            dimensionAxisCS.DimensionPosition = 0.08;
            dimensionAxisCS.LCS = localGlobalCS;
            dimensionAxisCS.OppositeSide = false;
            dimensionAxisCS.CollisionPoints = convertedPlatePointList;

            target.AddDataElement(dimensionAxisCS);
            cache.Add(dimensionAxisCS);

            // The member's bounding box is taken in its own local system. Its min and max corners
            // are read with X forced to 0 and passed through the lid plate LCS.
            var dimensionAABB = beamPlates.BoundingBoxInLcs;
            var lcs = firstLidPlate.LCS;

            var endOfBoundingBoxGCS = lcs.TransformToGCS(new Point3D(0, dimensionAABB.MinimumValue.Y, dimensionAABB.MinimumValue.Z));
            var startOfBoundingBoxGCS = lcs.TransformToGCS(new Point3D(0, dimensionAABB.MaximumValue.Y, dimensionAABB.MaximumValue.Z));

            var endOfBoundingBoxLCS = lcs.TransformToLCS(endOfBoundingBoxGCS);
            var startOfBoundingBoxLCS = lcs.TransformToLCS(startOfBoundingBoxGCS);

            // A Rect built from two points normalises them, so Left is the smaller coordinate and
            // Top/Bottom are the smaller/larger of the second coordinate, whichever corner held
            // them.
            var dimensionAABBRect = new System.Windows.Rect(new System.Windows.Point(endOfBoundingBoxLCS.Y, endOfBoundingBoxLCS.Z), new System.Windows.Point(startOfBoundingBoxLCS.Y, startOfBoundingBoxLCS.Z));

            // Both points share Left and differ only in Top versus Bottom. Their distance
            // therefore equals the rect height: for a box whose Z runs from −0.1 to 0.1, it is
            // 0.2.
            var yAxisDimDown = new Point3D(dimensionAABBRect.Left, dimensionAABBRect.Top, 0);
            var yPlus = lcs.TransformToGCS(yAxisDimDown);

            var yAxisDimUp = new Point3D(dimensionAABBRect.Left, dimensionAABBRect.Bottom, 0);
            var yMin = lcs.TransformToGCS(yAxisDimUp);

            timberThicknessList.Add(yPlus);
            timberThicknessList.Add(yMin);

            // The inserted grid's transverse fastener points follow the two extremes in the
            // thickness chain.
            var tensElementWithoutBeginPointList = GetDimensionLinePointsWithoutBegin(true, timberConnector.LCS, insConnector).ToList();
            timberThicknessList.AddRange(tensElementWithoutBeginPointList);

            // dim of the tension element in X axix cs
            timberListYAxisCS.Add(yPlus);
            timberListYAxisCS.Add(yMin);
            IPoint3D endOfInsertedPlatePoint = new Point3D(yPlus);
            var endOfInsertedPlateLCS = firstLidPlate.LCS.TransformToLCS(endOfInsertedPlatePoint);
            // The two extremes are pulled inward along the lid's local Y by
            // InsertedPlateSurfaceOffset, yPlus downward and yMin upward. This marks the offset of
            // the inserted plate from each surface.
            endOfInsertedPlateLCS.Y -= tcpl.InsertedPlateSurfaceOffset;
            endOfInsertedPlatePoint = firstLidPlate.LCS.TransformToGCS(endOfInsertedPlateLCS);

            IPoint3D firstDowelPointLCS = new Point3D(yMin);
            var firstDowelPointLocCS = firstLidPlate.LCS.TransformToLCS(firstDowelPointLCS);
            firstDowelPointLocCS.Y += tcpl.InsertedPlateSurfaceOffset;
            firstDowelPointLCS = firstLidPlate.LCS.TransformToGCS(firstDowelPointLocCS);

            timberListYAxisCS.Add(endOfInsertedPlatePoint);
            timberListYAxisCS.Add(firstDowelPointLCS);

            // The chain of extremes plus fasteners and the chain of extremes plus surface offsets
            // are drawn as one element, in the transverse system on the opposite side.
            timberThicknessDimension.Add(timberThicknessList);
            timberThicknessDimension.Add(timberListYAxisCS);

            var dimensionThickness = new DimLineVM(timberThicknessDimension);
            dimensionThickness.DimensionPosition = 0.08;
            dimensionThickness.LCS = vectorGlobalCS;
            dimensionThickness.OppositeSide = true;
            dimensionThickness.CollisionPoints = convertedPlatePointList;

            target.AddDataElement(dimensionThickness);
            cache.Add(dimensionThickness);

            // ------------------------------------------------------------------------
            // Equal plate dimensions
            // ------------------------------------------------------------------------
            if (firstEqualPlate != null)
            {
                // All equal-plate dimensions use the plate's own LCS and its own outline as
                // collision points.
                IMatrix44 equalPlateBox = new Matrix44(firstEqualPlate.LCS);
                var equalPlatePointList = new List<IPoint3D>();
                GeomOperation.ConvertPolylineToPointList(firstEqualPlate.Geometry.Outline, equalPlatePointList, false, 15.0);

                var equalPlateBBox = new BoundingBox3D();
                // The box is grown from the start and end points of each OriginalGeometry segment,
                // taken in the plate's LCS. Points between segment ends do not enlarge it.
                foreach (var segment in firstEqualPlate.OriginalGeometry.Outline.Segments)
                {
                    var ptChild = firstEqualPlate.LCS.TransformToLCS(segment.StartPoint);
                    var ptOther = firstEqualPlate.LCS.TransformToLCS(segment.EndPoint);
                    equalPlateBBox.Inflate(ptChild);
                    equalPlateBBox.Inflate(ptOther);
                }

                // Corners are taken at local Z 0, so the width line lies in the plate's own plane,
                // from the max corner to the min corner.
                var maxOfEqualPlate = firstEqualPlate.LCS.TransformToGCS(new Point3D(equalPlateBBox.MaximumValue.X, equalPlateBBox.MaximumValue.Y, 0));
                var minOfEqualPlate = firstEqualPlate.LCS.TransformToGCS(new Point3D(equalPlateBBox.MinimumValue.X, equalPlateBBox.MinimumValue.Y, 0));

                equalPlateWidthList.Add(maxOfEqualPlate);
                equalPlateWidthList.Add(minOfEqualPlate);
                equalPlateWidthDimension.Add(equalPlateWidthList);

                var dimensionEqualPlateWidth = new DimLineVM(equalPlateWidthDimension);
                dimensionEqualPlateWidth.DimensionPosition = 0.2;
                dimensionEqualPlateWidth.LCS = equalPlateBox;
                dimensionEqualPlateWidth.OppositeSide = true;
                dimensionEqualPlateWidth.CollisionPoints = equalPlatePointList;

                target.AddDataElement(dimensionEqualPlateWidth);
                cache.Add(dimensionEqualPlateWidth);

                // Equal plate height
                IMatrix44 equalPlateLCSPlane = new Matrix44(firstEqualPlate.LCS);
                // The height dimension is drawn in the plate's LCS turned a quarter turn about Z,
                // so it reads across the width line.
                equalPlateLCSPlane.Rotate(Math.PI / 2, equalPlateLCSPlane.AxisZ);

                var globalPointMax = firstEqualPlate.LCS.TransformToGCS(new Point3D(equalPlateBBox.MinimumValue.X, equalPlateBBox.MinimumValue.Y, 0));
                var localPointHeight = firstEqualPlate.LCS.TransformToLCS(globalPointMax);
                // The top point is the min corner shifted PlateHeight along local Y, not the box
                // maximum. For example, a min corner at Y −0.15 with PlateHeight 0.3 gives a top
                // at Y 0.15.
                localPointHeight.Y += tcpl.PlateHeight;
                globalPointMax = firstEqualPlate.LCS.TransformToGCS(localPointHeight);

                equalPlateHeightList.Add(minOfEqualPlate);
                equalPlateHeightList.Add(globalPointMax);
                equalPlateHeightDimension.Add(equalPlateHeightList);

                var dimensionEqualPlateHeight = new DimLineVM(equalPlateHeightDimension);
                dimensionEqualPlateHeight.DimensionPosition = 0.08;
                dimensionEqualPlateHeight.LCS = equalPlateLCSPlane;
                dimensionEqualPlateHeight.OppositeSide = false;
                dimensionEqualPlateHeight.CollisionPoints = equalPlatePointList;

                target.AddDataElement(dimensionEqualPlateHeight);
                cache.Add(dimensionEqualPlateHeight);
            }

            // Inserted plate dimensions
            var insPlateBoundingBox = new BoundingBox3D();
            // The inserted plate's box is built the same way, from OriginalGeometry segment ends
            // in its LCS. Here the full 3D min and max corners are used.
            foreach (var segment in firstInsertedPlates.OriginalGeometry.Outline.Segments)
            {
                var ptChild = firstInsertedPlates.LCS.TransformToLCS(segment.StartPoint);
                var ptOther = firstInsertedPlates.LCS.TransformToLCS(segment.EndPoint);
                insPlateBoundingBox.Inflate(ptChild);
                insPlateBoundingBox.Inflate(ptOther);
            }

            insPlateListCS.Add(firstInsertedPlates.LCS.TransformToGCS(insPlateBoundingBox.MinimumValue));
            insPlateListCS.Add(firstInsertedPlates.LCS.TransformToGCS(insPlateBoundingBox.MaximumValue));

            IMatrix44 insertedPlateBox = new Matrix44(firstInsertedPlates.LCS);
            // The same two corner points feed both the horizontal and the vertical inserted-plate
            // dimensions. Only the coordinate system, offset and side differ.
            insertedPlateHorizDimension.Add(insPlateListCS);

            var dimensionInsertedPlateHoriz = new DimLineVM(insertedPlateHorizDimension);
            dimensionInsertedPlateHoriz.DimensionPosition = 0.17;
            dimensionInsertedPlateHoriz.LCS = insertedPlateBox;
            dimensionInsertedPlateHoriz.OppositeSide = false;
            dimensionInsertedPlateHoriz.CollisionPoints = insertedPointList;

            target.AddDataElement(dimensionInsertedPlateHoriz);
            cache.Add(dimensionInsertedPlateHoriz);

            // The vertical system is built from the inserted plate's Y and X axes, in that order,
            // rather than copied from its LCS.
            IMatrix44 vert = new Matrix44(firstInsertedPlates.LCS.AxisY, firstInsertedPlates.LCS.AxisX);
            insertedPlateVertDimension.Add(insPlateListCS);

            var dimensionInsertedPlateVert = new DimLineVM(insertedPlateVertDimension);
            dimensionInsertedPlateVert.DimensionPosition = 0.08;
            dimensionInsertedPlateVert.LCS = vert;
            dimensionInsertedPlateVert.OppositeSide = true;
            dimensionInsertedPlateVert.CollisionPoints = insertedPointList;

            target.AddDataElement(dimensionInsertedPlateVert);
            cache.Add(dimensionInsertedPlateVert);
        }
    }
}
