/*
 * Draws two-dimensional result views of a member-part mesh into a Scene2D: an outline of each
 * part's polygon elements with optional labels, and a topology-optimization density field coloured
 * across its observed range. Both methods narrow the parts to the checked ones when asked, map
 * mesh coordinates through the matrix unless it is the identity, and create shapes part by part in
 * list order. The density method first gathers corner values per element while tracking their
 * minimum and maximum, then hands them to the scene's density drawing and builds a separate legend
 * scene from the same range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Media;
using System.Windows.Data;
using System.Windows;

using CI.SceneDrw2D;
using CI.GiCL2D;
using CI.Geometry3D;

using AnalysisModel;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
    /// <summary> Presenter for DR Result 2d presentation ============================
    /// 
    /// =======================================================================</summary>
	public static partial class DRResult2DPresenter
	{

        /// <summary>
        /// Outlines every polygon element of each part as a closed polyline, collected into one
        /// Path2D per part; parts with no entry in PolyElementsByOwner are skipped.
        /// </summary>
        public static void DrawVoronoiMesh(Scene2D scene, IDRModel2D model,
                                            DRDResultLinear result,
                                            IList<MemberPart2D> parts,
                                            bool elementLabel,
                                            bool nodeLabel,
                                            Matrix matrix, bool onlyCheckedParts)
        {
            if (scene == null) { return; }

            var disPartsList = parts;

            if (onlyCheckedParts)
                disPartsList = parts.Where(x=> x.IsChecked).ToList();

            // A null model, part list or result ends the call quietly with nothing drawn.
            if (model == null || disPartsList == null) { return; }
            if (result == null) { return; }

            // Point ids map to their transformed positions once, up front, so every element lookup
            // below needs each of its vertex ids to be present among the mesh vertices.
            Dictionary<int, Point> pts = new Dictionary<int, Point>();
            foreach (var vert in result.Mesh.Vertices)
            {
                var pt = new Point(vert.X, vert.Y);
                if (!matrix.IsIdentity)
                    pt = matrix.Transform(pt);
                pts[vert.GetPointId()] = pt;
            }

            // The label set is shared across all parts, so a vertex on the boundary between two
            // walls is labelled only once.
            var vertPts = new HashSet<int>();

            var vertPen = new Scene2D.Pen(Colors.Black, -0.0002);

            var font = new Scene2D.FontPattern();
            font.SetColor(Colors.RoyalBlue);

            var fontvert = new Scene2D.FontPattern();
            fontvert.SetColor(Colors.Black);

            foreach (MemberPart2D mp in disPartsList)      // DR-MP 순서대로 -> 자연스러운 렌더링순서
            {
                // 1) element
                IList<IFemElement2DPoly> mpels;
                if (!result.Mesh.PolyElementsByOwner.TryGetValue(mp.Id, out mpels))
                    continue;

                // Element and node labels are only drawn for Wall2D parts; other parts get the
                // outline alone.
                var disVertex = mp is Wall2D;     // for numbering vertex

                var path = new Path2D();

                foreach (IFemElement2DPoly ele2d in mpels)
                {
                    var pplyPts = new List<Point>();
                    foreach (var id in ele2d.VertexIds())
                    {   // points
                        pplyPts.Add(pts[id]);

                        // vertPts records labelled ids, so each node label is drawn only once.
                        if (disVertex && nodeLabel && vertPts.Add(id))
                        {     // node label..
                            var node2d = scene.CreateText("" + id, -0.0025, pts[id], 0, Scene2D.TextAlign.CenterMiddle, fontvert);
                        }
                    }
                    // Passing true closes the polyline back to its first vertex.
                    var polyline = new Path2D.Polyline(pplyPts, true);
                    path.Add(polyline);
                    if (disVertex && elementLabel)
                    {     // element label..
                        // The label is anchored at the centre of the polygon's bounding box and
                        // aligned LeftBottom, so its text starts at that centre.
                        var rect = polyline.Bounds();
                        var elem2d = scene.CreateText("" + ele2d.Id, -0.0025, rect.Center, 0, Scene2D.TextAlign.LeftBottom, font);
                    }
                }

                // One shape per part, drawn with the shared black pen.
                var line = scene.Create(path, vertPen);
            }
        }

        /// <summary>
        /// Fills the density arrays for the chosen densityIndex, draws them through
        /// DrawDensityOnVertexDistMesh and returns a legend scene for the same value range.
        /// </summary>
        public static void DrawDesignTopoDensity(Scene2D scene, IDRModel2D model, 
                                                DRDResultTopologyOptimization result, 
                                                IList<MemberPart2D> parts,
                                                Matrix matrix, DRCalcCase calcCase, int densityIndex,
                                                bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // sceneLegend stays null on every early return and is assigned only after something
            // has been drawn.
            sceneLegend = null;

            if (scene == null) { return; }

            if (model == null || parts == null) { return; }
            if (result == null) { return; }
            
            // Start at the opposite infinities so the first value sets both bounds; if no element
            // is found nothing is drawn.
            var min = double.PositiveInfinity;
            var max = double.NegativeInfinity;

            // Keyed by element id, so a later element with the same id replaces the earlier entry.
            var resElemVals = new Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>();
            var usedElems = new List<IAnalysisElemBase>(); 

            IValueConverter cvt = new DensityColorConverter();

            // Each density record is read at value index 0.
            int valId = 0;
            string valSign = string.Empty;
            var disPartsList = parts;

            if (onlyCheckedParts)
                disPartsList = parts.Where(x => x.IsChecked).ToList();


            foreach (MemberPart2D mp in disPartsList)      // DR-MP 순서대로 -> 자연스러운 렌더링순서
            {
                // A part with no density records for this index is skipped entirely.
                var nodes = result.GetTopoDensity(mp, densityIndex);
                if (nodes == null) continue;

                // 1) element
                IList<IFemElement2D> mpels;
                var ok = result.Mesh.ElementsByOwner.TryGetValue(mp.Id, out mpels);
                IList<IFemElement2DPoly> mp2dels;
                var ok2 = result.Mesh.PolyElementsByOwner.TryGetValue(mp.Id, out mp2dels);

                if (ok)
                {
                    usedElems.AddRange(mpels);
                    foreach (IFemElement2D ele2d in mpels)
                    {
                        var elemVal = new CI.GraphicModel.Mesh.ElementValues();
                        // The element's single density value is written to all of its corners, so
                        // each element is drawn with one uniform value; for example, 0.4 gives 0.4
                        // at three corners, or four for a quad, and min and max each see 0.4.
                        var node = nodes.FirstOrDefault(x => x.EleId == ele2d.Id);
                        elemVal.SetValue(0, new CI.GraphicModel.Mesh.NodeValue(ele2d.Node1, node.GetValue(valId)));
                        min = Math.Min(min, elemVal[0].Value); max = Math.Max(max, elemVal[0].Value);

                        elemVal.SetValue(1, new CI.GraphicModel.Mesh.NodeValue(ele2d.Node2, node.GetValue(valId)));
                        min = Math.Min(min, elemVal[1].Value); max = Math.Max(max, elemVal[1].Value);

                        elemVal.SetValue(2, new CI.GraphicModel.Mesh.NodeValue(ele2d.Node3, node.GetValue(valId)));
                        min = Math.Min(min, elemVal[2].Value); max = Math.Max(max, elemVal[2].Value);

                        if (ele2d.IsQuad)
                        {
                            elemVal.SetValue(3, new CI.GraphicModel.Mesh.NodeValue(ele2d.Node4, node.GetValue(valId)));
                            min = Math.Min(min, elemVal[3].Value); max = Math.Max(max, elemVal[3].Value);
                        }

                        resElemVals[ele2d.Id] = elemVal;
                    }
                    // An owner that has both plain and polygon elements raises an exception, but
                    // only after its plain element values have already been collected.
                    if (ok2)
                    {
                        throw new Exception("Id is not distinct. Check the vertex ids");
                    }
                }
            }

            // With no elements gathered nothing is drawn and no legend is created.
            if (usedElems.Count == 0) { return; }

            IDictionary<int, IPoint3D> nodeMap = null, vertMap = null;
            // For the identity, points keep their own coordinates including Z; otherwise X and Y
            // go through the matrix and Z is set to 0.
            if (matrix.IsIdentity)
            {
                nodeMap = result.Mesh.Points.ToDictionary(x => x.GetPointId(), x => (IPoint3D)new Point3D(x));
                vertMap = result.Mesh.Vertices.ToDictionary(x => x.Id, x => (IPoint3D)new Point3D(x.X, x.Y, x.Z));
            }
            else
            {
                Func<IPoint3D, IPoint3D> pm = (x) =>
                {
                    var pt = matrix.Transform(new Point(x.X, x.Y));
                    return new Point3D(pt.X, pt.Y, 0);
                };
                nodeMap = result.Mesh.Points.ToDictionary(x => x.GetPointId(), x => pm(x));
                vertMap = result.Mesh.Vertices.ToDictionary(x => x.Id, x => pm(x));
            }

            // The observed min and max set the colour range; values ranging from 0.1 to 0.9 spread
            // the colours over exactly that span.
            scene.DrawDensityOnVertexDistMesh(nodeMap, vertMap, usedElems, resElemVals, min, max, 1);
            // The legend uses the same min, max and converter, so its colours match the drawn
            // mesh.
            sceneLegend = legendScene(min, max, cvt, valSign, string.Format("", cvt.Convert(1d, typeof(string), "", null)), LegendOffset, 18);
        }

        
    }
}
