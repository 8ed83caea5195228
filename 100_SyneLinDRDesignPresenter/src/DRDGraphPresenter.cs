/*
 * Turns a material and its diagram data into a Scene2D stress–strain graph, and also draws
 * arbitrary point lists. PresentMaterialDiagram picks a builder by material interface (concrete,
 * reinforcement, prestressing steel), which returns a main polygon, an optional second polygon and
 * point labels. It then measures the extents together with the origin, derives the drawing scales
 * and passes everything to GraphSetting for drawing. PresentReinfTensionStiffeningDiagram derives
 * a second curve from a three-point reinforcement polygon and adds a two-row legend. Null, empty
 * or zero-range input gives an empty Scene2D rather than an exception, except for material types
 * that are not handled, which throw. The steel and prestressing builders add points only in
 * schematic mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using GALVENO.UI.Presentation2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign.Data;
using GALVENO.UI.Presentation2D.ServicesPresent2d;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.Analysis;
using GALVENO.Services;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Setup.Metal.Eurocode;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRDGraphPresenter
    {

        #region Public methods

        /// <summary>
        /// The polyline becomes a point list of the start point followed by each segment's end
        /// point, so only segment endpoints are kept. The same list is used both for drawing and
        /// for labels.
        /// </summary>
        public static Scene2D PresentGraph(IPolyLine2D polyline, GraphSetting graphSetting, bool labelGraphPoints,
            IList<int> highLightPointsInx = null)
        {
            if (polyline == null || polyline.Segments.Count == 0)
            {
                return new Scene2D();
            }
            var polygon = new Polygon2D();

            polygon.Add(polyline.StartPoint);
            foreach (var seg in polyline.Segments)
            {
                polygon.Add(seg.EndPoint);
            }

            return PresentGraph(polygon, polygon, graphSetting, labelGraphPoints, highLightPointsInx);
        }


       
        /// <summary>
        /// pointsLabel is used only when labelGraphPoints is true; null is passed otherwise.
        /// </summary>
        public static Scene2D PresentGraph(IList<Point> pointsGraph, IList<Point> pointsLabel,
            GraphSetting graphSetting, bool labelGraphPoints, IList<int> highLightPointsInx = null)
        {
            if (pointsGraph == null || pointsGraph.Count == 0)
            {
                return new Scene2D();
            }
      
            // calculate ratio x/y
            var ratioDrawXY = 1.0;
            // deltaX first holds the X range, then is replaced by Y range / X range, or by 1 when
            // the X range is zero. For example, X spanning 0..2 and Y spanning 0..10 give 5 and a
            // ScaleDraw of (1, 5).
            var deltaX = pointsGraph.Max(c => c.X) - pointsGraph.Min(c => c.X);
            deltaX = Comparisons.AreEqual(deltaX, 0, 1e-06) ? 1.0 : (pointsGraph.Max(c => c.Y) - pointsGraph.Min(c => c.Y)) / deltaX;

            // calculates the scale to draw the diagram
            graphSetting.VectAxis = new Point(1, 1);
            graphSetting.ScaleDraw = new Point(ratioDrawXY, deltaX);

            // no axis X-Y is drawn
            graphSetting.DepictGraphAxes(false);
            graphSetting.DepictGraphClosedPath(false);

            #region Define Graph

            graphSetting.SetLabelConvertor(new CoeffConverter());
            var graphItem = new Scene2D();
            var graphPen = new Scene2D.Pen(System.Windows.Media.Colors.Black, -0.0005);
            graphSetting.DepictGraphClosedPath(null, pointsGraph, labelGraphPoints ? pointsLabel : null, null,
                highLightPointsInx, new Point(), graphPen, -0.004, ref graphItem);

            return graphItem;
            #endregion
        }

        public static Scene2D PresentMaterialDiagram(IMaterial material, DRDesignCmdData drdMaterialData, ICalculationSetup concSetup, bool schematically, bool inclinatedBranchAllowed = true, string graphName = null, string graph2Name = null)
        {
            bool axisXon = false;
            bool axisYon = false;
            bool axisX2on = false;

            string deplictX = SR.SS_STRAIN_WITH_SIGN;
            string deplictY = SR.SS_STRESS + ", " + SR.SS_INITIAL_STRESS + ", " + SR.SS_STRESS_LOST;

            IPolygon2D poly = null;
            IPolygon2D poly2 = null;

            IDictionary<Point, Tuple<string, string>> textData = null;


            // For concrete the X axis is drawn only in the non-schematic form, where the tension
            // branch and the sloped end appear.
            if (material is IMatConcrete)
            {
                poly = PresentConcreteDiagram(material as IMatConcrete, drdMaterialData as ConcreteMaterialDiagramData, concSetup, schematically, out poly2, out textData);
                axisXon = !schematically;
                axisYon = false;
                axisX2on = false;
                deplictX = Common.Resources.SR.XS_STRAIN;
                deplictY = Common.Resources.SR.XS_STRESS;
            }
            else if (material is IMatReinforcement)
            {
                var isPowerLaw = false;
                // Reinforcement is requested with its compression branch; isPowerLaw then switches
                // on both axes.
                poly = PresentReinforcementDiagram(material as IMatReinforcement, drdMaterialData as MaterialDiagramData, concSetup, schematically, true, inclinatedBranchAllowed, out textData, out isPowerLaw);
                axisXon = isPowerLaw;
                axisYon = isPowerLaw;
                deplictX = Common.Resources.SR.XS_STRAIN;
                deplictY = Common.Resources.SR.XS_STRESS;
            }
            else if (material is IMatPrestressSteel)
            {
                var hasPowerLaw = false;
                // For prestressing, hasPowerLaw turns on only the first axis flag.
                poly = PresentPrestressingDiagram(material as IMatPrestressSteel, drdMaterialData as MaterialPrestressingDiagramData, concSetup, schematically, inclinatedBranchAllowed, out textData, out hasPowerLaw);
                axisXon = hasPowerLaw;
                axisYon = false;
                deplictX = Common.Resources.SR.XS_STRAIN;
                deplictY = Common.Resources.SR.XS_STRESS;
            }
            else
            {
                // Any other material type is rejected.
                throw new NotSupportedException();
            }

            // Null comes from a builder's zero-value guard. An empty polygon comes from steel
            // builders called in non-schematic mode, since they add no points there.
            if (poly == null || poly.Count == 0)
            {
                return new Scene2D();
            }
            // The origin is included in the extents so the scaled area always covers the axes; a
            // zero range in either direction would divide by zero in the scale factors below.
            var maxY = Math.Max(poly.Max(c => c.Y), 0);
            var minY = Math.Min(poly.Min(c => c.Y), 0);
            var maxX = Math.Max(poly.Max(c => c.X), 0);
            var minX = Math.Min(poly.Min(c => c.X), 0);
            if (Comparisons.AreEqual(maxY, minY, 1e-06) || Comparisons.AreEqual(maxX, minX, 1e-06))
            {
                return new Scene2D();
            }


            var outScene = new Scene2D();

            // calculate ratio x/y

            var ratioX = 1.5 / (maxY - minY);
            var ratioY = 1 / (maxX - minX);


            // calculates the scale to draw the diagram
            var graph = new GraphSetting()
            {
                VectAxis = material is IMatConcrete ? new Point(-1, -1) : new Point(1, 1),
                ConvertorX = new StrainConverter(),
                ConvertorY = new StressConverter(),

                ScaleDraw = new Point(ratioX, ratioY),

                DepictAxisX = deplictX,
                DepictAxisY = deplictY,
            };

            graph.DepictGraphAxes(false);
            graph.DepictGraphClosedPath(axisXon);
            graph.DepictGraphAxes(axisYon);
            graph.DepictGraphAxis(axisX2on);
            var mainLabelHeight = -0.005;
            var graphPen = new Scene2D.Pen(System.Windows.Media.Colors.Black, -0.0005);
            var textBrush = new Scene2D.Pen(System.Windows.Media.Colors.Blue, -0.0005);
            // Draws the main polygon with the black pen and the second polygon and labels with the
            // blue pen, under the optional graph names.
            graph.DepictGraphClosedPath(null, poly, poly2, textData, graphPen, textBrush, mainLabelHeight, graphName, graph2Name, ref outScene);
            return outScene;
        }

        public static Scene2D PresentReinfTensionStiffeningDiagram(IMaterial material, DRDesignCmdData drdMaterialData, ICalculationSetup concSetup, bool schematically, string graphExpl, string graph2Expl)
        {
            // Only reinforcement has a tension-stiffening diagram; any other material gives an
            // empty scene.
            if (!(material is IMatReinforcement))
            {
                return new Scene2D();
            }

            IDictionary<Point, Tuple<string, string>> textData = null;
            bool isPowerLaw = false;
            string deplictX = SR.S_STRAIN_MEAN;
            string deplictY = Common.Resources.SR.XS_STRESS;
            // The inclined top branch is not allowed here. The code continues only with a polygon
            // of exactly three points, read below as vertex 1 (end of the first branch) and vertex
            // 2 (end of the top branch).
            IPolygon2D poly = PresentReinforcementDiagram(material as IMatReinforcement, drdMaterialData as MaterialDiagramData, concSetup, schematically, true, false, out textData, out isPowerLaw);
            if (poly == null || poly.Count != 3)
            {
                return new Scene2D();
            }

            bool axisXon = isPowerLaw;
            bool axisYon = false;
            var stiffeningTextData = new Dictionary<Point, Tuple<string, string>>();
            // The main labels are kept as keys but with null texts, so their points carry no text
            // in this diagram.
            foreach (var item in textData)
            {
                stiffeningTextData.Add(item.Key, new Tuple<string, string>(null, null));
            }

            Polygon2D stiffeningPoly = new Polygon2D();
            stiffeningPoly.Add(new Point());
            // A zero strain at vertex 1 would make the slope below a division by zero.
            if (Comparisons.AreEqual(poly[1].X, 0, 0.001))
            {
                return new Scene2D();
            }

            // Each point is made as (slope × strain offset, strain), with the offset counted from
            // 0.2 of the first-branch strain. For example, vertex 1 at (0.002, 400) gives slope
            // 200000 and start 0.0004, then the points (40, 0.0006) and (320, 0.002).
            double slope = poly[1].Y / poly[1].X;
            double start = poly[1].X * 0.2;
            double strain = poly[1].X * 0.3;
            double shift = (strain - start) * slope;
            stiffeningPoly.Add(new Point(shift, strain));
            strain = poly[1].X;
            shift = (strain - start) * slope;
            stiffeningPoly.Add(new Point(shift, strain));

            // When the top branch has a strain width, the same construction is repeated on it from
            // 0.7 of its width, offset by vertex 1. With zero width, one point at (stress·0.4/1.2,
            // strain) is added instead, without text.
            if (!Comparisons.AreEqual(poly[2].X - poly[1].X, 0, 1e-06))
            {
                slope = (poly[2].Y - poly[1].Y) / (poly[2].X - poly[1].X);
                start = (poly[2].X - poly[1].X) * 0.7;
                strain = (poly[2].X - poly[1].X) * 0.8;
                shift = (strain - start) * slope;
                stiffeningPoly.Add(new Point(poly[1].Y + shift, poly[1].X + strain));
                strain = poly[2].X - poly[1].X;
                shift = (strain - start) * slope;
                stiffeningPoly.Add(new Point(poly[1].Y + shift, poly[1].X + strain));
                stiffeningTextData.Add(stiffeningPoly.LastOrDefault(), new Tuple<string, string>(SR.S_TENSION_STIFFENING, null));
            }
            else
            {
                stiffeningPoly.Add(new Point(poly[2].Y / 1.2 * 0.4, poly[2].X));
                stiffeningTextData.Add(stiffeningPoly.LastOrDefault(), new Tuple<string, string>(null, null));
            }

            // The extents and scales are taken from the main polygon only; the stiffening polygon
            // is drawn at the same scale.
            var maxY = Math.Max(poly.Max(c => c.Y), 0);
            var minY = Math.Min(poly.Min(c => c.Y), 0);
            var maxX = Math.Max(poly.Max(c => c.X), 0);
            var minX = Math.Min(poly.Min(c => c.X), 0);
            if (Comparisons.AreEqual(maxY, minY, 1e-06) || Comparisons.AreEqual(maxX, minX, 1e-06))
            {
                return new Scene2D();
            }

            var outScene = new Scene2D();

            var ratioX = 1.5 / (maxY - minY);
            var ratioY = 1 / (maxX - minX);

            var graph = new GraphSetting()
            {
                VectAxis = material is IMatConcrete ? new Point(-1, -1) : new Point(1, 1),
                ConvertorX = new StrainConverter(),
                ConvertorY = new StressConverter(),

                ScaleDraw = new Point(ratioX, ratioY),

                DepictAxisX = deplictX,
                DepictAxisY = deplictY,
            };

            graph.DepictGraphAxes(false);
            graph.DepictGraphClosedPath(axisXon);
            graph.DepictGraphAxes(axisYon);
            var mainLabelHeight = -0.005;
            var graphPen = new Scene2D.Pen(System.Windows.Media.Colors.Black, -0.0005);
            var textBrush = new Scene2D.Pen(System.Windows.Media.Colors.Blue, -0.0005);
            graph.DepictGraphClosedPath(null, poly, stiffeningPoly, stiffeningTextData, graphPen, textBrush, mainLabelHeight, null, null, ref outScene);

            // Legend: the first array index holds the line samples (0) and their texts (1). The
            // second index pairs the blue pen with graph2Expl (the stiffening curve) and the black
            // pen with graphExpl (the main curve).
            Scene2D sceneDesign = new Scene2D();
            ISceneItem itemDesign = sceneDesign.AddLine(new Point(), new Point(0.2, 0), graphPen, null);

            Scene2D sceneDesignText = new Scene2D();
            ISceneItem itemDesignText = sceneDesignText.AddText(graphExpl, -0.003, new Point(), 0, Scene2D.TextAlign.Left, null, null);

            Scene2D sceneAct = new Scene2D();
            ISceneItem itemAct = sceneAct.AddLine(new Point(), new Point(0.2, 0), textBrush, null);

            Scene2D sceneActText = new Scene2D();
            ISceneItem itemActText = sceneActText.AddText(graph2Expl, -0.003, new Point(), 0, Scene2D.TextAlign.Left, null, null);

            Scene2D sceneExpl = new Scene2D();
            Scene2D[,] explSceneArray = new Scene2D[2, 2];
            explSceneArray[0, 0] = sceneAct;
            explSceneArray[1, 0] = sceneActText;
            explSceneArray[0, 1] = sceneDesign;
            explSceneArray[1, 1] = sceneDesignText;

            ISceneItem itemExpl = sceneExpl.AddSceneGrid(explSceneArray, 0, new Point(), -0.003, Scene2D.BlockInsertStack.Orientation.Vertical);

            Rect sceneBounds = outScene.Bounds;
            // The legend block is placed at 0.6 of the scene width, vertically centred on the
            // graph bounds.
            ISceneItem graphContent = outScene.AddBlockInsert(sceneExpl, 1.0, 0.0, new Point(sceneBounds.Width * 0.6, (sceneBounds.Top + sceneBounds.Bottom) / 2.0), "", null, "");
            return outScene;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Create strain-stress digram for prestressing steel
        /// </summary>
        private static IPolygon2D PresentPrestressingDiagram(IMatPrestressSteel material, MaterialPrestressingDiagramData desDataPrestress, ICalculationSetup cfg, bool schematically, bool inclinatedBranchAllowed, out IDictionary<Point, Tuple<string, string>> textData, out bool hasPowerLaw)
        {
            hasPowerLaw = false;
            textData = null;

            // A zero modulus would divide by zero when eps_pd = fpd / E is computed.
            if (Comparisons.AreEqual(material.E, 0, 0.001))
            {
                return null;
            }

            ReinfDiagramType diagramType = ReinfDiagramType.BilinearHorizontal;

            double eps_pd = 0;
            double eps_ud = 0;
            double eps_uk = 0;
            double fpd = 0;
            double fpud = 0;
            double kRatio = 0.9;

            var eurocodePrestressing = material as IMatPrestressSteelECEN;
            if (eurocodePrestressing != null)
            {
                var aEC = cfg as IConcSetupECEN;
                // The partial factor comes from the Eurocode setup when the setup supports it,
                // otherwise 1.15 is used.
                double gammaS = aEC != null ? aEC.GetGammaM(CombinationType.ME_ACEC) : 1.15;
                fpd = eurocodePrestressing.FpYield / gammaS;
                eps_pd = fpd / material.E;
                fpud = eurocodePrestressing.FpTensile / gammaS;
                eps_uk = eurocodePrestressing.EpsUk;
                // eps_ud is the setup's GetKc value, and kRatio is that value divided by EpsUk.
                // The fallback gives 0.9 for the ratio and 0.9·EpsUk for the strain, which agree:
                // EpsUk = 0.035 gives eps_ud = 0.0315.
                kRatio = aEC != null ? aEC.GetKc(eurocodePrestressing.EpsUk, null) / eurocodePrestressing.EpsUk : 0.9;
                eps_ud = aEC != null ? aEC.GetKc(eurocodePrestressing.EpsUk, null) : 0.9 * eurocodePrestressing.EpsUk;
                // The material's own diagram type is used only when an inclined branch is allowed;
                // otherwise the horizontal form is forced.
                diagramType = inclinatedBranchAllowed ? eurocodePrestressing.DiagramType : ReinfDiagramType.BilinearHorizontal;
            }
            else
            {
                // Only Eurocode prestressing steel is handled; anything else throws.
                throw new NotSupportedException();
            }

            switch (diagramType)
            {
                case ReinfDiagramType.BilinearInclined:
                    return Create_PrestressingDiagramWithRatio(fpd, fpud, eps_pd, eps_ud, kRatio, schematically, out textData);
                case ReinfDiagramType.BilinearHorizontal:
                    // The horizontal form runs out to eps_uk, not eps_ud, and sets hasPowerLaw,
                    // which turns on the caller's axis flag.
                    hasPowerLaw = true;
                    return Create_PrestressingbDiagram(fpd, eps_pd, eps_uk, schematically, out textData);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Create reinforcing steel diagram with horizontal top branch
        /// </summary>
        private static IPolygon2D Create_ReinforcingbDiagram(double fyd, double eps_yd, double eps_ud, bool schematically, bool compressionBranch, out IDictionary<Point, Tuple<string, string>> textData)
        {
            textData = null;

            // A zero yield strain, ultimate strain or strength returns null with textData left
            // null.
            if (Comparisons.AreEqual(eps_yd, 0, 1.0E-06) || Comparisons.AreEqual(eps_ud, 0, 1.0E-06) || Comparisons.AreEqual(fyd, 0, 1.0E-06))
            {
                return null;
            }

            StrainConverter strainConverter = new StrainConverter();
            new StressConverter();
            CoeffConverter coeffConverter = new CoeffConverter();
            Polygon2D poly = new Polygon2D();
            textData = new Dictionary<Point, Tuple<string, string>>();

            // In non-schematic mode no points are added and the returned polygon is empty.
            if (schematically)
            {
                if (compressionBranch)
                {
                    // The vertices run in increasing strain order, from the compression end,
                    // through −yield, the origin and +yield, to the tension end. Each plateau is
                    // drawn 1.2 times past eps_ud, while the empty label is keyed at −eps_ud
                    // itself, which is not a vertex.
                    poly.Add(new Point(-eps_ud * 1.2, -fyd));
                    textData.Add(new Point(-eps_ud, -fyd), new Tuple<string, string>("", null));
                    poly.Add(new Point(-eps_yd, -fyd));
                    // If eps_yd equals eps_ud, the −yield point equals the key just added at
                    // −eps_ud, so that entry is overwritten with the yield label instead of being
                    // added twice.
                    if (textData.ContainsKey(poly.ElementAt(poly.Count - 1)))
                    {
                        textData[poly.ElementAt(poly.Count - 1)] = new Tuple<string, string>(SR.S_EPS_YD_NEG, SR.S_FYD);
                    }
                    else
                    {
                        textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_YD_NEG, SR.S_FYD));
                    }
                }

                poly.Add(new Point());
                poly.Add(new Point(eps_yd, fyd));
                textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_YD, SR.S_FYD));
                poly.Add(new Point(eps_ud * 1.2, fyd));
                // This guards against the tension end coinciding with the yield key, which happens
                // when 1.2·eps_ud equals eps_yd.
                if (!textData.ContainsKey(poly.ElementAt(poly.Count - 1)))
                {
                    textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>("", null));
                }
            }

            return poly;
        }

        /// <summary>
        ///  Create reinforcing steel diagram with inclined top branch
        /// </summary>
        private static IPolygon2D Create_BilinearDiagramUpWithRatio(double fyd, double kConcrStr, double eps_yd, double eps_ud, double ratio, bool schematically, bool compressionBranch, out IDictionary<Point, Tuple<string, string>> textData)
        {
            textData = null;

            if (Comparisons.AreEqual(eps_yd, 0, 1.0E-06) || Comparisons.AreEqual(eps_ud, 0, 1.0E-06) || Comparisons.AreEqual(fyd, 0, 1.0E-06))
            {
                return null;
            }

            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            new CoeffConverter();
            Polygon2D poly = new Polygon2D();
            textData = new Dictionary<Point, Tuple<string, string>>();

            if (schematically)
            {
                // The ratio is formatted into the label, while the top branch ends at
                // kConcrStr·fyd. The compression end reuses the label with a minus prefix.
                string ratioLabel = string.Format(SR.S_K_FORMAT, ratio);
                if (compressionBranch)
                {
                    // Labels here are keyed at the branch ends and the yield points, with no
                    // duplicate-key checks.
                    poly.Add(new Point(-eps_ud, -kConcrStr * fyd));
                    textData.Add(new Point(-eps_ud, -kConcrStr * fyd), new Tuple<string, string>(SR.S_MINUS + ratioLabel, SR.S_K_FYD));
                    poly.Add(new Point(-eps_yd, -fyd));
                    textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_YD_NEG, SR.S_FYD));
                }

                poly.Add(new Point());
                poly.Add(new Point(eps_yd, fyd));
                textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_YD, SR.S_FYD));
                poly.Add(new Point(eps_ud, kConcrStr * fyd));
                textData.Add(new Point(eps_ud, kConcrStr * fyd), new Tuple<string, string>(ratioLabel, SR.S_K_FYD));
            }

            return poly;
        }

        /// <summary>
        /// Create prestressing steel diagram with horizontal top branch
        /// </summary>
        private static IPolygon2D Create_PrestressingbDiagram(double fpd, double eps_pd, double eps_uk, bool schematically, out IDictionary<Point, Tuple<string, string>> textData)
        {
            textData = null;

            if (Comparisons.AreEqual(eps_pd, 0, 1.0E-06) || Comparisons.AreEqual(eps_uk, 0, 1.0E-06) || Comparisons.AreEqual(fpd, 0, 1.0E-06))
            {
                return null;
            }

            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            CoeffConverter coeffConverter = new CoeffConverter();
            Polygon2D poly = new Polygon2D();
            textData = new Dictionary<Point, Tuple<string, string>>();

            if (schematically)
            {
                poly.Add(new Point());
                poly.Add(new Point(eps_pd, fpd));
                textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_PD, SR.S_FPD));
                // Horizontal plateau at fpd out to eps_uk; the end point is keyed with an empty
                // label.
                poly.Add(new Point(eps_uk, fpd));
                textData.Add(new Point(eps_uk, fpd), new Tuple<string, string>("", null));
            }

            return poly;
        }

        /// <summary>
        /// Create prestressing steel diagram with inclined top branch
        /// </summary>
        private static IPolygon2D Create_PrestressingDiagramWithRatio(double fpd, double fpud, double eps_pd, double eps_ud, double ratio, bool schematically, out IDictionary<Point, Tuple<string, string>> textData)
        {
            textData = null;

            if (Comparisons.AreEqual(eps_pd, 0, 1.0E-06) || Comparisons.AreEqual(eps_ud, 0, 1.0E-06) || Comparisons.AreEqual(fpd, 0, 1.0E-06) || Comparisons.AreEqual(fpud, 0, 1.0E-06))
            {
                return null;
            }

            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            new CoeffConverter();
            Polygon2D poly = new Polygon2D();
            textData = new Dictionary<Point, Tuple<string, string>>();

            if (schematically)
            {
                string ratioLabel = string.Format(SR.S_K_FORMAT, ratio);
                poly.Add(new Point());
                poly.Add(new Point(eps_pd, fpd));
                textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_PD_INCLINED, SR.S_FPD));
                // The inclined top branch rises from (eps_pd, fpd) to (eps_ud, fpud), and the end
                // point carries the ratio label.
                poly.Add(new Point(eps_ud, fpud));
                textData.Add(new Point(eps_ud, fpud), new Tuple<string, string>(ratioLabel, SR.S_FPUD));
            }

            return poly;
        }

        #endregion
    }
}
