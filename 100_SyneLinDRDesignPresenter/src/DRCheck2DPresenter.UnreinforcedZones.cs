/*
 * Draws two-band isolines of node values for concrete result elements, then paints black the parts
 * of each member region that no reinforcement cover zone reaches. The method first gathers element
 * results per checked part and per scene, turns them into per-element node values, and passes
 * those to the isoline builder for each scene. Next it builds a band of rectangles around each
 * reinforcement bar and subtracts the areas those bands cover from the scene's member regions.
 * Small leftover slivers are filtered out, and the remaining areas are united and added to the
 * scene as filled black paths.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Common;
using CI.DataModel.Presenter;
using CI.DataModel.Sections;
using CI.GiCL2D;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Annotation;
using CI.GraphicModel.Mesh;
using CI.GraphicModel.Strategy.IsolineStrategy;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.Math;
using CI.Presentation2D;
using CI.GraphicModel.Strategy.IsolineStrategy;
using CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.Presenter.HelpersParsers;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using GALVENO.UI.Presentation2D.Mesh.Legend;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using ClipperLib;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using static CI.Common.Variable;
using static SyneLin.DRDesignPresenter.Check.DRCheckManager2D;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck2DPresenter
    {
        #region unrenforced zones

        /// <summary>
        /// Returns early without drawing when scenes, model or result is null, and sceneLegend is
        /// only ever set to null. Results are read at the given increment; matrix maps model
        /// coordinates to the scene, and the identity matrix means no transform.
        /// </summary>
        public static void DrawUnRenforcedZones(
            IDictionary<Scene2D, IList<MemberPart2D>> scenes,
            IList<IReinforcement2D> reinforcements,
            TypeLocationResult2D location,
            string valueName, IValueConverter valueConverter,
            bool deformed, Double coeff,
            IDRModel2D model, IDRDResultNonLinear result, Matrix matrix,
            Int32 increment, bool onlyCheckedParts, PaletteType paletteType, String sceneLabel,
            out Scene2D sceneLegend)
        {

            // prepare data

            sceneLegend = null;

            if (scenes == null) return;
            // Parts are collected from all scenes without repeats, so a part shown in several
            // scenes is processed once.
            var distinctParts = scenes.SelectMany(x => x.Value).Distinct();
            IEnumerable<MemberPart2D> checkedParts = distinctParts;
            // With onlyCheckedParts set, only parts whose Check flag is set get isolines. The
            // black uncovered zones below still use every part of each scene.
            if (onlyCheckedParts) checkedParts = distinctParts.Where(p => p.Check).ToList();
            if (model == null || checkedParts == null) return;
            if (result == null) return;

            #region scene data

            // results collects the element results of all processed parts. sceneElements and
            // dataItemToScene hold, for each scene, the elements to draw and their node values
            // keyed by element id.
            var results = new List<ResultElement2D>();
            var sceneElements = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();
            var dataItemToScene = new List<Tuple<Scene2D, Dictionary<Int32, ElementValuesBase>>>();
            foreach (var scene in scenes) {
                sceneElements.Add(scene.Key, new List<IAnalysisElemBase>());
                dataItemToScene.Add(new Tuple<Scene2D, Dictionary<Int32, ElementValuesBase>>(scene.Key, new Dictionary<Int32, ElementValuesBase>()));
            }

            // Maps each element id to the position of its part in checkedParts. Add throws if two
            // processed parts return the same element id.
            var elementParts = new Dictionary<Int32, Int32>();
            var partIndices = checkedParts.Select((p, i) => new { Part = p, Index = i }).ToDictionary(v => v.Part, v => v.Index);

            #endregion

            foreach (var part in checkedParts) {
                // A part is skipped entirely when its material has no concrete SLS diagram in the
                // result or it has no element results at this increment.
                var memberSlsCheck = result.MaterialSls.OfType<MaterialDiagramConcreteSLS>().FirstOrDefault(x => x.Material == part.Material);
                if (memberSlsCheck == null) continue;
                var resElements = result.GetElementsResult2D(part, increment);
                if (resElements == null) continue;
                var partIndex = partIndices[part];
                foreach (var resElement in resElements) {
                    elementParts.Add(resElement.Element.Id, partIndex);
                }
                foreach (var resElement in resElements) {
                    foreach (var resultElement2DNode in resElement.ConcreteWorkingLimits) {
                        // Principal values are built from entries 5, 6 and 7 of each concrete
                        // limit node.
                        var mainValues = new MainValues(
                            resultElement2DNode[5],
                            resultElement2DNode[6],
                            resultElement2DNode[7]
                            );
                        // Tenzometer entry 0 gets a marker size of 1.5 when the smaller principal
                        // value is positive and 0.5 otherwise. Entry 1 gets the larger principal
                        // value.
                        float size = 0.5f;
                        if (mainValues.MinPrincipal > 0) size = 1.5f;
                        resultElement2DNode.SetValueOfPrincipleTenzometer(0, size);
                        resultElement2DNode.SetValueOfPrincipleTenzometer(1, mainValues.MaxPrincipal);
                    }
                    results.Add(resElement);
                }
                // Each element of the part is registered in every scene whose part list contains
                // that part.
                var parts = scenes.Where(p => p.Value.Contains(part));
                foreach (var resultElement2D in resElements) {
                    foreach (var scene in parts) {
                        sceneElements[scene.Key].Add(resultElement2D.Element);
                    }
                }
            }
            // Only node entry 0 feeds the isolines.
            var valueIndex = 0;

            #region Data Isoline Create

            // The two isobands span 0 to 1 and 1 to 2 and take the colors of the first two legend
            // entries. A scaled node value of 0.4 falls in the first band and 1.3 in the second.
            var isolines = new List<Isoband>();
            var legends = GetUnRenforcedZonesLegendeComponents();
            var legend = new Isoband(1);
            legend.Color = legends[0].Item2;
            legend.Value = 0;
            legend.MaxValue = 1;
            isolines.Add(legend);
            legend = new Isoband(2);
            legend.Color = legends[1].Item2;
            legend.Value = 1;
            legend.MaxValue = 2;
            isolines.Add(legend);

            ResultElement2DNode minElement = null, maxElement = null;

            // Picks the min and max result nodes for the requested location kind. Some variants
            // also use the element-to-part map, and None leaves both null.
            switch (location) {
                case TypeLocationResult2D.Max:
                    results.FindMaxLocation(elementParts, out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.Min:
                    results.FindMinLocation(out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.ValueMax:
                    results.FindValueMaxLocation(out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.AbsoluteMax:
                    results.FindAbsoluteMaxLocation(elementParts, out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.AbsoluteMin:
                    results.FindAbsoluteMinLocation(out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.AbsoluteValueMax:
                    results.FindAbsoluteValueMaxLocation(elementParts, out minElement, out maxElement);
                    break;
                case TypeLocationResult2D.None:
                    break;
            }

            foreach (var fe in results) {
                ElementValuesBase analysisElem = null;
                // Plain 2D elements store one value per node in list order. NaN entries are
                // skipped, so those nodes stay unset.
                if (fe.Element is IFemElement2D) {
                    analysisElem = new ElementValues();
                    for (int i = 0; i < fe.ConcreteWorkingLimits.Count; i++) {
                        var index = fe.ConcreteWorkingLimits[i].Node;
                        var value = fe.ConcreteWorkingLimits[i][valueIndex];
                        if (!float.IsNaN(value)) {
                            analysisElem.SetValue(i, ScaleNodeValue(index, value));
                        }
                    }
                } else if (fe.Element is IFemElement2DPoly) {
                    analysisElem = new ElementPolyValues();
                    for (int i = 0; i < fe.ConcreteWorkingLimits.Count; i++) {
                        var index = fe.ConcreteWorkingLimits[i].Node;
                        var value = fe.ConcreteWorkingLimits[i][valueIndex];
                        if (!float.IsNaN(value)) {
                            if (i == 0) (analysisElem as ElementPolyValues).SetValueCenter(ScaleNodeValue(index, value));
                            else analysisElem.SetValue(i - 1, ScaleNodeValue(index, value));
                        }
                    }
                }
                // Node values are attached only to the scenes that registered this element.
                foreach (var scene in dataItemToScene) {
                    if (sceneElements[scene.Item1].Contains(fe.Element))
                        scene.Item2[fe.Element.Id] = analysisElem;
                }
            }

            IDictionary<Int32, IPoint3D> geometryCoordinates = null;
            // With an identity matrix the model points are used as they are; otherwise every node
            // and vertex is transformed before the isolines are built.
            if (matrix.IsIdentity) geometryCoordinates = result.AnalysisModel.Points;
            else geometryCoordinates = ((IEnumerable<IPoint3D>)result.AnalysisModel.Nodes).ToDictionary(p => p.Id, p => TransformPoint(p, matrix));

            IDictionary<Int32, IPoint3D> mapIdGeometry = null;
            if (matrix.IsIdentity) mapIdGeometry = ((IEnumerable<IVertex>)result.AnalysisModel.Vertices).ToDictionary(v => v.Id, v => v as IPoint3D);
            else mapIdGeometry = ((IEnumerable<IPoint3D>)result.AnalysisModel.Vertices).ToDictionary(p => p.Id, p => TransformPointToScreen(p, matrix));

            foreach (var scene in dataItemToScene) {
                // Each scene gets the same two isobands, built from its own elements and values.
                isolines.CreateIsolines(scene.Item1, geometryCoordinates, mapIdGeometry, sceneElements[scene.Item1], scene.Item2, 1.0);
            }

            // The cover zones and clipping below work in untransformed model coordinates. The
            // matrix is applied only when the final polygons are drawn.
            var coordinates = result.AnalysisModel.Points.ToDictionary(v => v.Key, v => new Point(v.Value.X, v.Value.Y));


            var polylines = new List<List<IRegion2D>>();
            // Subject and clip polygons both use the non-zero fill rule, so overlapping cover
            // rectangles stay covered instead of cancelling out.
            var clipController = new ClipperController(5, 1e7, true);
            clipController.SetAttributesClip(PolyFillType.pftNonZero);
            clipController.SetAttributesSubject(PolyFillType.pftNonZero);

            //Расчет зачернения
            foreach (var reinforcement in reinforcements) {
                // Each reinforcement gets its own list of cover regions. The list stays empty if
                // the reinforcement's line has no 1D elements in the analysis model.
                var polylinesScene = new List<IRegion2D>();
                polylines.Add(polylinesScene);
                // The cover band reaches 7.5 diameters to each side of the bar and 1.5 diameters
                // past both ends. For a 0.02 bar that gives a band 0.3 wide, extended by 0.03 at
                // each end.
                var delta = (reinforcement.Diameter * 1.5);
                var deltaX = (reinforcement.Diameter * 7.5);
                Vector xDero = new Vector();
                Point p1 = new Point(), p2 = new Point();
                IList<IFemElement1D> femElements;
                if (result.AnalysisModel.LineElements.TryGetValue(reinforcement.Line, out femElements))
                {
                    foreach (var fe in femElements)
                    {
                        PolyLine2D lineA = new PolyLine2D();
                        // Element ends are looked up by vertex id in the untransformed points, and
                        // an id missing from that map throws.
                        var pA = coordinates[fe.StartVertexId];
                        var pB = coordinates[fe.EndVertexId];
                        var xC = (pB - pA);
                        // nD is the unit normal of the element and is used to offset the band
                        // edges to both sides.
                        var nD = xC.Perpendicular() * -1;
                        nD.Normalize();
                        lineA.StartPoint = pA.ConvertTo2DPointD();
                        Point m2 = pA;
                        // Only the first element of the line is extended backwards by delta along
                        // its direction, which moves its start edge. A single-element line gets
                        // both this start extension and the end extension below.
                        if (fe == femElements[0])
                        {
                            var n = xC * -1;

                            n.Normalize();
                            m2 = pA + n * delta;
                        }
                        var mA = m2 + (nD) * deltaX;
                        var mB = m2 + (nD) * -deltaX;
                        // From the second element on, p1 and p2 still hold the previous element's
                        // end edge and xDero holds its direction.
                        if (fe != femElements[0])
                        {
                            // The sign of this unnormalized cross product tells which way the bar
                            // turns from the previous element. Only the sign is used, because its
                            // size scales with both element lengths.
                            var m1 = Vector.CrossProduct(xC, xDero);
                            // When the bar bends, a quadrilateral joins the previous end edge (p1,
                            // p2) to this element's start edge (mA, mB) and fills the wedge
                            // between the two rectangles. The vertex order depends on the side of
                            // the bend. Collinear elements give a zero product and get no patch.
                            if (m1 > 0)
                            {
                                var polyline = new PolyLine2D();
                                polyline.StartPoint = p1.ConvertTo2DPointD();
                                polyline.Segments.Add(new LineSegment2D(mB));
                                polyline.Segments.Add(new LineSegment2D(p2));
                                polyline.Segments.Add(new LineSegment2D(mA));
                                polyline.Segments.Add(new LineSegment2D(p1));
                                var region = polyline.ConvertTo2DRegion();
                                polylinesScene.Add(region);
                            }
                            else if (m1 < 0)
                            {
                                var polyline = new PolyLine2D();
                                polyline.StartPoint = p1.ConvertTo2DPointD();
                                polyline.Segments.Add(new LineSegment2D(mA));
                                polyline.Segments.Add(new LineSegment2D(p2));
                                polyline.Segments.Add(new LineSegment2D(mB));
                                polyline.Segments.Add(new LineSegment2D(p1));
                                var region = polyline.ConvertTo2DRegion();
                                polylinesScene.Add(region);
                            }
                        }
                        // Only the last element is extended forward by delta past its end vertex.
                        var pEnd = pB;
                        if (fe == femElements.Last())
                        {
                            var m = xC;
                            m.Normalize();
                            pEnd = pB + m * delta;
                        }
                        // p1 and p2 form this element's end edge and are kept for the next
                        // element's joint patch.
                        p1 = pEnd + (nD) * deltaX;
                        p2 = pEnd + (nD) * -deltaX;
                        // The element's band is the rectangle mA, p1, p2, mB, closed back to mA.
                        lineA.StartPoint = mA.ConvertTo2DPointD();
                        lineA.Segments.Add(new LineSegment2D(p1));
                        lineA.Segments.Add(new LineSegment2D(p2));
                        lineA.Segments.Add(new LineSegment2D(mB));
                        lineA.Segments.Add(new LineSegment2D(mA));
                        var regionA = lineA.ConvertTo2DRegion();
                        polylinesScene.Add(regionA);
                        // Stores this direction for the next element's bend test.
                        xDero = xC;
                    }
                }
            }
            // Pieces of uncovered area whose smaller bounding-box side is below 0.3 are checked as
            // slivers, and 0.09 is the matching area limit.
            double tolerance = 0.3;
            double toleranceSqr = tolerance * tolerance;
            var fillBrush = new Scene2D.Brush(Colors.Black);
            var outLinePen = new Scene2D.Pen(Colors.Black, 0);
            // For each scene, the covered area is every member region clipped by every
            // reinforcement's band set, gathered in polylinesScene.
            foreach (var scene in scenes) {
                var polylinesScene = new List<IPolygon2D>();
                var sceneGeom = scene.Key;
                var parts = scene.Value;
                foreach (var member in parts) {
                    var region = member.MemberRegion;
                    foreach (var clipRegions in polylines) {
                        clipController.Add(region, PolyType.ptSubject);
                        clipController.Add(clipRegions, PolyType.ptClip);
                        foreach (var polygon2D in clipController.Execute()) {
                            polygon2D.TakeСlockwiseDirection();
                            polylinesScene.Add(polygon2D);
                        }
                        // Clearing after each pair stops subject and clip sets from piling up
                        // across members and reinforcements.
                        clipController.Clear();
                    }
                }
                // The uncovered area is all member regions of the scene minus every covered
                // polygon found above. Adjacent result polygons are then merged into chains.
                foreach (var member in parts) {
                    clipController.Add(member.MemberRegion, PolyType.ptSubject);
                }
                clipController.Add(polylinesScene, PolyType.ptClip);
                var uncovered = new List<IPolygon2D>();
                foreach (var polygon2D in MergePolygonChain(clipController.ExecuteDifference())) {
                    var rect = polygon2D.ConvertToRect2D();
                    // A piece thinner than the tolerance is rebuilt as a Polygon2D and measured
                    // again before it is treated as a sliver.
                    if (IsLess(Math.Min(rect.Width, rect.Height), tolerance, 0.00001)) {
                        var p1 = new Polygon2D(polygon2D);
                        rect = p1.ConvertToRect2D();
                        if (IsLess(Math.Min(rect.Width, rect.Height), tolerance, 0.00001)) {
                            // For a thin piece with a small area, d and l are the sides of a
                            // rectangle with the piece's area and the bounding box's aspect ratio.
                            // For example, a 1.0 by 0.05 box with area 0.05 gives r = 0.05, d = 1
                            // and l = 0.05.
                            if (IsLess(Math.Abs(polygon2D.Area), toleranceSqr, 0.0000000001)) {
                                var r = 1.0;
                                if (rect.Width > rect.Height) {
                                    r = rect.Height / rect.Width;
                                } else {
                                    r = rect.Width / rect.Height;
                                }
                                var d = Math.Sqrt(Math.Abs(polygon2D.Area) / r);
                                var l = d * r;
                                if (IsLess(Math.Min(d, l), tolerance, 0.00001)) {
                                    // A sliver is split where its outline crosses itself. Only
                                    // split pieces wider than the tolerance in both directions are
                                    // kept, and the original piece is then skipped.
                                    foreach (var poly2D in SplitPolygonAtIntersections(p1)) {
                                        RemoveDuplicateVertices(poly2D);
                                        rect = poly2D.ConvertToRect2D();
                                        if (IsGreater(Math.Min(rect.Height, rect.Width), tolerance, 0.00001)) {
                                            poly2D.TakeСlockwiseDirection();
                                            uncovered.Add(poly2D);
                                        }
                                    }
                                    continue;
                                }
                            }

                        }

                    }
                    // Pieces that are not slivers are kept whole, in clockwise order.
                    polygon2D.TakeСlockwiseDirection();
                    uncovered.Add(polygon2D);
                }

                clipController.Clear();

                // The kept pieces are united, so touching pieces draw as one filled area.
                clipController.Add(uncovered, PolyType.ptSubject);
                foreach (var polygon2D in clipController.ExecuteUnion()) {
                    IPolygon2D isolinePoly = polygon2D;
                    // Polygons are mapped into scene coordinates only here, which matches the
                    // transformed isolines.
                    if (!matrix.IsIdentity) {
                        isolinePoly = new Polygon2D(polygon2D.Select(pf => matrix.Transform(pf)));
                    }
                    var path = isolinePoly.ConvertToPath2D(true, null);
                    // Each uncovered area is filled black with a zero-width black outline.
                    sceneGeom.AddItem(path, outLinePen, fillBrush, null);
                }
                clipController.Clear();
            }
            #endregion
        }



        #endregion


    }
}
