/*
 * Keeps a plate's editable shape operations and bolt anchoring data, converts them to and from the
 * editor contract, and renders 2D scenes for the shape, bolt and drawing tasks. InitializeData
 * must run first, since almost every other method reads myReadOnlyData without a null check.
 * ReadEditorData then builds myCurrentData, CommitEditorData can replace it, and ResultData turns
 * it back into model data. BoltAnchoringFromCM and BoltAnchoringToCM are inverses that pair stored
 * grids with ActualBoltsGridIDs by position. MainScene2D dispatches on setup.ActualTask, and the
 * shape and drawing renderers also write the passed operations into myShapeData.
 */
using CI.GiCL2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using SyneLin.Connections;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Policy;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.UI.Presentation2D;
using CI.WinUI.BaseElements;
using ConModeler.PlateEditor.DataContract;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;

namespace ConModeler.PlateEditor
{
    /// <summary>
    /// Main object for interactive contour editing 
    /// </summary>
    public class PlateEditor : IPlateEditor
    {
        /// <summary>
        /// Contract built by ReadEditorData or stored by CommitEditorData; null until one of them
        /// runs, and ResultData dereferences it, so one must come first.
        /// </summary>
        protected PlateEditorDataContract myCurrentData;
        private readonly IUnitsProvider myUnitsProvider;

        /// <summary>
        /// Set by InitializeData and may be null; when null, operations are neither converted nor
        /// written back, and the scenes use a placeholder record.
        /// </summary>
        private PlateEditorData myShapeData = null;
        /// <summary>
        /// Outline, welded edge indices, bolt sets, grid IDs, borehole diameters, thickness and
        /// view angle; read by every conversion and scene method.
        /// </summary>
        private PlateEditorReadOnlyData myReadOnlyData = null;
        private AnchoringEditorData2 myAnchData = null;
        /// <summary>
        /// Converts operations between the contract form (ToCM) and the model form (FromCM).
        /// </summary>
        private LibOpPeFactory myLibFactory;
        
        /// <summary>
        /// Creates and initializes object
        /// </summary>
        public PlateEditor(IUnitsProvider units, LibOpPeFactory libFact)
        {
            myUnitsProvider = units;
            myCurrentData = null;
            myLibFactory = libFact;
        }

        /// <summary>
        /// Used by both scene builders when the transformed plate geometry cannot be built.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.plateeditor");
        /// <summary>
        /// Initialize object with data
        /// </summary>
        public BoolParam InitializeData(PlateEditorEditableData data,
          PlateEditorReadOnlyData readOnly)
        {
            // Stores the passed objects as they are, with no validation; the result is always
            // true.
            myShapeData = data.ShapeData;
            myAnchData = data.AnchoringData;
            myReadOnlyData = readOnly;
            return new BoolParam() { Value = true };
        }

        public PlateEditorEditableData ResultData()
        {
            if (myShapeData != null)
            {
                // Operations come from myCurrentData, so edits reach the model only after
                // ReadEditorData or CommitEditorData.
                myShapeData.Operations = myLibFactory.ToCM(myCurrentData.Operations);
                // IsWeldEdge is true when at least one outline edge is welded; CountEdge is the
                // segment count of the outline's first polyline.
                myShapeData.IsWeldEdge = myReadOnlyData.WeldedEdges.Count > 0;
                myShapeData.CountEdge = myReadOnlyData.Outline.Polylines[0].Segments.Count;
            }
            // Anchoring is rebuilt from the contract even when there is no shape data.
            myAnchData = BoltAnchoringToCM(myCurrentData);
            return new PlateEditorEditableData() { ShapeData = myShapeData, AnchoringData = myAnchData };
        }

