/*
 * Maps result selector enums (displacement, stress, strain, location) to Element2DValue and
 * Element2DValueType codes, and draws the finite-element mesh of a 2D model into a Scene2D. The
 * mapping methods are plain switches that throw NotSupportedException for any value without a
 * case, and the internal-forces overload throws for every value. DrawMesh first builds a lookup
 * from node number to 2D point, optionally transformed by a matrix. It then walks the model's
 * parts and outlines each part's triangles or quads as one path. For Wall2D parts only, it also
 * adds node and element number labels, and a set shared across all parts keeps any node from being
 * labelled twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System.Windows;
using CI.Geometry3D;
using SyneLin.DRDesignPresenter.Wrappers;
using CI.GiCL2D;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using CI.SceneDrw2D;
using CI.DataModel;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        private const double LegendOffset = -0.004;

        #region GetMinMaxValueType

        /// <summary>
        /// Ux, Uy and Rz each map to the value of the same name; any other displacement selector
        /// throws.
        /// </summary>
        public static Element2DValue GetMinMaxValueType(TypeValueDisplacement2D value)
        {
            switch (value)
            {
                default:
                    throw new NotSupportedException(Properties.Resources.NOT_SUPPORT_LOCATION);
                case TypeValueDisplacement2D.Ux:
                    return Element2DValue.Ux;
                case TypeValueDisplacement2D.Uy:
                    return Element2DValue.Uy;
                case TypeValueDisplacement2D.Rz:
                    return Element2DValue.Rz;
            }
        }
        /// <summary>
        /// Each of the eight handled stress selectors maps to the Element2DValue of the same name.
        /// </summary>
        public static Element2DValue GetMinMaxValueType(TypeValueStresses2D value)
        {
            switch (value)
            {
                default:
                    throw new NotSupportedException(Properties.Resources.NOT_SUPPORT_LOCATION);
                case TypeValueStresses2D.Sigx:
                    return Element2DValue.Sigx;
                case TypeValueStresses2D.Sigy:
                    return Element2DValue.Sigy;
                case TypeValueStresses2D.Sigxy:
                    return Element2DValue.Sigxy;
                case TypeValueStresses2D.Sig1:
                    return Element2DValue.Sig1;
                case TypeValueStresses2D.Sig2:
                    return Element2DValue.Sig2;
                // Kc maps to the same Element2DValue.Kc code as the strain overload's Kc case.
                case TypeValueStresses2D.Kc:
                    return Element2DValue.Kc;
                case TypeValueStresses2D.Rfs:
                    return Element2DValue.Rfs;
                case TypeValueStresses2D.SigEq:
                    return Element2DValue.SigEq;
            }
        }
        /// <summary>
        /// Each of the nine handled strain selectors maps to the Element2DValue of the same name.
        /// </summary>
        public static Element2DValue GetMinMaxValueType(TypeValueStrains2D value)
        {
            switch (value)
            {
                default:
                    throw new NotSupportedException(Properties.Resources.NOT_SUPPORT_LOCATION);
                case TypeValueStrains2D.Epsx:
                    return Element2DValue.Epsx;
                case TypeValueStrains2D.Epsy:
                    return Element2DValue.Epsy;
                case TypeValueStrains2D.Epsxy:
                    return Element2DValue.Epsxy;
                case TypeValueStrains2D.Eps1:
                    return Element2DValue.Eps1;
                case TypeValueStrains2D.Eps2:
                    return Element2DValue.Eps2;
                case TypeValueStrains2D.Kc:
                    return Element2DValue.Kc;
                case TypeValueStrains2D.Rfe:
                    return Element2DValue.Rfe;
                case TypeValueStrains2D.Rft:
                    return Element2DValue.Rft;
                case TypeValueStrains2D.EpsEq:
                    return Element2DValue.EpsEq;
            }
        }
        /// <summary>
        /// Throws for every input, so no internal-force selector has a min/max value code.
        /// </summary>
        public static Element2DValue GetMinMaxValueType(TypeValueInternalForces2D value)
        {
            throw new NotSupportedException(Properties.Resources.NOT_SUPPORT_LOCATION);
        }

        #endregion

        #region GetElement2DValueType

        /// <summary>
        /// Reduces the location to Bottom or Center: LowTop, LowCenter, LowBottom, TopTop and
        /// TopBottom give Bottom, while Center, TopCenter and Middle give Center. No case returns
        /// any other type.
        /// </summary>
        public static Element2DValueType GetElement2DValueType(TypeLocationResult2D location)
        {
            switch (location)
            {
                default:
                    throw new NotSupportedException(Properties.Resources.NOT_SUPPORT_LOCATION);
                case TypeLocationResult2D.LowTop:
                    return Element2DValueType.Bottom;
                case TypeLocationResult2D.LowCenter:
                    return Element2DValueType.Bottom;
                case TypeLocationResult2D.LowBottom:
                    return Element2DValueType.Bottom;
                case TypeLocationResult2D.Center:
                    return Element2DValueType.Center;
                case TypeLocationResult2D.TopTop:
                    return Element2DValueType.Bottom;
                case TypeLocationResult2D.TopCenter:
                    return Element2DValueType.Center;
                case TypeLocationResult2D.TopBottom:
                    return Element2DValueType.Bottom;
                case TypeLocationResult2D.Middle:
                    return Element2DValueType.Center;
            }
        }

        #endregion 

        #region DrawMesh

        /// <summary>
        /// A null scene, model, MemberSystem, Parts or result ends the call without drawing. A null
        /// or empty partsToDraw means every part that has elements is drawn.
        /// </summary>
        public static void DrawMesh(Scene2D scene, IDRModel2D model, IDRDResult result, bool elementLabel, bool nodeLabel,
            Matrix matrix, IList<MemberPart2D> partsToDraw = null)
        {
            if (scene == null)
            {
                return;
            }

            if (model == null || model.MemberSystem == null || model.MemberSystem.Parts == null)
            {
                return;
            }

            if (result == null)
            {
                return;
            }

            // An identity matrix skips the per-node transform entirely.
            var rotateResult = !matrix.IsIdentity;

            // Keyed by node Number, so a later node with the same number overwrites the earlier
            // position. An element whose node id is missing here makes the indexer throw
            // KeyNotFoundException.
            var nodePositions = new Dictionary<int, Point>();
            // Only X and Y are kept. Each node must also be an IModelItem, otherwise the as-cast
            // yields null and reading Number throws.
            foreach (IPoint3D p in result.FemModel.Nodes)
            {
                Point px = new Point(p.X, p.Y);
                if (rotateResult)
                {
                    px = matrix.Transform(px);
                }

                nodePositions[(p as IModelItem).Number] = px;
            }

            // Shared across parts, so a node on the boundary between two walls gets one label, not
            // one per wall.
            var nodesTagDrawn = new HashSet<int>();

            var gridPen = new Scene2D.Pen(Colors.Black, -0.0001);
            var elementTagFont = new Scene2D.FontPattern();
            elementTagFont.SetColor(Colors.Blue);
            var nodeTagFont = new Scene2D.FontPattern();
            nodeTagFont.SetColor(Colors.Black);

            foreach (var part in model.MemberSystem.Parts)
            {
                IList<IFemElement2D> elements;
                // Elements are looked up by part.Id, and parts with no entry are skipped silently.
                if (!result.FemModel.Elements2D.TryGetValue(part.Id, out elements))
                {
                    continue;
                }

                // When a filter is given, a part is drawn only if some entry in partsToDraw
                // compares equal to it with ==.
                if (partsToDraw != null && partsToDraw.Count > 0 && !partsToDraw.Any(p => p == part))
                {
                    continue;
                }

                // Labels are added only for walls; other part types get the mesh outline alone.
                var isWall = part is Wall2D;
                // All elements of a part are collected into one path so the part is drawn with a
                // single AddPath call and pen.
                var path = new Path2D();

                foreach (var e in elements)
                {
                    // Corner order is I, J, K, and then L for quads, and this order defines the
                    // outline of the polygon.
                    var points = new List<Point>();
                    points.Add(nodePositions[e.IdNodeI]);
                    points.Add(nodePositions[e.IdNodeJ]);
                    points.Add(nodePositions[e.IdNodeK]);

                    // Node labels are centred on the node and use the same -0.0025 argument as
                    // element labels.
                    if (isWall && nodeLabel)
                    {
                        if (!nodesTagDrawn.Contains(e.IdNodeI))
                        {
                            nodesTagDrawn.Add(e.IdNodeI);
                            scene.AddPoint(e.IdNodeI.ToString(), -0.0025, nodePositions[e.IdNodeI], .0,
                                Scene2D.TextAlign.MiddleCenter, nodeTagFont);
                        }

                        if (!nodesTagDrawn.Contains(e.IdNodeJ))
                        {
                            nodesTagDrawn.Add(e.IdNodeJ);
                            scene.AddPoint(e.IdNodeJ.ToString(), -0.0025, nodePositions[e.IdNodeJ], .0,
                                Scene2D.TextAlign.MiddleCenter, nodeTagFont);
                        }

                        if (!nodesTagDrawn.Contains(e.IdNodeK))
                        {
                            nodesTagDrawn.Add(e.IdNodeK);
                            scene.AddPoint(e.IdNodeK.ToString(), -0.0025, nodePositions[e.IdNodeK], .0,
                                Scene2D.TextAlign.MiddleCenter, nodeTagFont);
                        }
                    }

                    // A quad's fourth node L is appended after K, so the outline runs I-J-K-L.
                    if (e.IsQuad)
                    {
                        var idNodeL = e.IdNodeL;

                        points.Add(nodePositions[idNodeL]);

                        if (isWall && nodeLabel)
                        {
                            if (!nodesTagDrawn.Contains(idNodeL))
                            {
                                nodesTagDrawn.Add(idNodeL);
                                scene.AddPoint(idNodeL.ToString(), -0.0025, nodePositions[idNodeL], .0,
                                    Scene2D.TextAlign.MiddleCenter, nodeTagFont);
                            }
                        }
                    }

                    // Passing true closes the polyline from the last corner back to I.
                    var polyline = new Path2D.Polyline(points, true);
                    path.Append(polyline);

                    if (isWall && elementLabel)
                    {
                        // The label sits at the centre of the element's bounding rectangle, not
                        // its centroid. For example, a triangle at (0,0), (2,0) and (0,2) is
                        // labelled at (1,1).
                        var center = polyline.GetBoundingRect().Center;
                        scene.AddPoint(e.Number.ToString(), -0.0025, center, .0, Scene2D.TextAlign.LeftBottom, elementTagFont);
                    }
                }

                // Added once per part after all its elements are appended. A part whose element
                // list is empty still adds an empty path.
                scene.AddPath(path, gridPen);
            }
        }
        #endregion
    }
}
