/*
 * Draws stress–strain result diagrams for a reinforced section's ultimate-limit-state check into a
 * Scene2D. The public entry points turn a selector object into an active check point, or return
 * false when none can be found. The main overload then draws the section model with normal-stress
 * overlays and, unless the result is too sparse, lays that scene out in a 2×2 grid with an
 * extended diagram scene and a legend. The private helpers pick extreme check points by category,
 * clip and rebuild diagram point lists for drawing, draw mark shapes, and count matching check
 * points to produce the index passed to the stress overlays.
 */
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.ConcreteServices.Base;
using CI.Geometry2D.Libraries.Presentation2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;


namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainDiagramtPresenter
    {
        #region Const
        /// <summary>
        /// Pen width passed by the shorter AddMarkShape overload to every mark-shape pen it
        /// creates.
        /// </summary>
        private const double MarkShapePenWidth = -0.0005;
        
        #endregion

        #region Methods
        /// <summary>
        /// Throws on a null result, resolves the active check point through GetActResultIteraction,
        /// and returns false without drawing when none is found. It returns true once drawing is
        /// handed to the main overload, even if that overload draws only the section title.
        /// </summary>
        public static bool PresentIteractionStressStrainDiagram(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, 
                                                                IResULSCheckResponseOneCombi resultBase, double lcsRotation, 
                                                                Scene2D scene, SetupPresenter setupPresent, object actResult)
        {
            if (resultBase == null) throw new InvalidOperationException(Strings.Error_SectionResult_Empty);
            // Only the vertical and horizontal selector strings can produce a check point here, so
            // any other actResult makes this method return false.
            var actRes = GetActResultIteraction(resultBase, setupPresent, actResult);
            if(actRes == null)
            {
                return false;
            }
            // The result goes on as IResOneCombiBase, and the main overload throws unless it is
            // also an IResOneCombiExtended.
            PresentStressStrainDiagram(reinfSection, reinfSectModel, resultBase, lcsRotation, scene, setupPresent, actRes);
            return true;
        }

        /// <summary>
        /// Works like the interaction entry point but accepts the base result interface and checks
        /// its concrete type itself.
        /// </summary>
        public static bool PresentStressStrainDiagram(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase resultBase, 
                                                      double lcsRotation, Scene2D scene, SetupPresenter setupPresent, object actResult)
        {
            // A null result and a result of the wrong type both raise the same empty-result error.
            if(resultBase == null || !(resultBase is IResULSCheckResponseOneCombi)) throw new InvalidOperationException(Strings.Error_SectionResult_Empty);
            var actRes = GetActResultIteraction(resultBase as IResULSCheckResponseOneCombi, setupPresent, actResult);
            if(actRes == null)
            {
                return false;
            }
            PresentStressStrainDiagram(reinfSection, reinfSectModel, resultBase, lcsRotation, scene, setupPresent, actRes);
            return true;
        }

        
        /// <summary>
        /// Main drawing path. It needs an extended result and at least one user-model polygon,
        /// otherwise it draws only the title. A caller's check point that is not found among the
        /// result components is replaced by an extreme check point. Sparse results go to
        /// ResultsPresenter alone. Full results produce three scenes in grid cells [0,0], [1,0] and
        /// [1,1].
        /// </summary>
        public static void PresentStressStrainDiagram(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, 
                                                      IResOneCombiBase resultBase, double lcsRotation, 
                                                      Scene2D scene, SetupPresenter setupPresent, IResultCheckPoint actRes)
        {
            // Checked before anything else, so a non-extended result throws even when the model
            // has no user-model polygon.
            if (!(resultBase is IResOneCombiExtended)) throw new InvalidOperationException(Strings.Error_SectionResult_Empty);
            // Without any polygon carrying the UserModel attribute there is no diagram to show, so
            // only the section title goes into the scene.
            if(!reinfSectModel.GetPolygons().Any(m => m.SectCompAttribute == CssCompModelAttribute.UserModel))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }
            var result = resultBase as IResOneCombiExtended;
            // IsActResultOK accepts the point only if a polygon component's Results contain it, or
            // a reinforcement or tendon component's Result equals it. A stale point is dropped
            // here so the fallback below runs.
            if(!IsActResultOK(result.GetResultComponents(), actRes))
            {
                actRes = null;
            }
            if(actRes == null)
            {
                // The user-model selector enables every branch of GetResultCheckPoint, so the
                // fallback tries concrete, reinforcement, tendon and then concrete tension, in
                // that order.
                actRes = GetResultCheckPoint(result, setupPresent, Strings.SectionIsDesignedAsReinf_UserModel);
            }
            // The section scene is built before the sparse-result test because both branches below
            // use it.
            var normStressStrainDiagramtScene = GetScenePointsNormStressConcrete(reinfSection, reinfSectModel, result, 
                                                                                 setupPresent, lcsRotation, actRes);
            // Sparse case: no strain components, no check point, or at most one strain component
            // together with empty result components. For example, one strain component and an
            // empty component list take this branch.
            if (result == null || result.GetOseStrainDiffComponents() == null || actRes == null 
                || (result.GetOseStrainDiffComponents().Count <= 1 && !result.GetResultComponents().Any()))
            {
                ResultsPresenter.PresentStressStrainDiagrams(result != null ? result.GetOseStrainDiffComponents() : null, normStressStrainDiagramtScene, null, scene);
                return;
            }
            
            // The legend scene starts empty and is handed to the extended-scene builder, which
            // receives a rectangle the size of the section scene.
            var sceneLegend = new Scene2D();
            var normStressStrainDiagramtSceneEx = GetScenePointsNormStressConcreteEx(sceneLegend, reinfSectModel, setupPresent, new Rect2D(normStressStrainDiagramtScene.GetSize()), actRes, result.GetResultComponents());
            double gapScene = ResultsPresenter.GetGapScene();
            var scests = new Scene2D[2, 2];
            scests[0, 0] = normStressStrainDiagramtScene;
            scests[1, 0] = normStressStrainDiagramtSceneEx;
            scests[1, 1] = sceneLegend;
            // Grid cell [0,1] stays null. Scene2DUtility.DrawScenes receives the whole grid, the
            // target scene and the gap from ResultsPresenter.
            var scestparent = Scene2DUtility.DrawScenes(scene, scests, 0.0, new Point(), gapScene, null);            
        }

        /// <summary>
        /// Chooses an extreme check point by selector. VerSt enables concrete, tendon and concrete
        /// tension, HorSt enables reinforcement only, and UserModel enables all four. The first
        /// category that qualifies wins. It returns null when the components or extreme results are
        /// missing, or when no branch qualifies.
        /// </summary>
        private static IResultCheckPoint GetResultCheckPoint(IResOneCombiExtended result, SetupPresenter setupPresent, object actResult)
        {
            if (result.GetResultComponents() == null || result == null || result.GetExtremeResults() == null)
            {
                return null;
            }
            // The selector is compared as a string with ==, so values are compared, not
            // references. A non-string selector becomes null through the as cast.
            if (actResult as string == Strings.SectionIsDesignedAsReinf_UserModel || actResult as string == Strings.SectionIsDesignedAsReinf_VerSt)
            {
                if (result.GetExtremeResults().Concrete != null)
                {
                    if (result.GetExtremeResults().Concrete.CheckPoint != null)
                    {
                        var verResult = result.GetExtremeResults().Concrete.CheckPoint;
                        if (verResult != null)
                        {
                            // A concrete point whose MaxStrain is zero within 1e-5 is skipped. For
                            // example, MaxStrain 0.000004 falls through to the reinforcement
                            // branch under UserModel, or to the tendon branch under VerSt.
                            if (!MathF.IsEqual(verResult.MaxStrain, 0.0, 1e-05))
                            {
                                return verResult;
                            }
                        }
                    }
                }
            }
            // Reaching this branch means the concrete branch was disabled or found no usable
            // point. The reinforcement check point is returned without any strain test.
            if (actResult as string == Strings.SectionIsDesignedAsReinf_UserModel || actResult as string == Strings.SectionIsDesignedAsReinf_HorSt)
            {
                if (result.GetExtremeResults().Reinforcement != null)
                {
                    if (result.GetExtremeResults().Reinforcement.CheckPoint != null)
                    {
                        var horResult = result.GetExtremeResults().Reinforcement.CheckPoint;
                        if (horResult != null)
                        {
                            return horResult;
                        }
                    }
                }
            }
            // Tendon points are taken without a strain test, but only after concrete and
            // reinforcement have produced nothing.
            if (actResult as string == Strings.SectionIsDesignedAsReinf_UserModel || actResult as string == Strings.SectionIsDesignedAsReinf_VerSt)
            {
                if (result.GetExtremeResults().Tendon != null)
                {
                    if (result.GetExtremeResults().Tendon.CheckPoint != null)
                    {
                        var verStressStrainResult = result.GetExtremeResults().Tendon.CheckPoint;
                        if (verStressStrainResult != null)
                        {
                            return verStressStrainResult;
                        }
                    }
                }
            }
            // Concrete tension is tried last and needs two things: its LimitCheckPoint must have a
            // MaxStrain that is not negative within 1e-10, and mark shape points must not be None
            // in the setup.
            if (actResult as string == Strings.SectionIsDesignedAsReinf_UserModel || actResult as string == Strings.SectionIsDesignedAsReinf_VerSt)
            {
                if (result.GetExtremeResults().ConcreteTension != null)
                {
                    if (result.GetExtremeResults().ConcreteTension.CheckPoint != null)
                    {
                        var verResult = result.GetExtremeResults().ConcreteTension.LimitCheckPoint;
                        if (verResult != null)
                        {
                            if (MathF.IsGreaterOrEqual(verResult.MaxStrain, 0.0, 1e-10) && setupPresent.MarkShapePoints != MarkShapePoints.None)
                            {
                                return verResult;
                            }
                        }
                    }
                }
            }
            // No enabled category produced a point.
            return null;
        }

        /// <summary>
        /// Draws the section model into a new scene, then adds normal-stress distributions for
        /// concrete, reinforcement and tendons. Each uses its extreme check point's actual and
        /// maximum strain, or 0.0 for both when that point is missing, plus an index counted from
        /// matching result points. Actual-stress overlays follow only for categories that have a
        /// check point.
        /// </summary>
        private static Scene2D GetScenePointsNormStressConcrete(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiExtended result, 
                                                                SetupPresenter setupPresent, double lcsRotation, IResultCheckPoint actRes)
        {
            Scene2D scene = new Scene2D();
            ReinfSectionModelPresenter.PresentReinfSectModel(reinfSectModel, reinfSection, scene, setupPresent, lcsRotation, false, false, true, false, null, null, null, null);
            if (result != null)
            {
                if (result.GetExtremeResults() != null)
                {
                    var actRes1 = result.GetExtremeResults().Concrete != null ? result.GetExtremeResults().Concrete.CheckPoint : null;
                    // The index is the number of polygon results whose strains match the concrete
                    // extreme point, and it is 0 when the point is missing.
                    int ind = GetIndexOseCheckPoint(result.GetResultComponents(), actRes1);
                    OseNormStressDiffPresenter.PresentConcreteNormStress(reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes1 != null ? actRes1.ActStrain : 0.0, actRes1 != null ? actRes1.MaxStrain : 0.0, ind, result.GetResultComponents(), false, false);

                    var actRes2 = result.GetExtremeResults().Reinforcement != null ? result.GetExtremeResults().Reinforcement.CheckPoint : null;
                    // The reinforcement index counts reinforcement components whose result strains
                    // match the reinforcement extreme point.
                    ind = GetIndexVerSectCheckPoint(result.GetResultComponents(), actRes2);
                    OseNormStressDiffPresenter.PresentReinforcementNormStress(reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes2 != null ? actRes2.ActStrain : 0.0, actRes2 != null ? actRes2.MaxStrain : 0.0, ind, result.GetResultComponents(), false, false);

                    var actRes3 = result.GetExtremeResults().Tendon != null ? result.GetExtremeResults().Tendon.CheckPoint : null;
                    // The tendon index counts tendon components whose result strains match the
                    // tendon extreme point.
                    ind = GetIndexHorSectCheckPoint(result.GetResultComponents(), actRes3);
                    OseNormStressDiffPresenter.PresentTendonNormStress(reinfSection, reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes3 != null ? actRes3.ActStrain : 0.0, actRes3 != null ? actRes3.MaxStrain : 0.0, ind, result.GetResultComponents(), false, false);

                    // The actual-stress overlays need the model and are added only after all three
                    // distributions have been drawn into the scene.
                    if(reinfSectModel != null)
                    {
                        if (actRes1 != null)
                        {
                            OseNormStressDiffPresenter.PresentConcreteActStress(reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes1.ActStrain, actRes1.MaxStrain, result.GetResultComponents(), true);
                        }
                        if (actRes2 != null)
                        {
                            OseNormStressDiffPresenter.PresentReinforcementActStress(reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes2.ActStrain, actRes2.MaxStrain, result.GetResultComponents(), true);
                        }
                        if (actRes3 != null)
                        {
                            OseNormStressDiffPresenter.PresentTendonActStress(reinfSectModel, result.GetOseStrainDiffComponents(), scene, setupPresent, lcsRotation, actRes3.ActStrain, actRes3.MaxStrain, result.GetResultComponents(), true);
                        }
                    }
                }
            }
            return scene;
        }

        /// <summary>
        /// Builds the pen for a mark shape: transparent for StrainCompressedReinforcement2
        /// components and black otherwise. It then calls the full overload with axis vector (1,1)
        /// and a new StraightConverter.
        /// </summary>
        private static void AddMarkShape(SetupPresenter setupPresent, IResultCheckPoint actRes, ISectCompModel sectCompModel, 
                                         Point point, Point actPoint, Scene2D scene, IList<Point> points1, IList<Point> points2, 
                                         bool isMaxStrain, bool isMinStain)
        {
            Scene2D.Pen markShapepen = new Scene2D.Pen((sectCompModel.SectCompAttribute == CssCompModelAttribute.StrainCompressedReinforcement2) ?
                Colors.Transparent : Colors.Black, MarkShapePenWidth);
            // Argument mapping: points1 becomes the fill list, the second list is null, and
            // points2 becomes the mark point list inside the full overload.
            AddMarkShape(setupPresent, actRes, sectCompModel, point, actPoint, new Point(1, 1), new StraightConverter(),
                         points1, null, markShapepen, scene, points2, isMaxStrain, isMinStain);                    
        }

        /// <summary>
        /// Sets up a GraphSetting with direct X conversion, the given Y converter, the eta and
        /// normal-stress axis labels, and the ultimate-strain flags. It marks the point at the
        /// actual strain, draws everything into a separate scene, and then adds that scene to the
        /// target scene at point.
        /// </summary>
        private static void AddMarkShape(SetupPresenter setupPresent, IResultCheckPoint actRes, ISectCompModel sectCompModel, 
                                         Point point, Point actPoint, Point scaleDraw, StraightConverter cw, 
                                         IList<Point> points1, IList<Point> points2, Scene2D.Pen pen, Scene2D scene, IList<Point> points3,
                                         bool isMaxStrain, bool isMinStrain)
        {
            Scene2D sceneMarkPoints = new Scene2D();
            GraphSetting gset = new GraphSetting();
            gset.VectAxis = scaleDraw;
            gset.ConvertorX = new DirectStraightConverter();
            gset.ConvertorY = cw;
            gset.ScaleDraw = actPoint;
            gset.DepictAxisX = Strings.Eta;
            gset.DepictAxisY = Strings.normStress;
            gset.IsMaxStrainUltimate = isMaxStrain;
            gset.IsMinStrainUltimate = isMinStrain;

            CrossSectionPresenterSetup cfg = SetupPresenter.PresCrossSecConfig(setupPresent);
            IList<Point> markPoints = points3;
            // When no fill list is given, the mark point list is also used as the fill outline.
            IList<Point> fillPoints = (points1 != null) ? points1 : points3;
            // The mark sits on the component's own diagram at the actual strain. For example,
            // ActStrain 0.002 gives (0.002, Diagram.GetStress(0.002)).
            Point markPnt = new Point(actRes.ActStrain, sectCompModel.Diagram.GetStress(actRes.ActStrain));
            ResultsPresenter.PresentMarkShapeEta(gset, cfg, markPoints, fillPoints, points2, markPnt, pen, Brushes.Black.Color, ref sceneMarkPoints);
            var sceneMarkPoints1 = Scene2DUtility.AddScene(scene, sceneMarkPoints, 1.0, 0.0, point, "", null, "");
        }

        /// <summary>
        /// Only user-model components with a diagram get a value: the smallest of UpperStrain,
        /// ActStrain and UltimateStrain when that exists. For example, 0.0035, 0.002 and 0.01 give
        /// 0.002. Every other component returns null, which means no clipping.
        /// </summary>
        private static double? GetMaxPointSectComponents(IResultCheckPoint actRes, ISectCompModel sectCompModel)
        {
            if (sectCompModel.SectCompAttribute == CssCompModelAttribute.UserModel)
            {
                if (sectCompModel.Diagram != null)
                {
                    double minStress = Math.Min(sectCompModel.Diagram.UpperStrain, actRes.ActStrain);
                    double? maxPoint = sectCompModel.Diagram.UltimateStrain;
                    if (maxPoint.HasValue)
                    {
                        maxPoint = sectCompModel.Diagram.UltimateStrain;
                        minStress = Math.Min(maxPoint.Value, minStress);
                    }
                    return minStress;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the diagram points to draw and sets the fill points and two flags. It first
        /// clips points below the GetMaxPointSectComponents bound. For the two reinforcement
        /// attributes it removes GFRP zero-stress compression points. When enough points lie on a
        /// stress plateau, it then rebuilds the list, replacing the plateau end points with points
        /// near the actual strain.
        /// </summary>
        private static IList<Point> GetScaleDrawPoints(IResultCheckPoint actRes, ISectCompModel sectCompModel, out IList<Point> pointsToFillDraw, 
                                                       out bool isMaxStrain, out bool isMinStrain)
        {
            List<Point> scaleDraw = new List<Point>();
            pointsToFillDraw = null;
            isMaxStrain = false;
            isMinStrain = false;

            var minPoint = GetMaxPointSectComponents(actRes, sectCompModel);
            foreach (var p in sectCompModel.Diagram.GetPoints())
            {
                if (minPoint.HasValue)
                {
                    // A point is kept when its X is at least the bound within 1e-6, so points
                    // slightly below the bound still pass.
                    if (!MathF.IsGreaterOrEqual(p.X, minPoint.Value, 1e-06))
                    {
                        continue;
                    }
                }
                scaleDraw.Add(p);
            }
            if (minPoint.HasValue)
            {
                // When the bound is below every kept X, the first kept point is overwritten, not
                // extended, with the diagram point at the bound. That first point is the first one
                // in the diagram's own order.
                if (MathF.IsLess(minPoint.Value, scaleDraw.Min(m => m.X), 1e-10))
                {
                    scaleDraw[0] = new Point(minPoint.Value, sectCompModel.Diagram.GetStress(minPoint.Value));
                }
            }
            if (sectCompModel.SectCompAttribute == CssCompModelAttribute.HorStressStrainComponentsReinf2 ||
                sectCompModel.SectCompAttribute == CssCompModelAttribute.StrainCompressedReinforcement2)
            {
                if (sectCompModel.Bar is IReinfBarBase)
                {
                    if ((sectCompModel.Bar as IReinfBarBase).CompMaterial is IMatReinforcementGFRP)
                    {
                        // Iterating backwards keeps RemoveAt from shifting points that have not
                        // been visited yet. A point is removed when its stress is zero and its
                        // strain is negative, both within 1e-5.
                        for (int i = scaleDraw.Count - 1; i >= 0; i--)
                        {
                            var p = scaleDraw[i];
                            if (MathF.IsZero(p.Y, 1e-05))
                            {
                                p = scaleDraw[i];
                                if (MathF.IsLess(p.X, 0.0, 1e-05))
                                {
                                    scaleDraw.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
                List<Point> points1 = new List<Point>();
                // points1 collects the points whose stress equals UpperStress within 0.001, and
                // Contains drops exact duplicates.
                foreach (var p in scaleDraw.Where(m => MathF.IsEqual(m.Y, sectCompModel.Diagram.UpperStress, 0.001)))
                {
                    if (!points1.Contains(p))
                    {
                        points1.Add(p);
                    }
                }
                List<Point> points2 = new List<Point>();
                // points2 collects the lower-stress plateau points in the same way.
                foreach (var p in scaleDraw.Where(m => MathF.IsEqual(m.Y, sectCompModel.Diagram.LowerStress, 0.001)))
                {
                    if (!points2.Contains(p))
                    {
                        points2.Add(p);
                    }
                }

                bool diagram002 = IsDiagram002(sectCompModel);
                bool isPlateau = false;
                if (diagram002)
                {
                    if (scaleDraw.Count > 1)
                    {
                        Point endPoint1 = scaleDraw[scaleDraw.Count - 1];
                        Point endPoint2 = scaleDraw[scaleDraw.Count - 2];
                        // A plateau is recognised when the last point's X is 0.5 within 1e-6 and
                        // its stress equals the previous point's stress within 0.001.
                        isPlateau = MathF.IsEqual(endPoint1.X, 0.5, 1e-06) && MathF.IsEqual(endPoint1.Y, endPoint2.Y, 0.001);
                    }
                }
                if (!diagram002 || isPlateau)
                {
                    // The rebuild needs at least two points on the upper or on the lower stress
                    // level. Otherwise the clipped list is returned unchanged and pointsToFillDraw
                    // stays null.
                    if ((points1 != null && points1.Count > 1) || (points2 != null && points2.Count > 1))
                    {
                        scaleDraw = new List<Point>();
                        pointsToFillDraw = new List<Point>();
                        foreach (var p in sectCompModel.Diagram.GetPoints())
                        {
                            // Points at zero strain are never replaced and always go through to
                            // the plain add at the end of the loop.
                            if (!MathF.IsZero(p.X, 1e-05))
                            {
                                if (MathF.IsEqual(p.X, sectCompModel.Diagram.UpperStrain, 1e-05))
                                {
                                    if (MathF.IsEqual(p.Y, sectCompModel.Diagram.UpperStress, 0.001))
                                    {
                                        // Upper end point replacement: the new strain is
                                        // min(1.2·ActStrain, 2·largest X in points1). For example,
                                        // ActStrain 0.004 and a largest X of 0.01 give min(0.0048,
                                        // 0.02) = 0.0048, and isMaxStrain becomes true.
                                        double eta = actRes.ActStrain * 1.2;
                                        double factor = 2.0;
                                        // If points1 is empty, because only points2 qualified,
                                        // LastOrDefault returns the default point (0,0) and the
                                        // cap becomes 0.
                                        var lastPoint = points1.OrderBy(m => m.X).LastOrDefault();
                                        double newStrain = Math.Min(eta, factor * lastPoint.X);
                                        double newSigma = sectCompModel.Diagram.GetStress(newStrain);
                                        scaleDraw.Add(new Point(newStrain, newSigma));
                                        isMaxStrain = true;
                                        continue;
                                    }
                                }
                            }
                            if (!MathF.IsZero(p.X, 1e-05))
                            {
                                if (MathF.IsEqual(p.X, sectCompModel.Diagram.LowerStrain, 1e-05))
                                {
                                    if (MathF.IsEqual(p.Y, sectCompModel.Diagram.LowerStress, 0.001))
                                    {
                                        // Lower end point replacement mirrors the upper one:
                                        // max(1.2·ActStrain, 2·smallest X in points2). For
                                        // example, ActStrain −0.004 and a smallest X of −0.01 give
                                        // max(−0.0048, −0.02) = −0.0048, and isMinStrain becomes
                                        // true.
                                        double eta = actRes.ActStrain * 1.2;
                                        double factor = 2.0;
                                        var firstPoint = points2.OrderBy(m => m.X).FirstOrDefault();
                                        double newStrain = Math.Max(eta, factor * firstPoint.X);
                                        double newSigma = sectCompModel.Diagram.GetStress(newStrain);
                                        scaleDraw.Add(new Point(newStrain, newSigma));
                                        isMinStrain = true;
                                        continue;
                                    }
                                }
                            }
                            // Unreplaced points go to both lists, so the fill outline never
                            // contains the substituted end points.
                            scaleDraw.Add(p);
                            pointsToFillDraw.Add(p);
                        }
                    }
                }
            }
            return scaleDraw;
        }

        /// <summary>
        /// For user-model components it returns the larger of ActStrain and LowerStrain, using
        /// LowerStrain only when it is below 0.1, otherwise 0.0. For example, −0.002 and −0.0035
        /// give −0.002. For other components it returns the largest X of points, or 0 for an empty
        /// list because the default Point is (0,0).
        /// </summary>
        private static double GetMaxStrainDraw(IList<Point> points, IResultCheckPoint actRes, ISectCompModel sectCompModel)
        {
            if (sectCompModel.SectCompAttribute == CssCompModelAttribute.UserModel)
            {
                return Math.Max(actRes.ActStrain, MathF.IsLess(sectCompModel.Diagram.LowerStrain, 0.1, 1e-10) ? sectCompModel.Diagram.LowerStrain : 0.0);
            }
            var lastPoint = points.OrderBy(m => m.X).LastOrDefault();
            return lastPoint.X;
        }

        /// <summary>
        /// Looks for the component that holds actRes in a fixed order: polygon components by
        /// Results.Contains, then reinforcement and then tendon components by object.Equals. It
        /// returns the first match, or null.
        /// </summary>
        private static IResultComponentBase GetActResultComponent(IList<IResultComponentBase> resComponents, IResultCheckPoint actRes)
        {
            if (resComponents == null)
            {
                return null;
            }
            var resComp = resComponents.FirstOrDefault(m => m is ResultPolygonComponent && (m as ResultPolygonComponent).Results.Contains(actRes));
            if (resComp != null)
            {
                return resComp;
            }
            resComp = resComponents.FirstOrDefault(m => m is ResultReinforcementComponent && object.Equals((m as ResultReinforcementComponent).Result, actRes));
            if (resComp != null)
            {
                return resComp;
            }
            resComp = resComponents.FirstOrDefault(m => m is ResultTendonComponent && object.Equals((m as ResultTendonComponent).Result, actRes));
            if (resComp != null)
            {
                return resComp;
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null result or missing strain components. Only the VerSt and HorSt
        /// selectors go on to GetResultCheckPoint, so UserModel and other selectors also give null.
        /// </summary>
        private static IResultCheckPoint GetActResultIteraction(IResULSCheckResponseOneCombi result, SetupPresenter setupPresent, object actResult)
        {
            if(result == null)
            {
                return null;
            }
            IResultCheckPoint actRes = null;
            if(result.GetOseStrainDiffComponents() == null)
            {
                return null;
            }
            if(actResult as string == Strings.SectionIsDesignedAsReinf_VerSt || actResult as string == Strings.SectionIsDesignedAsReinf_HorSt)
            {
                actRes = GetResultCheckPoint(result, setupPresent, actResult);
            }
            return actRes;
        }

        /// <summary>
        /// Uses the same three membership tests as GetActResultComponent but returns only whether
        /// any of them matched. A null component list counts as not found.
        /// </summary>
        private static bool IsActResultOK(IList<IResultComponentBase> resComponents, IResultCheckPoint actRes)
        {
            if (resComponents == null)
            {
                return false;
            }
            if (resComponents.Any(m => m is ResultPolygonComponent && (m as ResultPolygonComponent).Results.Contains(actRes)))
            {
                return true;
            }
            // Count greater than zero is equivalent to Any here.
            if (resComponents.Count(m => m is ResultReinforcementComponent && object.Equals((m as ResultReinforcementComponent).Result, actRes)) > 0)
            {
                return true;
            }
            if (resComponents.Any(m => m is ResultTendonComponent && object.Equals((m as ResultTendonComponent).Result, actRes)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Sums, over every polygon component, the results whose MaxStrain matches within 0.001 and
        /// whose ActStrain matches within 1e-10. For example, two polygons with one matching result
        /// each give 2. It returns 0 for a null list or a null point.
        /// </summary>
        private static int GetIndexOseCheckPoint(IList<IResultComponentBase> resComponents, IResultCheckPoint actRes)
        {
            if (resComponents != null)
            {
                if (actRes != null)
                {
                    int ii = 0;
                    foreach (var resComp in resComponents.Where(m => m is ResultPolygonComponent))
                    {
                        ii += (resComp as ResultPolygonComponent).Results.Count(m => MathF.IsEqual(m.MaxStrain, actRes.MaxStrain, 0.001) && 
                                                                                     MathF.IsEqual(m.ActStrain, actRes.ActStrain, 1e-10));
                    }
                    return ii;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts reinforcement components whose Result matches actRes's MaxStrain within 0.001 and
        /// ActStrain within 1e-10. It returns 0 when either input is null.
        /// </summary>
        private static int GetIndexVerSectCheckPoint(IList<IResultComponentBase> resComponents, IResultCheckPoint actRes)
        {
            if (resComponents == null || actRes == null)
            {
                return 0;
            }
            return resComponents.Count(m => m is ResultReinforcementComponent && MathF.IsEqual((m as ResultReinforcementComponent).Result.MaxStrain, actRes.MaxStrain, 0.001) &&
                                                                               MathF.IsEqual((m as ResultReinforcementComponent).Result.ActStrain, actRes.ActStrain, 1e-10));
        }

        /// <summary>
        /// Same count as above, applied to tendon components.
        /// </summary>
        private static int GetIndexHorSectCheckPoint(IList<IResultComponentBase> resComponents, IResultCheckPoint actRes)
        {
            if (resComponents == null || actRes == null)
            {
                return 0;
            }
            return resComponents.Count(m => m is ResultTendonComponent && MathF.IsEqual((m as ResultTendonComponent).Result.MaxStrain, actRes.MaxStrain, 0.001) &&
                                                                            MathF.IsEqual((m as ResultTendonComponent).Result.ActStrain, actRes.ActStrain, 1e-10));
        }
        #endregion
    }
}