        public PlateEditorDataContract ReadEditorData()
        {
            // Each call replaces the current contract, discarding any edits committed earlier;
            // Operations stays at its default when there is no shape data.
            myCurrentData = new PlateEditorDataContract();
            // Shape data
            if (myShapeData != null)
            {
                myCurrentData.Operations = myLibFactory.FromCM(myShapeData);
            }
            // grid and bolt data
            Tuple<Dictionary<int, BoltGridData>, Dictionary<int, BoltAnchoringData>> anchData = BoltAnchoringFromCM(myAnchData);
            // Item2 holds the bolts keyed by sequential Id; Item1 holds the grids keyed by grid
            // ID.
            myCurrentData.Bolts = anchData.Item2;
            myCurrentData.BoltGrids = anchData.Item1;
            return myCurrentData;
        }

        /// <summary>
        /// Creates an bolt anchoring data from anchoring default data
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, BoltAnchoringData> GetOriginalBoltData()
        {
            // Runs the same conversion on the default anchoring data. Whether each grid takes the
            // stored branch or the fallback branch depends on how many grids the default holds
            // compared with ActualBoltsGridIDs.
            AnchoringEditorData2 def = AnchoringEditorData2.Default;
            Tuple<Dictionary<int, BoltGridData>, Dictionary<int, BoltAnchoringData>> anchData2 = BoltAnchoringFromCM(def);
            return anchData2.Item2;
        }

