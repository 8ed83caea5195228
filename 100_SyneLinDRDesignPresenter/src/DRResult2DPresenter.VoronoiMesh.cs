/*
 * Draws the finite-element polygons of mesh member parts into 2D scenes as outlines, optionally
 * labelling wall node ids and wall element ids. Both overloads first map each result vertex index
 * to a draw point, applying the matrix only when it is not identity. They then fetch each part's
 * element polygons by part id and build one path per part. The first overload fills a single
 * scene, while the second spreads each part's path and labels over every scene that lists the
 * part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Returns without drawing when the scene, the model, its mesh or the result is null. A
        /// null or empty partsToDraw means every mesh part is drawn.
        /// </summary>
        public static void DrawVoronoiMesh(Scene2D scene, IDRModel2D model, IDRDResult result, bool elementLabel, bool nodeLabel, System.Windows.Media.Matrix matrix, IList<MemberPart2D> partsToDraw = null)
        {
            if (scene == null) return;
            if (model == null || model.Mesh?.ModelMesh2D == null) return;
            if (result == null) return;

            var makeTransform = !matrix.IsIdentity;

            // Dictionary.Add throws if two vertices share an index, and the indexer used below
            // throws if a polygon names a node index missing here.
            var vertexDrawPoints = new Dictionary<int, System.Windows.Point>();
            foreach (var v in result.Model.Vertices)
            {
                var p = new System.Windows.Point(v.X, v.Y);
                if (makeTransform)
                    p = matrix.Transform(p);
                vertexDrawPoints.Add(v.Index, p);
            }

            // Holds node ids that are already labelled, shared across all parts, so a node common
            // to two walls is labelled only by the first polygon that reaches it.
            var memberNodes = new HashSet<int>();
            var penPolyElement = Scene2D.Convert(System.Drawing.Color.DarkGray, -0.0001);
            var fontStyle = new Scene2D.FontPattern();
            fontStyle.Color = System.Drawing.Color.DarkGray;
            var fontElement = new Scene2D.FontPattern();
            fontElement.Color = System.Drawing.Color.Green;

            foreach (var member in model.Mesh.ModelMesh2D)
            {
                // Parts without element polygons are skipped without error.
                if (result.Model.Mesh.TryGetFemElement2DPolysOfMemberPart(member.Id, out var fe2DPolys))
                {
                    if (partsToDraw != null && partsToDraw.Count > 0)
                    {
                        // Parts are matched by Guid, so a different instance with the same Guid
                        // still passes the filter.
                        if (!partsToDraw.Any(o => o.Guid == member.Guid)) continue;
                    }

                    var isWall = member is Wall2D;

                    // All polygons of one part are gathered into one path, so the scene receives a
                    // single entry per part with the shared pen.
                    var pathV = new Path2D();

                    foreach (var poly in fe2DPolys)
                    {
                        var nids = new List<System.Windows.Point>();
                        foreach (var nid in poly.NodeIds)
                        {
                            nids.Add(vertexDrawPoints[nid]);
                            //使用Wall的多边形同时设置编号，防止dup
                            if (isWall && nodeLabel)
                            {
                                // HashSet.Add returns false for an id already present; for
                                // example, node 12 shared by two wall polygons gets its label on
                                // the first one only.
                                if (memberNodes.Add(nid))
                                {
                                    scene.AddText(nid.ToString(), -0.0025, vertexDrawPoints[nid],
                                        0, Scene2D.TextAlign.LeftMid, fontStyle);
                                }
                            }
                        }

                        var polyline = new Path2D.Polyline(nids, true);

                        pathV.Add(polyline);

                        if (isWall && elementLabel)
                        {
                            // The label sits at the centre of the polygon's bounding rectangle,
                            // which for a non-convex polygon can lie outside it.
                            var center = polyline.GetRect2D().Center;
                            //绘制单元Id
                            scene.AddText(poly.Id.ToString(), -0.0025, center, 0, Scene2D.TextAlign.CenterMid, fontElement);
                        }
                    }

                    scene.Add(pathV, penPolyElement);
                }
            }
        }

        /// <summary>
        /// Returns without drawing when scenes, model or result is null. When onlyCheckedParts is
        /// set, only parts whose AnalysisSwitch is true are drawn.
        /// </summary>
        public static void DrawVoronoiMesh(IDictionary<Scene2D, IList<MemberPart2D>> scenes, IDRModel2D model, IDRDResult result, bool elementLabel, bool nodeLabel, System.Windows.Media.Matrix matrix, bool onlyCheckedParts)
        {
            if (scenes == null) return;
            // Distinct keeps a part listed under several scenes from being processed, and its
            // labels added, more than once.
            var parts = scenes.SelectMany(kv => kv.Value).Distinct();
            var partsToDraw = parts;
            if (onlyCheckedParts)
            {
                partsToDraw = parts.Where(p => p.AnalysisSwitch).ToList();
            }
            if (model == null || partsToDraw == null) return;
            if (result == null) return;

            var makeTransform = !matrix.IsIdentity;

            var vertexDrawPoints = new Dictionary<int, System.Windows.Point>();
            foreach (var v in result.Model.Vertices)
            {
                var p = new System.Windows.Point(v.X, v.Y);
                if (makeTransform)
                    p = matrix.Transform(p);
                vertexDrawPoints.Add(v.Index, p);
            }

            var memberNodes = new HashSet<int>();
            var penPolyElement = Scene2D.Convert(System.Drawing.Color.DarkOrange, -0.0001);
            var fontStyle = new Scene2D.FontPattern();
            fontStyle.Color = System.Drawing.Color.DarkOrange;
            var fontElement = new Scene2D.FontPattern();
            fontElement.Color = System.Drawing.Color.Green;

            foreach (var member in partsToDraw)
            {
                if (result.Model.Mesh.TryGetFemElement2DPolysOfMemberPart(member.Id, out var fe2DPolys))
                {
                    // This query is lazy and is re-run at every loop over it, each time testing
                    // every scene's list with Contains.
                    var ss = scenes.Where(kv => kv.Value.Contains(member));

                    var isWall = member is Wall2D;

                    var pathV = new Path2D();

                    foreach (var poly in fe2DPolys)
                    {
                        var nids = new List<System.Windows.Point>();
                        foreach (var nid in poly.NodeIds)
                        {
                            nids.Add(vertexDrawPoints[nid]);
                            //使用Wall的多边形同时设置编号，防止dup
                            if (isWall && nodeLabel)
                            {
                                // The set is shared across all scenes. If wall A appears only in
                                // scene 1 and wall B only in scene 2, a node they share is
                                // labelled in scene 1 alone.
                                if (memberNodes.Add(nid))
                                {
                                    foreach (var kv in ss)
                                    {
                                        kv.Key.AddText(nid.ToString(), -0.0025, vertexDrawPoints[nid],
                                        0, Scene2D.TextAlign.LeftMid, fontStyle);
                                    }
                                }
                            }
                        }

                        var polyline = new Path2D.Polyline(nids, true);

                        pathV.Add(polyline);

                        if (isWall && elementLabel)
                        {
                            var center = polyline.GetRect2D().Center;
                            //绘制单元Id
                            foreach (var kv in ss)
                            {
                                kv.Key.AddText(poly.Id.ToString(), -0.0025, center, 0, Scene2D.TextAlign.CenterMid, fontElement);
                            }
                        }
                    }

                    foreach (var kv in ss)
                    {
                        // The same Path2D instance is added to every scene that lists the part.
                        kv.Key.Add(pathV, penPolyElement);
                    }
                }
            }
        }
    }
}
