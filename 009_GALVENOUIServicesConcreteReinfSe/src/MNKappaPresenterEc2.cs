/*
 * Turns reinforced-section check results into 2D scene content. GraphPresenter copies the paired Y
 * and Z points of one combination's graph into a graph setup as data pairs. It then overwrites
 * both point collections with evenly spaced points on the straight line from the origin to each
 * collection's largest-X point, using a step from ScaleVal, and passes everything to the shared
 * two-axis diagram helper. PresentResult chooses between a comparison layout and a single graph
 * result. The comparison layout shows the reinforcement picture and the strain plane with either
 * moment–normal-force diagrams or strain and stress diagrams. The choice depends on the requested
 * presentation type and on whether the combination has a plane deformation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using GALVENO.Concrete.Results;
using CI.GiCL2D;
using CI.Mathematics;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using static CI.Mathematics.MathUtils;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// to Plot Diagrams
    /// </summary>
    public static class MNKappaPresenterEc2
    {
        /// <summary>
        /// Creates vectors of items, that need to plot
        /// </summary>
        public static void GraphPresenter(MNKappaType type, MNKappaDiagramOneCombiEC2 resOneCombi, Scene2D scene, double gridScale, bool fromDoc)
        {
            if (resOneCombi == null || scene == null)
                return;

            CI.Mathematics.Graph g = resOneCombi.GetGraph();
            // A combination without a graph gets a placeholder of two overlapping text lines
            // instead of a diagram.
            if (g == null)
            {
                double r = ColorDefaults.Instance.GeomPointSize;
                Scene2D sc1 = SceneCreator2D.Create();
                sc1.AddText(LngItems.str_Data_for_MNKappa_not_defined, r, default(Point), 0, Scene2D.TextAlign.Left, null, null);
                Scene2D sc2 = SceneCreator2D.Create();
                sc2.AddText(LngItems.str_No_Data_found, r, default(Point), 0, Scene2D.TextAlign.Left, null, null);

                List<Scene2D> list = new List<Scene2D>();
                list.Add(sc2);
                list.Add(sc1);
                scene.AddBlockRef2DWithLayerName(list, 0, default(Point), -0.003, Scene2D.BlockInsertStack.Orientation.Overlapping, null);
                return;
            }

            // create Setup
            GraphSetup gs = GraphSetupProvider.MNKappaGraphSetup();
            // Vertical grid labels are added only outside document output. The second label
            // depends on whether the type is MAXSIGMAYZ or MINSIGMAYZ, and other types get only
            // the first.
            if (!fromDoc)
            {
                gs.AddGridVertical(LngItems.str_Kappa_MNK);
                if (type == MNKappaType.MAXSIGMAYZ)
                {
                    gs.AddGridVertical(LngItems.IDS_Concrete_EpsLimit);
                }
                else if (type == MNKappaType.MINSIGMAYZ)
                {
                    gs.AddGridVertical(LngItems.IDS_Steel_EpsLimit);
                }
            }

            gs.AddGridHorizontal(LngItems.IDS_MomentY_MNKappa);
            // Converting 1 through the unit converter serves only to obtain the unit text shown in
            // brackets after the axis caption.
            string s = (string)gs.HorizontalUnitConverter.Convert(1d, typeof(double), "", null);
            gs.HorizontalAxisSetting(LngItems.IDS_MNM_MNKappa + " [" + s + "]");
            gs.HorizontalAxisTitle(LngItems.IDS_MomentZ_MNKappa);
            s = (string)gs.VerticalUnitConverter.Convert(1d, typeof(double), "", null);
            gs.VerticalAxisSetting1(LngItems.IDS_MNM_MNKappa + " [" + s + "]");

            gs.Add(true);

            Color totalMnkpColor = ColorDefaults.TotalMNMStrainColor;
            IList<CurveSetting> cs = gs.CurvesConfiguration;
            CurveSetting c1 = new CurveSetting(0, 0, String.Empty);
            c1.Color = totalMnkpColor;
            cs.Add(c1);
            gs.GraphColor = totalMnkpColor;

            // Pairs are formed index by index, so points beyond the shorter collection are
            // dropped. Point is a value type, so the tuples keep their coordinates after the
            // collections are cleared below.
            int l = Math.Min(g.PtsCollectionY.Points.Count, g.PtsCollectionZ.Points.Count);
            for (int i = 0; i < l; i++)
            {
                gs.DataPoints.Add(Tuple.Create(g.PtsCollectionY.Points[i], g.PtsCollectionZ.Points[i]));
            }

            // The largest-X point of each collection becomes the end point of its rebuilt line,
            // and ScaleVal of its X gives the power-of-ten base for the step.
            var maxYpt = g.PtsCollectionY.Points.MaxBy(x => x.X);
            double? maxX = ScaleVal(maxYpt.X);
            var maxZpt = g.PtsCollectionZ.Points.MaxBy(x => x.X);
            double? maxY = ScaleVal(maxZpt.X);

            // From here the graph's own collections are overwritten, so after this method the
            // graph passed in holds only the straight-line points, not the original data.
            g.PtsCollectionY.Points.Clear();
            g.PtsCollectionZ.Points.Clear();

            double yStep;
            double yVal = 0;
            if (maxX == null)
            {
                // ScaleVal returns null for an X at or below 0 or between 1 and 10, so in that
                // case the line is just the origin followed by the end point.
                g.PtsCollectionY.Points.Add(new Point());
            }
            else
            {
                // The step is the power of ten times gridScale. For a largest X of 350 and
                // gridScale 0.5 the step is 100 × 0.5 = 50, giving X = 0, 50, …, 350, each with Y
                // = yVal / 350 × maxYpt.Y. The end point is then appended once more after the
                // loop.
                yStep = maxX.Value * gridScale;
                while (LessEqual(yVal, maxYpt.X, 1e-06))
                {
                    double yRes = yVal / maxYpt.X * maxYpt.Y;
                    g.PtsCollectionY.Points.Add(new Point(yVal, yRes));
                    yVal += yStep;
                }
            }
            g.PtsCollectionY.Points.Add(maxYpt);

            if (maxY == null)
            {
                g.PtsCollectionZ.Points.Add(new Point());
            }
            else
            {
                // The Z collection is rebuilt the same way from its own largest-X point,
                // restarting yVal at 0.
                yStep = maxY.Value * gridScale;
                yVal = 0;
                while (LessEqual(yVal, maxZpt.X, 1e-06))
                {
                    double yRes = yVal / maxZpt.X * maxZpt.Y;
                    g.PtsCollectionZ.Points.Add(new Point(yVal, yRes));
                    yVal += yStep;
                }
            }
            g.PtsCollectionZ.Points.Add(maxZpt);

            // The minimum is taken over the rebuilt points, which begin at X = 0 whenever the loop
            // ran. The negative axis is hidden only when the EqValues test holds for both the Y
            // and the Z collection.
            var minPtY = g.PtsCollectionY.Points.MinBy(x => x.X);
            if (EqValues(minPtY.X, 1e-06))
            {
                minPtY = g.PtsCollectionZ.Points.MinBy(x => x.X);
                if (EqValues(minPtY.X, 1e-06))
                {
                    gs.ShowNegativeAxis = false;
                }
            }

            gs.CurvesEly = new double?(5d);

            // The setup, with its data pairs, and the rebuilt graph are drawn into the caller's
            // scene.
            CI.SceneDrw2D.SceneElements2D.Diagram.GraphTwoYZUtil(scene, g, gs);
        }

        /// <summary>
        /// Creates an element to be drawn in scene
        /// </summary>
        public static void PresentResult(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
                                        IReinforcedSectModel iniReinfSectModel, IResultCheckBase resultBase, Scene2D scene,
                                        SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {
            IResOneCombiExtended oneResCombi;
            // Any result that is not an IResOneCombiExtended aborts with an exception carrying a
            // localized message, so past this check oneResCombi is non-null.
            if (resultBase is IResOneCombiExtended) // extended analysis
                oneResCombi = resultBase as IResOneCombiExtended;
            else throw new ArgumentNullException(LngItems.WS_ThereIsnoInformationForResultPresentation);

            PlaneDeformation singleDiag = null;
            if (oneResCombi != null)
            {
                singleDiag = oneResCombi.PlaneDeformation;
            }

            // The comparison layout is used when no graph type is requested or the combination has
            // no plane deformation. Otherwise the else branch draws a single graph result.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.None || oneResCombi == null || singleDiag == null)
            {
                Scene2D reinfGraphElements = GetReinforcement(reinfSection, reinfSectModel, singleDiag, setupPresent, lcsRotation);
                if (reinfGraphElements == null)
                    return;

                PlaneDeformationType planeDeformationType = PlaneDeformationType.TotalPlane;

                var resultCon = oneResCombi?.ResultComponents == null ? null : oneResCombi.ResultComponents.ToList();
                // The strain plane is recalculated as the total plane from the combination's
                // result components. Its absolute maximum strain becomes scaleDiag for the
                // moment–normal-force diagrams, and scaleDiag is 0 when no plane comes back.
                PlaneDeformation totalPlaneDeformation = reinfSectModel.RealcuateConcrAndSteelStrain(planeDeformationType, singleDiag, resultCon);

                double scaleDiag = totalPlaneDeformation == null ? 0 : Math.Abs(totalPlaneDeformation.CalculateMaxStrain());
                // The plane diagram is fitted into the frame of the reinforcement picture so the
                // two line up in the comparison.
                var reinfGraphDiag = reinfSection.ReinforcementGraphDiagram(reinfSectModel, totalPlaneDeformation, null, null, null, null,
                                                                            new Rect2D(reinfGraphElements.Frame), setupPresent, lcsRotation);

                // Without a usable plane, only the reinforcement picture and the plane diagram are
                // compared.
                if (oneResCombi == null || singleDiag == null || singleDiag.IsNullPlaneDeformation)
                {
                    Scene.ComparePlaneDeformationPresenter.Present(oneResCombi != null ? singleDiag : null, reinfGraphElements, reinfGraphDiag, scene);
                    return;
                }

                // Design models show six moment–normal-force diagrams for the result, initial and
                // total planes, each for the whole section and split into concrete and
                // reinforcement. The total-plane whole-section diagram and the initial-plane split
                // diagram are computed on the initial model.
                if (reinfSectModel.IsDesignModel(oneResCombi.CheckType))
                {
                    Scene2D graphMNM1, graphMNM2, graphMNM3;
                    Scene2D graphConcReinf1, graphConcReinf2, graphConcReinf3;

                    graphMNM2 = oneResCombi == null ? null : reinfSection.MomentNormalForceDiagram(reinfSectModel, resultCon, singleDiag, setupPresent, PlaneDeformationType.ResultPlane, lcsRotation, scaleDiag);
                    graphMNM1 = oneResCombi == null ? null : reinfSection.MomentNormalForceDiagram(reinfSectModel, resultCon, singleDiag, setupPresent, PlaneDeformationType.InitialsPlane, lcsRotation, scaleDiag);
                    graphMNM3 = oneResCombi == null ? null : reinfSection.MomentNormalForceDiagram(iniReinfSectModel, resultCon, singleDiag, setupPresent, PlaneDeformationType.TotalPlane, lcsRotation, scaleDiag);

                    graphConcReinf2 = oneResCombi == null ? null : reinfSection.ConcreteAndReinforcementMomentNormalForceDiagram(reinfSectModel, iniReinfSectModel, resultCon, singleDiag, setupPresent,
                                                                                                                           PlaneDeformationType.ResultPlane, lcsRotation, scaleDiag, false);
                    graphConcReinf1 = oneResCombi == null ? null : reinfSection.ConcreteAndReinforcementMomentNormalForceDiagram(iniReinfSectModel, null, resultCon, singleDiag, setupPresent,
                                                                                                                           PlaneDeformationType.InitialsPlane, lcsRotation, scaleDiag, false);
                    graphConcReinf3 = oneResCombi == null ? null : reinfSection.ConcreteAndReinforcementMomentNormalForceDiagram(reinfSectModel, null, resultCon, singleDiag, setupPresent,
                                                                                                                           PlaneDeformationType.TotalPlane, lcsRotation, scaleDiag, false);
                    double gridScale = 0;
                    // The axis graph is built only when the total-plane split diagram exists, and
                    // it uses the recalculated total plane with a grid scale of 0.
                    var axisGraphOffset = oneResCombi == null || graphConcReinf3 == null ? null :
                                          reinfSection.AxisGraphDiagramm(reinfSectModel, totalPlaneDeformation, gridScale, setupPresent, lcsRotation, null);

                    // Diagrams are passed in the order result, result split, initial, total,
                    // initial split, total split, and both titles are left empty for this layout.
                    Scene.CompareMMNPresenter.Present(totalPlaneDeformation, setupPresent, scene, reinfGraphElements, reinfGraphDiag, axisGraphOffset,
                                                        graphMNM2, graphConcReinf2, graphMNM1, graphMNM3, graphConcReinf1, graphConcReinf3, "", "");
                    return;
                }

                // Non-design models show strain and stress diagrams of the combination's own plane
                // rather than the recalculated total plane.
                Scene2D strainDiagram = oneResCombi == null ? null : reinfSection.StrainDiagram(reinfSectModel, resultCon, singleDiag, setupPresent, lcsRotation);
                Scene2D stressDiagram = oneResCombi == null ? null : reinfSection.StressDiagram(reinfSectModel, resultCon, singleDiag, setupPresent, lcsRotation, false, double.NaN, double.NaN);
                var axisGraph = oneResCombi == null ? null : reinfSection.AxisGraphDiagramm(reinfSectModel, singleDiag, 0d, setupPresent, lcsRotation, null);

                // Curvature overrides the percent or permille strain title. For the stress title,
                // forces take precedence over utilization, which takes precedence over moments,
                // with plain stress as the default.
                string strainTitle = setupPresent.ShowStrainInPercent ? LngItems.str_Strain_Percent : LngItems.str_Strain_Permille;
                strainTitle = setupPresent.ShowCurvature ? LngItems.str_Curvature : strainTitle;
                string stressTitle = LngItems.str_Stress;
                if (setupPresent.ShowForces)
                {
                    stressTitle = LngItems.str_Forces;
                }
                else if (setupPresent.ShowUtilization)
                {
                    stressTitle = LngItems.str_Utilization;
                }
                else if (setupPresent.ShowMoments)
                {
                    stressTitle = LngItems.str_Moments;
                }

                Scene.CompareMMNPresenter.Present(singleDiag, setupPresent, scene, reinfGraphElements, reinfGraphDiag, axisGraph,
                                                    strainDiagram, stressDiagram, null, null, null, null, strainTitle, stressTitle);
            }
            else
            {
                var resultCon = oneResCombi?.ResultComponents == null ? null : oneResCombi.ResultComponents.ToList();
                Scene2D graph = null;
                // Design models also receive the initial model so the graph can relate both
                // models.
                if (reinfSectModel.IsDesignModel(oneResCombi.CheckType))
                {
                    graph = reinfSection.DesignGraphResultPresent(reinfSectModel, iniReinfSectModel, resultCon, singleDiag, setupPresent, lcsRotation, true, false);
                }
                else
                {
                    graph = reinfSection.GraphResultPresent(reinfSectModel, resultCon, singleDiag, setupPresent, lcsRotation, true, false);
                }
                // A null graph leaves the scene unchanged.
                if (graph != null)
                    scene.AddBlockRef2D(graph, 1, 0, default(Point), "", null, "");
            }
        }

        /// <summary>
        /// Builds a fresh scene and lets the section model draw the reinforcement layout of the
        /// section into it, passing lcsRotation and the presenter setup through.
        /// </summary>
        static Scene2D GetReinforcement(IReinforcedSection reins, IReinforcedSectModel reinfSectModel, PlaneDeformation singleDiag
                                      , SetupPresenter setupPresent, double lcsRotation)
        {
            Scene2D graphScene = SceneCreator2D.Create();
            reinfSectModel.PresentGraph(reins, graphScene, setupPresent, lcsRotation, false, false, true, false, null, null, null, null);
            return graphScene;
        }

        /// <summary>
        /// Returns a power of ten used as the step base. For values of 10 or more (with a 0.001
        /// tolerance) it is the largest power not above val. For values in (0, 1] it is the largest
        /// power of 0.1 strictly below val. Any other value returns null.
        /// </summary>
        private static double? ScaleVal(double val)
        {
            double? res = null;
            if (MoreEqual(val, 10, 0.001))
            {
                res = 1;
                while (LessEqual(res.Value * 10, val, 1e-10))
                {
                    res *= 10;
                }
            }
            else if (val > 0 && LessEqual(val, 1, 1e-10))
            {
                res = 0.1;
                while (MoreEqual(res.Value, val, 1e-10))
                {
                    res /= 10;
                }
            }
            if (res.HasValue)
            {
                // If val is at most 1.1 times the chosen power, one more factor of ten is removed
                // so the line gets more steps. Examples: 350 gives 100, 12 gives 10, 10 goes from
                // 10 to 1, 0.05 gives 0.01, and 0.105 goes from 0.1 to 0.01.
                if (LessEqual((val / res.Value) * 10, 11d, 1e-10))
                    res = (res.Value / 10);
            }
            return res;
        }
    }
}