        /// <summary>
        /// Works in two passes over myReadOnlyData.Bolts: the first creates a BoltGridData for each
        /// set whose ID is in ActualBoltsGridIDs, and the second emits that grid's bolts with Ids
        /// numbered from 1 across all grids. Sets whose ID is not listed produce neither a grid nor
        /// bolts. A grid ID appearing twice in Bolts makes Dictionary.Add throw.
        /// </summary>
        Tuple<Dictionary<int, BoltGridData>, Dictionary<int, BoltAnchoringData>> BoltAnchoringFromCM(AnchoringEditorData2 anchData)
        {
            Dictionary<int, BoltAnchoringData> list = new Dictionary<int, BoltAnchoringData>();
            Dictionary<int, BoltGridData> grids = new Dictionary<int, BoltGridData>();
            int gridNr = 1;
            // A null anchData, or null read-only bolts, yields two empty dictionaries.
            if (anchData != null && myReadOnlyData.Bolts != null)
            {
                foreach (var bset in myReadOnlyData.Bolts)
                {
                    if (myReadOnlyData.ActualBoltsGridIDs.Contains(bset.Item1))
                    {
                        // Names follow set order, not ID: sets with IDs 7 then 3 become "BG1" (ID
                        // 7) and "BG2" (ID 3).
                        grids.Add(bset.Item1, new BoltGridData()
                        {
                            ID = bset.Item1,
                            Name = $"BG{gridNr++}"
                        });
                    }
                }
                int boltNr = 1;
                foreach (var bset in myReadOnlyData.Bolts)
                {
                    int n = 0;
                    // Stays true unless at least one original grid bolt is emitted, so an exploded
                    // grid, or a grid whose set has no bolts, is reported as exploded.
                    bool exploded = true;
                    if (myReadOnlyData.ActualBoltsGridIDs.Contains(bset.Item1))
                    {
                        // there is a stored bolt grid data
                        int gridIdx = myReadOnlyData.ActualBoltsGridIDs.IndexOf(bset.Item1);
                        double defaultHoleSize = 0;
                        // When the stored data has fewer grids than this position, the else branch
                        // emits the set's bolts as read-only bolts with default hole data.
                        if (gridIdx < anchData.BoltGrids.Count)
                        {
                            BoltGridEditorData g = anchData.BoltGrids[gridIdx];
                            // Flag clear means the grid was not exploded: the original bolts are
                            // emitted read-only, and each takes the stored slotted hole at the
                            // same position n, or a default one when the stored list is shorter.
                            if ((g.MyFlags & BoltGridEditorData.Flags.ExplodeBoloGrid) == 0)
                            {
                                // user did not change anything, we need an original slotted hole data
                                foreach (var b in bset.Item2)
                                {
                                    exploded = false;
                                    SlottedHoleData shd = new SlottedHoleData();
                                    if(g.SlottedHoles.Count > n)
                                    {
                                        shd = g.SlottedHoles[n];
                                    }
                                    var nb = new BoltAnchoringData()
                                    {
                                        Id = (boltNr++),
                                        ReadOnly = true,
                                        X = b.Node.X,
                                        Y = b.Node.Y,
                                        GridId = bset.Item1,
                                        SlottedHoleAngle = shd.Angle,
                                        SizeFactor = shd.SizeFactor
                                    };
                                    // Tracks the largest size factor among the grid's bolts, e.g.
                                    // factors 1.0, 1.5 and 1.2 leave 1.5.
                                    defaultHoleSize = Math.Max(defaultHoleSize, shd.SizeFactor);
                                    list.Add(nb.Id, nb);
                                    n++;
                                }
                            }

                            // User bolts are added whether or not the grid is exploded. Their
                            // GridId comes from the current set, not from BoltGridIndex, which is
                            // only range-checked against the ID count.
                            foreach (var b in g.UserBolts)
                            {
                                if (myReadOnlyData.ActualBoltsGridIDs.Count > b.BoltGridIndex)
                                {
                                    var nb = new BoltAnchoringData()
                                    {
                                        Id = (boltNr++),
                                        ReadOnly = false,
                                        X = b.Node.X,
                                        Y = b.Node.Y,
                                        SlottedHoleAngle = b.SlottedHole.Angle,
                                        SizeFactor = b.SlottedHole.SizeFactor,
                                        GridId = bset.Item1
                                    };
                                    defaultHoleSize = Math.Max(defaultHoleSize, b.SlottedHole.SizeFactor);
                                    list.Add(nb.Id, nb);
                                }
                            }
                        }
                        else
                        {
                            // new bolts due constant geometry change
                            foreach (var b in bset.Item2)
                            {
                                exploded = false;
                                SlottedHoleData shd = new SlottedHoleData();
                                var nb = new BoltAnchoringData()
                                {
                                    Id = (boltNr++),
                                    ReadOnly = true,
                                    X = b.Node.X,
                                    Y = b.Node.Y,
                                    GridId = bset.Item1,
                                    SlottedHoleAngle = shd.Angle,
                                    SizeFactor = shd.SizeFactor
                                };
                                defaultHoleSize = Math.Max(defaultHoleSize, shd.SizeFactor);
                                list.Add(nb.Id, nb);
                                n++;
                            }
                        }
                        // Always present, since both passes filter the sets by the same Contains
                        // test.
                        var bg = grids[bset.Item1];
                        bg.Exploded = exploded; // mark bolt grid as exploded, we can no longer use special sizes of holes in the grid
                        // A largest factor at or below about 1.0 (all round holes) keeps the
                        // larger of it and the grid's existing default; a larger one is taken as
                        // is. For example, 1.5 gives 1.5, while all 1.0 gives max(1.0, existing).
                        if (defaultHoleSize < 1.00000001)
                        {
                            bg.DefaultSizeFactor = Math.Max(defaultHoleSize, grids[bset.Item1].DefaultSizeFactor);
                        }
                        else
                        {
                            bg.DefaultSizeFactor = defaultHoleSize;
                        }
                    }
                }
            }
            return new Tuple<Dictionary<int, BoltGridData>, Dictionary<int, BoltAnchoringData>>(grids, list);
        }

        /// <summary>
        /// Inverse of BoltAnchoringFromCM: starts from the default data and adds one grid per
        /// ActualBoltsGridIDs entry, in order, each flagged exploded. Any read-only bolt clears its
        /// grid's flag and appends its hole data. FromCM pairs those holes with the original bolts
        /// by position, so the read-only bolts must arrive in the grid's original bolt order.
        /// </summary>
        AnchoringEditorData2 BoltAnchoringToCM(PlateEditorDataContract contractData)
        {
            AnchoringEditorData2 bae = AnchoringEditorData2.Default;
            // preset bolt grids
            for (int i = 0, cnt = myReadOnlyData.ActualBoltsGridIDs.Count; i < cnt; i++)
            {
                BoltGridEditorData beg = BoltGridEditorData.Default;
                beg.MyFlags = BoltGridEditorData.Flags.ExplodeBoloGrid;
                bae.BoltGrids.Add(beg);
            }
            foreach (var bolt in contractData.Bolts.Values)
            {
                // take proper grid
                int gridIdx = myReadOnlyData.ActualBoltsGridIDs.IndexOf(bolt.GridId);
                BoltGridEditorData gr = bae.BoltGrids[gridIdx]; // get matching bolt grid data
                if (bolt.ReadOnly)
                {
                    gr.SlottedHoles.Add(new SlottedHoleData() { Angle = bolt.SlottedHoleAngle, SizeFactor = bolt.SizeFactor});
                    gr.MyFlags = 0;
                }
                else
                {
                    // Editable bolts keep their position and hole data, plus the grid's position,
                    // which FromCM range-checks against the ID count.
                    gr.UserBolts.Add( new BoltData() { Node = new Point(bolt.X, bolt.Y), SlottedHole = new SlottedHoleData() { Angle = bolt.SlottedHoleAngle, SizeFactor = bolt.SizeFactor}, BoltGridIndex = gridIdx });
                }
            }
            return bae;
        }

        /// <summary>
        /// Applies data input after editor finish
        /// </summary>
        /// <param name="editorData"></param>
        public void CommitEditorData(PlateEditorDataContract editorData)
        {
            // Stores the contract as given; ResultData converts it later.
            myCurrentData = editorData;
        }

        /// <summary>
        /// Gets main editor picture - shape or bolt or drawing according to the editorData.Task option
        /// </summary>
        public byte[] MainPicture(PlateEditorDataContract editorData,
                PlateEditorSetup setup,
                IntParam width,
                IntParam height)
        {
            // The scene is built inside the callback and rendered to an image of the given width
            // and height.
            return SyneLin.WsBase.WsServicePicture.CreateOutput(width.Value, height.Value, () => MainScene2D(editorData, setup));
        }

        public Scene2D MainScene2D(PlateEditorDataContract editorData,
               PlateEditorSetup setup)
        {
            // The Bolts task renders through the same path as Shape; only the colouring and labels
            // change with the task. Any other task throws.
            switch (setup.ActualTask)
            {
                case TaskId.Shape:
                    return ShowShapeEditor(editorData, setup);

                case TaskId.Bolts:
                    return ShowBoltEditor(editorData, setup);

                case TaskId.Drawing:
                    return ShowDrawing(editorData, setup);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Shape editor
        /// </summary>
        private Scene2D ShowShapeEditor(PlateEditorDataContract editorData,
               PlateEditorSetup setup)
        {
            // Builds the plate in its local coordinates, draws outline, welds, labels, holes and
            // bolts, then wraps everything in a second scene rotated by AngleOfView.
            Scene2D scene = new Scene2D();
            // Constanty plate data - we need at least one record here
            List<PlateEditorData> plateData = null;
            // Overwrites myShapeData.Operations with the passed operations, as a preview side
            // effect on the stored model data.
            if (myShapeData != null && editorData.Operations != null)
            {
                myShapeData.Operations =  myLibFactory.ToCM(editorData.Operations);
                plateData = new List<PlateEditorData> { myShapeData };
            }
            else
            {
                // The transform needs at least one plate record, so a default-typed placeholder
                // stands in when there is no shape data or no operations.
                plateData = new List<PlateEditorData> { new PlateEditorData() { PartType = PartType.Default } };
            }
            // PlateTransform fills this with one tuple per applied operation (operation object,
            // its points, a text); only hole operations are drawn from it below.
            var list = new List<Tuple<object, Point[], string>>();
            // modified geometry
            var plateType = PartType.Default;
            if (myShapeData != null)
            {
                plateType = myShapeData.PartType;
            }

            IRegion2D geometry = ConvertorGeometry2DToPath2D.ConvertBack(myReadOnlyData.Outline);
            IRegion2D g;
            // On failure the error is logged and an unrotated scene holding only the error text is
            // returned.
            try
            {
                g = PlateEditorHelper.PlateTransform(geometry, plateType, myReadOnlyData.WeldedEdges, plateData, 0, list).Item1;
            }
            catch (Exception e)
            {
                ideaLogger.LogError("Building of modified geometry failed", e);
                DrawErrorText(scene);
                return scene;
            }

            Path2D path = ConvertorGeometry2DToPath2D.Convert(g);
            
            // Holds whether the first polyline is clockwise; holes are added with the negated flag
            // so they wind against the outline.
            bool ccw = path.Polylines[0].IsClockwise();
            // draw modified geometry
            scene.AddRegion(path, new Scene2D.Pen(System.Windows.Media.Colors.Black, 0), new Scene2D.Brush(System.Windows.Media.Colors.LightGray), null);
            // Original geometry, with notches
            scene.AddRegion(myReadOnlyData.Outline, new Scene2D.Pen(System.Windows.Media.Colors.Black, -0.0005, Scene2D.Pen.PatternDot(-0.001)), null);
            for (int i = 0; i < myReadOnlyData.WeldedEdges.Count; i++)
            {
                // Welded edge k runs from the end of segment k-1 to the end of segment k, or from
                // the polyline's Begin when k is 0. For example, k = 2 spans the end of segment 1
                // to the end of segment 2.
                Point b = (myReadOnlyData.WeldedEdges[i] == 0) ? myReadOnlyData.Outline.Polylines[0].Begin : myReadOnlyData.Outline.Polylines[0].Segments[myReadOnlyData.WeldedEdges[i] - 1].End,
                      e = myReadOnlyData.Outline.Polylines[0].Segments[myReadOnlyData.WeldedEdges[i]].End;
                scene.AddLine(b, e, new Scene2D.Pen(System.Windows.Media.Colors.Brown, -0.001));
            }
            Point beg = myReadOnlyData.Outline.Polylines[0].Begin;
            var fp = new Scene2D.FontPattern("Arial", System.Windows.Media.Colors.Blue);
            // Texts use the negated view angle, offsetting the AngleOfView rotation that the
            // wrapping insert applies at the end.
            double angle = -myReadOnlyData.AngleOfView;
            // draw edge number 
            if (setup.ActualTask == TaskId.Shape)
            {
                // Edge labels are 1-based and placed 75% along each segment, tracking each
                // segment's start through beg.
                for (int i = 0; i < myReadOnlyData.Outline.Polylines[0].Segments.Count; i++)
                {
                    Point end = myReadOnlyData.Outline.Polylines[0].Segments[i].End;
                    scene.AddText(" " + (i + 1), -0.005, beg.PointOnLine(end, 0.75), angle, Scene2D.TextAlign.Left, fp);
                    beg = end;
                }
            }
            // existing operations
            var pen = new Scene2D.Pen(System.Windows.Media.Colors.Red, -0.0005, Scene2D.Pen.PatternDot(-0.001));
            // Only hole operations are outlined, dotted red, as existing operations.
            foreach (var data in list)
            {
                if (data.Item1 is HoleOpPe)
                {
                    scene.AddRegion(new Path2D(data.Item2), pen);
                }
            }
            // draw bolts
            int lastGridId = -1;
            double diameter = 0.01;
            // In the Bolts task, later checks override earlier ones: the actual bolt is red,
            // otherwise the actual grid is blue, otherwise read-only bolts are black. In every
            // other case bolts are dark gray.
            foreach (var bolt in editorData.Bolts.Values)
            {
                var fpBolt = new Scene2D.FontPattern("Arial", System.Windows.Media.Colors.Blue);
                Point p = new Point(bolt.X, bolt.Y);
                System.Windows.Media.Color color = System.Windows.Media.Colors.DarkGray;
                if (setup.ActualTask == TaskId.Bolts)
                {
                    if (bolt.ReadOnly)
                    {
                        color = System.Windows.Media.Colors.Black;
                    }
                    if (bolt.GridId == setup.ActualBoltGrid)
                    {
                        color = System.Windows.Media.Colors.Blue;
                    }
                    if (bolt.Id == setup.ActualBolt)
                    {
                        color = System.Windows.Media.Colors.Red;
                    }
                }
                fpBolt.Color = color;
                // The diameter is looked up only when the grid changes. A grid missing from
                // BoreholeDiameter uses the first entry and records that entry's ID, so its next
                // bolt looks up again. With an empty list, the previous diameter (initially 0.01)
                // stays.
                if (bolt.GridId != lastGridId)
                {
                    var d = myReadOnlyData.BoreholeDiameter.Find(x => x.Item1 == bolt.GridId);
                    if (d == null && myReadOnlyData.BoreholeDiameter.Count > 0)
                    {
                        d = myReadOnlyData.BoreholeDiameter[0];
                    }
                    if (d != null)
                    {
                        diameter = d.Item2;
                        lastGridId = d.Item1;
                    }
                }
                if (setup.ActualTask == TaskId.Bolts)
                {
                    scene.AddText(" " + bolt.Id, -0.005, p, angle, Scene2D.TextAlign.Left, fpBolt, bolt);
                }
                
                // A factor above 1.0001 draws a slotted oval sized (d*f - d) by d at the slot
                // angle. For example, d = 0.02 and f = 1.5 give 0.01 by 0.02. Otherwise a circle
                // of radius d/2 is drawn.
                if (bolt.SizeFactor > (1.0 + 0.0001))
                {
                    path.AddOval(new Oval2D(p, new Size(diameter*bolt.SizeFactor-diameter, diameter), bolt.SlottedHoleAngle), !ccw, bolt);
                }
                else
                {
                    path.AddCirle(p, diameter / 2, !ccw, bolt);
                }
            }

            // default bolts of grids that are not edited
            lastGridId = -1;
            diameter = 0.01;
            // From here, read-only bolt sets are drawn as plain circles with a fresh diameter
            // cache.
            bool hasBolts = editorData.Bolts.Values.Count > 0;
            foreach (var boltSet in myReadOnlyData.Bolts)
            {
                BoltGridData grid = null;
                editorData.BoltGrids.TryGetValue(boltSet.Item1, out grid);
                foreach (var bolt in boltSet.Item2)
                {
                    // && binds tighter than ||: a bolt is drawn when its grid is not listed in
                    // ActualBoltsGridIDs, or when the grid is missing or not exploded and the
                    // contract has no bolts. A listed grid is therefore skipped whenever the
                    // contract has bolts.
                    if (!myReadOnlyData.ActualBoltsGridIDs.Contains(boltSet.Item1) || (grid == null || !grid.Exploded) && !hasBolts)
                    {
                        if (boltSet.Item1 != lastGridId)
                        {
                            var d = myReadOnlyData.BoreholeDiameter.Find(x => x.Item1 == boltSet.Item1);
                            if (d == null && myReadOnlyData.BoreholeDiameter.Count > 0)
                            {
                                d = myReadOnlyData.BoreholeDiameter[0];
                            }
                            if (d != null)
                            {
                                diameter = d.Item2;
                                lastGridId = d.Item1;
                            }
                        }
                        Point p = new Point(bolt.Node.X, bolt.Node.Y);
                        path.AddCirle(p, diameter / 2, !ccw);
                    }
                }
            }
            
            // draw origin points

            scene.Coordinate = new Scene2D.CoordinateSetup() { Coordinate = Scene2D.TypeCoordinate.Hide, Measure = 1.0 / myUnitsProvider.Units[TypeUnit.Geometry3D].Koef };
            DrawOrigin(scene, angle);
            // The whole plate scene is inserted into a new scene rotated by AngleOfView around the
            // origin.
            Scene2D scene2 = new Scene2D();
            double angle2 = myReadOnlyData.AngleOfView;
            scene2.AddShapeInsert(scene, 1, angle2, new Point(0, 0), "");
            return scene2;
        }

        /// <summary>
        /// Bolt editor (only bolts)
        /// </summary>
        private Scene2D ShowBoltEditor(PlateEditorDataContract editorData,
               PlateEditorSetup setup)
        {
            // Shares the shape renderer; setup.ActualTask == Bolts switches on the bolt colouring
            // and Id labels.
            return ShowShapeEditor(editorData, setup);
        }

        /// <summary>
        /// Plate drawing with dimensions
        /// </summary>
        private Scene2D ShowDrawing(PlateEditorDataContract editorData,
               PlateEditorSetup setup)
        {
            // Builds an unrotated manufacturing drawing: outline with holes, bolt cross marks,
            // outline dimensions and a thickness / width - height label.
            StraightConverter plConv = new PLConverter();
            Scene2D scene = new Scene2D();
            // Constanty plate data - we need at least one record here
            List<PlateEditorData> plateData = null;
            if (myShapeData != null && editorData.Operations != null)
            {
                myShapeData.Operations = myLibFactory.ToCM(editorData.Operations);
                plateData = new List<PlateEditorData> { myShapeData };
            }
            else
            {
                plateData = new List<PlateEditorData> { new PlateEditorData() { PartType = PartType.Default } };
            }
            var list = new List<Tuple<object, Point[], string>>();
            // modified geometry
            var plateType = PartType.Default;
            if (myShapeData != null)
            {
                plateType = myShapeData.PartType;
            }

            // This overload collects no operation list. A null result is handled below, but an
            // exception from it is not caught here, unlike in the shape editor; Item2 is not used.
            Tuple<IRegion2D, Dictionary<int, int>> modifiedGeometry = PlateEditorHelper.PlateTransform(
                ConvertorGeometry2DToPath2D.ConvertBack(myReadOnlyData.Outline),
                plateType, myReadOnlyData.WeldedEdges, plateData);
            if (modifiedGeometry == null) 
            {
                ideaLogger.LogError("Building of modified geometry failed");
                DrawErrorText(scene);
                return scene;
            }
            var path = ConvertorGeometry2DToPath2D.Convert(modifiedGeometry.Item1);

            bool ccw = path.Polylines[0].IsClockwise();
            // draw bolts
            int lastGridId = -1;
            double diameter = 0.01;
            foreach (var bolt in editorData.Bolts.Values)
            {
                if (bolt.GridId != lastGridId)
                {
                    var d = myReadOnlyData.BoreholeDiameter.Find(x => x.Item1 == bolt.GridId);
                    if (d == null && myReadOnlyData.BoreholeDiameter.Count > 0)
                    {
                        d = myReadOnlyData.BoreholeDiameter[0];
                    }
                    if (d != null)
                    {
                        diameter = d.Item2;
                        lastGridId = d.Item1;
                    }
                }
                // draw cross mark
                Point p = new Point(bolt.X, bolt.Y);
                // Every contract bolt gets a black cross at its centre in addition to its hole.
                scene.AddMark(p, Scene2D.MarkShape.x, -0.003, System.Windows.Media.Colors.Black); // just cross mark

                if (bolt.SizeFactor > (1.0 + 0.0001))
                {
                    path.AddOval(new Oval2D(p, new Size(diameter * bolt.SizeFactor - diameter, diameter), bolt.SlottedHoleAngle), !ccw);
                }
                else
                {
                    path.AddCirle(p, diameter / 2, !ccw);
                }
                
            }
            // default bolts are not drawn in BE (only in the plate client side)
            bool result =  editorData.Bolts.Values.Count > 0;
            // Read-only sets outside ActualBoltsGridIDs are always drawn. Listed sets are drawn
            // only when the contract has no bolts; unlike the shape editor, the Exploded flag is
            // not consulted.
            foreach (var boltSet in myReadOnlyData.Bolts)
            {
                if (!myReadOnlyData.ActualBoltsGridIDs.Contains(boltSet.Item1) || !result)
                {
                    foreach (var bolt in boltSet.Item2)
                    {
                        if (boltSet.Item1 != lastGridId)
                        {
                            var d = myReadOnlyData.BoreholeDiameter.Find(x => x.Item1 == boltSet.Item1);
                            if (d == null && myReadOnlyData.BoreholeDiameter.Count > 0)
                            {
                                d = myReadOnlyData.BoreholeDiameter[0];
                            }
                            if (d != null)
                            {
                                diameter = d.Item2;
                                lastGridId = d.Item1;
                            }
                        }
                        Point p = new Point(bolt.Node.X, bolt.Node.Y);
                        path.AddCirle(p, diameter / 2, !ccw);
                    }
                }
            }
            // The region is added once all holes have been appended to the path.
            scene.AddRegion(path, new Scene2D.Pen(System.Windows.Media.Colors.Black, -0.0006));
            // dimensions
            Scene2D.DimPattern dimpat = new Scene2D.DimPattern(new Scene2D.Pen(), new Scene2D.FontPattern());
            dimpat.NumDigit = 0;
            dimpat.UnitScale = (1.0 / myUnitsProvider.Units[SyneLin.Common.TypeUnit.Geometry3D].Koef);
            // Dimensions are generated from the outline path, including its holes.
            DrawingHelper.DrawOutlineDimension(scene, path); 
            // text at bottom
            var rect = path.MakeBoundary();
            StraightConverter conv = new ThicknessUnitConverter();
            // The thickness is formatted through the thickness unit converter.
            string thi = conv.Convert(myReadOnlyData.PlateThickness, typeof(string), null, null) as string;
            string wid = plConv.Convert(rect.Width, typeof(string), null, null) as string;
            string hei = plConv.Convert(rect.Height, typeof(string), null, null) as string;
            // Bounds are regenerated first so the label position reflects everything drawn. The
            // label sits 15% of the width past Right and 15% of the height past Bottom; for
            // example, Right 0.3 and Width 0.3 give x = 0.345.
            scene.RegenerateBoundary();
            scene.AddText($"P{thi} / {wid} - {hei}", -0.005, new Point(scene.Bounds.Right + scene.Bounds.Width * 0.15, scene.Bounds.Bottom + scene.Bounds.Height * 0.15), 0, Scene2D.TextAlign.Right);

            return scene;
        }

        /// <summary>
        /// Draws the invalid-geometry message at the origin in light gray above a horizontal line
        /// from -0.1 to 0.1, so an empty result still shows something.
        /// </summary>
        private static void DrawErrorText(Scene2D scene)
        {
            Scene2D.FontPattern pattern = Scene2D.FontPattern.Default;
            pattern.Color = System.Windows.Media.Colors.LightGray;
            Scene2D.Pen pen = Scene2D.Pen.Default;
            pen.Color = System.Windows.Media.Colors.LightGray;
            scene.AddText(Resources.InvalidGeometry, -0.004, new Point(0, 0), 0, Scene2D.TextAlign.Center, pattern);
            scene.AddLine(new Point(-0.1, 0), new Point(0.1, 0), pen);
        }

        /// <summary>
        /// Draws X and Y axis arrows 0.015 long with their letters at 0.017, using the given text
        /// angle, as a sub-scene inserted at the origin.
        /// </summary>
        private void DrawOrigin(Scene2D scene, double textAngle)
        {
            Scene2D point = new Scene2D();
            point.AddLineMarked(new Point(0, 0), new Point(0.015, 0),
                null, Scene2D.CommonShape.Arrow, -0.004);
            point.AddText("X", -0.003, new Point(0.017, 0), textAngle, Scene2D.TextAlign.Left);
            point.AddLineMarked(new Point(0, 0), new Point(0, 0.015),
                null, Scene2D.CommonShape.Arrow, -0.004);
            point.AddText("Y", -0.003, new Point(0, 0.017), textAngle, Scene2D.TextAlign.Left);
            scene.AddShapeInsert(point, -1, 0, new Point(0, 0), "");
        }
    }
}
