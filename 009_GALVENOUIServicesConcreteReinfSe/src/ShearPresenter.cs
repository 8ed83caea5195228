/*
 * Builds the shear-result picture for a reinforced section by composing several 2D scenes.
 * PresentResultShearBase draws the cross section with its reinforcement and a shear diagram, then
 * adds a second scene below it. That scene is either a code-specific shape (EC2 or SIA) or a
 * parallelogram view, and the choice depends on the presenter setup, the section geometry and the
 * result's shear points. Before the section is drawn, the same scene builders run once on
 * throwaway scenes, and their success decides how the reinforcement is drawn.
 */
using CI.GeometryPresenter;
using CI.GiCL2D;
using GALVENO.Services;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.StructModel.Concrete.LimitStates;
using GALVENO.StructModel.Concrete.LimitStates.CrkStrBase;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using Results = GALVENO.Results;
    public static partial class ShearPresenter
    {
        /// <summary>
        /// Lays out a 2x2 grid: the cross section with the shear diagram and an axis label on top,
        /// and the shear check scene below. Sections whose model holds no component of exact type
        /// SectCompRebarModel or SectCompTendonModel get only a title. Derived types do not count,
        /// because the check compares GetType() for equality.
        /// </summary>
        public static void PresentResultShearBase(IReinforcedSection reinfSect,IReinforcedSectModel reinfSectModel, Results.Checks.IResultCheckBase resultBase, Scene2D scene, SetupPresenter setupPresent,double lcsRot)
        {
            if (!reinfSectModel.Components().Any(t => t.GetType() == typeof(SectCompRebarModel) | t.GetType() == typeof(SectCompTendonModel)))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }
            IReinforcedSection reinfSection = reinfSect;
            double rotLcs = lcsRot;
            // Stays null when the result does not implement IResOneCombiBase. The section drawing
            // below reads oneCombi.SignOfAppliedForcesM, so this path needs resultBase to
            // implement it.
            IResOneCombiBase oneCombi = null;
            if (resultBase is IResOneCombiBase)
            {
                oneCombi = resultBase as IResOneCombiBase;
            }
            Scene2D sceneCrossSection = new Scene2D();
            var setupPrsent = setupPresent.SetupCsDesign;
            CrossSectionPresenterSetup setupForSection = new CrossSectionPresenterSetup(setupPrsent);
            setupForSection.csReferenseCoordSystemRotation = rotLcs;
            double rebarPrevPar = GetShearPointDistance(oneCombi);
            
            CssDimLineType dimPresentType = setupPresent.SetupCsDesign.SetupCrossSectionPresenter.DimSize;
            var drawUnitForDimsPrev = setupPresent.SetupCsDesign.drawUnitForDims;
            // Runs the shear scene builders on scratch scenes only to learn whether they fail; a
            // failure switches the section drawing to cylinder representation of the rebars.
            bool rebarsWithCylinderRep = IsShearSceneMissing(reinfSect, reinfSectModel, resultBase, rotLcs, rebarPrevPar, setupPresent, setupForSection);
            // DimSize and drawUnitForDims are overridden just for the section drawing. Both are
            // restored to their saved values afterwards.
            setupPresent.SetupCsDesign.SetupCrossSectionPresenter.DimSize = CssDimLineType.DIM_2;
            setupPresent.SetupCsDesign.drawUnitForDims = true;
            // The flags passed here must be called while the temporary DimSize and drawUnitForDims
            // are in force, which is why the restore lines come after this call.
            CrossSectionPresenter.presentCompleteReinforcedSection(reinfSectModel, reinfSection, sceneCrossSection, setupPresent, rotLcs,
                false, rebarsWithCylinderRep, true, true, null, null, oneCombi.SignOfAppliedForcesM, null);
            setupPresent.SetupCsDesign.SetupCrossSectionPresenter.DimSize = dimPresentType;
            setupPresent.SetupCsDesign.drawUnitForDims = drawUnitForDimsPrev;
            Point origPoint = new Point();
            DrawShearDiagram(sceneCrossSection, reinfSection.CrossSection(), oneCombi, origPoint, rotLcs, rebarPrevPar);
            Scene2D sceneReinfModel = ReinfSectionModelPresenter.BuildSectionScene(reinfSectModel, reinfSection, setupPresent);
            Scene2D sceneMrCheck = new Scene2D();
            if (sceneReinfModel != null)
            {
                if (setupPresent.GrayReinforcement)
                {
                    // When the gray reinforcement scene is present, it sits directly under the
                    // cross section, offset by the bottom of that scene's bounds. It is replaced
                    // entirely if a shear scene is built below.
                    var und = sceneMrCheck.AddSceneItems(sceneReinfModel, 1.0, 0, new Point(0, sceneCrossSection.SceneGraphicsBounds().Bottom), "", null, "");
                }
            }

            bool isResCheck = HasShearPointOffset(resultBase);
            // The code-specific scene is tried only when shear presentation is on, the section is
            // a single T or rectangle, and both shear points have a non-zero X. If that attempt
            // fails, sceneMrCheck keeps the reinforcement scene and the parallelogram is not
            // tried.
            if (setupPresent.ShearForceResPresentation && HasSingleRectangleComponent(reinfSection) && isResCheck )
            {
                Scene2D sceneCrossSectionShear = null;
                if (TryCreateCodeShearScene(reinfSection,reinfSectModel,resultBase,rotLcs,rebarPrevPar,sceneCrossSection,
                    setupForSection, out sceneCrossSectionShear))
                {
                    sceneMrCheck = sceneCrossSectionShear;
                }                
            }
            else 
            {   Scene2D sceneCrossSectionShear = null;
                // On this branch fillCross can still be true, for example for a single rectangle
                // whose shear points have a zero X.
                var fillCross = setupPresent.ShearForceResPresentation && HasSingleRectangleComponent(reinfSection);
                if (TryBuildShearScene(reinfSection, reinfSectModel, resultBase, rotLcs, rebarPrevPar, sceneCrossSection,
                    setupForSection,fillCross, out sceneCrossSectionShear))
                {
                    sceneMrCheck = sceneCrossSectionShear;
                }                
            }
            var scenes = new Scene2D();
            var anyOne = scenes.AddText(ShearTexts.AxisX(), SetupTexts.Current().TextHeight, new Point(), 0.0, default(Scene2D.TextAlign), null, null);

            // Row-major grid; the null cell leaves the lower right position empty.
            var sceneFirst = new Scene2D[,]{
                { sceneCrossSection, scenes },
                { sceneMrCheck, null }
            };


            var and = scene.AddSceneItems(sceneFirst, 0.00, new Point(0, 0), -0.0030, null);
        }

        /// <summary>
        /// Returns true only for EC2 or SIA shear results where the X of both HxyZooP and HxyZooY
        /// is non-zero within IsApproxZero. Any other result type, or a zero X on either point,
        /// gives false.
        /// </summary>
        private static bool HasShearPointOffset(Results.Checks.IResultCheckBase resultBase)
        {
            if (resultBase is IResULSShearOneCombiEC2)
            {
                IResULSShearOneCombiEC2 ulsEc = resultBase as IResULSShearOneCombiEC2;
                if (ulsEc != null)
                {
                    if (!ulsEc.HxyZooP.X.IsApproxZero() && !ulsEc.HxyZooY.X.IsApproxZero())
                        return true;
                }
            }
            else if (resultBase is IResULSShearOneCombiSIA)
            {
                IResULSShearOneCombiSIA ulsSIA = resultBase as IResULSShearOneCombiSIA;
                if (ulsSIA != null)
                {
                    if (!ulsSIA.HxyZooP.X.IsApproxZero() && !ulsSIA.HxyZooY.X.IsApproxZero())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Repeats the scene choice of PresentResultShearBase against fresh Scene2D objects and
        /// discards the built scene, so nothing is drawn into the real section scene. Unlike the
        /// main choice it does not consult HasShearPointOffset. The parallelogram trial always
        /// passes fillCross as false.
        /// </summary>
        private static bool IsShearSceneMissing(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel, 
            Results.Checks.IResultCheckBase resultBase, double rotLcs, double rebarPrevPar, 
            SetupPresenter setupPresent, CrossSectionPresenterSetup setupForSection)
        {
            if (setupPresent.ShearForceResPresentation)
            {
                if (HasSingleRectangleComponent(reinfSect))
                {
                    Scene2D sceneCrossSectionOwn = null;
                    Scene2D sceneCrossSectionOwnB = new Scene2D();
                    return !TryCreateCodeShearScene(reinfSect, reinfSectModel, resultBase, rotLcs, rebarPrevPar,
                        sceneCrossSectionOwnB, setupForSection, out sceneCrossSectionOwn);
                }
            }
            Scene2D sceneCrossSection = null;
            Scene2D sceneCrossSectionB = new Scene2D(); ;
            return !TryBuildShearScene(reinfSect, reinfSectModel, resultBase, rotLcs, rebarPrevPar,
                    sceneCrossSectionB, setupForSection, false, out sceneCrossSection);
        }

        /// <summary>
        /// True only when the cross section and its definition exist, the definition has exactly
        /// one component, and that component's geometry is a ShapeT or a Rectangle2D. Any null
        /// along the chain, or zero or several components, gives false.
        /// </summary>
        private static bool HasSingleRectangleComponent(IReinforcedSection reinfSection)
        {
            if(reinfSection.CrossSection()!=null)
              if(reinfSection.CrossSection().CssDefinition!=null)
                if(reinfSection.CrossSection().CssDefinition.GetCssComponents().Length==1)
                {
                    ICssComponent icomp= reinfSection.CrossSection().CssDefinition.GetCssComponents().FirstOrDefault();
                if (icomp != null)
                {
                    if (icomp.Geometry() is ShapeT | icomp.Geometry() is Rectangle2D )
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dispatches on the result type: EC2 results go to the EC2 builder and SIA results to the
        /// SIA builder. Any other type returns false with the out scene left null.
        /// </summary>
        private static bool TryCreateCodeShearScene(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel,
           Results.Checks.IResultCheckBase resultBase, double rotLcs, double rebarPrevPar, Scene2D sceneCrossSection, 
           CrossSectionPresenterSetup setupForSection, out Scene2D sceneCrossSectionShear)
        {
            sceneCrossSectionShear = null;
            if (resultBase is IResULSShearOneCombiEC2)
            {
                return TryCreateEc2ShearScene(reinfSect, reinfSectModel, resultBase, rotLcs, rebarPrevPar,
                    sceneCrossSection, setupForSection, out sceneCrossSectionShear);
            }
            return resultBase is IResULSShearOneCombiSIA && TryCreateSiaShearScene(reinfSect, reinfSectModel, resultBase, rotLcs, rebarPrevPar,
                sceneCrossSection, setupForSection, out sceneCrossSectionShear);
        }

        /// <summary>
        /// Hands the EC2 effective heights, HxyP, the setup's Measure and Step, and both shear
        /// points to presentShearForceOwnShape. Once the cast succeeds it returns true whatever
        /// scene that call produced.
        /// </summary>
        private static bool TryCreateEc2ShearScene(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel,
           Results.Checks.IResultCheckBase resultBase, double rotLcs, double rebarPrevPar, Scene2D sceneCrossSection,
           CrossSectionPresenterSetup setupForSection, out Scene2D sceneCrossSectionShear)
        {
            sceneCrossSectionShear = null;
            IResULSShearOneCombiEC2 ec2ULS = null;
            ec2ULS = resultBase as IResULSShearOneCombiEC2;
            if (ec2ULS == null)
            {
                return false;
            }
            presentShearForceOwnShape(sceneCrossSection, reinfSect, reinfSectModel, rotLcs, rebarPrevPar,
                ec2ULS.HEffZootY, ec2ULS.HEffZootP, ec2ULS.HxyP, ec2ULS.Setup.Measure, ec2ULS.Setup.Step,
                ec2ULS.HxyZooP.ToPoint(), ec2ULS.HxyZooY.ToPoint(), setupForSection, out sceneCrossSectionShear);
            return true;
        }

        /// <summary>
        /// Picks one end of the first line and one end of the last line; needs at least one line
        /// and always returns true. With lines (0,0)-(1,0) and (5,0)-(6,0), the distances 5 and 6
        /// to (6,0) differ, so the left point is (0,0). From (0,0) the distances to the second
        /// line's ends differ, so the right point is (5,0).
        /// </summary>
        private static bool GetLineEndPoints( IEnumerable<CI.GiCL2D.Line2D> sceneLines,out Point valueLeft,out Point valueRight)
        {
            var ls1 = sceneLines.FirstOrDefault();
            var ls2 = sceneLines.LastOrDefault();
            // Both comparisons use an absolute tolerance of 0.00001 on the distances.
            if (!ls1.lastPoint().distance(ls2.lastPoint()).IsApproxEqual(ls1.firstPoint().distance(ls2.lastPoint()), 0.00001))
            {
                valueLeft = ls1.firstPoint();
            }
            else
            { valueLeft = ls1.lastPoint(); }
            if (valueLeft.distance(ls2.firstPoint()).IsApproxEqual(valueLeft.distance(ls2.lastPoint()), 0.00001))
            { valueRight = ls2.lastPoint(); }
            else
            { valueRight = ls2.firstPoint(); }
            return true;
        }

        /// <summary>
        /// Returns whatever presentShearForceParallelogram returns for EC2 or SIA results, passing
        /// the side, both shear points, HxyP, HxyY and the effective heights. Other result types
        /// give false.
        /// </summary>
        private static bool TryBuildShearScene(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel,
            Results.Checks.IResultCheckBase resultBase, double rotLcs, double rebarPrevPar, Scene2D sceneCrossSection, 
            CrossSectionPresenterSetup setupForSection, bool fillCross, out Scene2D sceneCrossSectionShear)
        {
            sceneCrossSectionShear = null;
            // Reads Setup through an IResOneCombiBase cast before any type check, so resultBase
            // must implement that interface even when it is neither EC2 nor SIA.
            IdaComVector2D valuSend = new IdaComVector2D((resultBase as IResOneCombiBase).Setup);
            if (resultBase is IResULSShearOneCombiEC2)
            {
                IResULSShearOneCombiEC2 ec2ULS = resultBase as IResULSShearOneCombiEC2;
                if (ec2ULS != null)
                {
                    return presentShearForceParallelogram(reinfSect, reinfSectModel, rotLcs, 
                        rebarPrevPar, sceneCrossSection, ec2ULS.Side, valuSend, 
                        ec2ULS.HxyZooP.ToPoint(),ec2ULS.HxyZooY.ToPoint(), 
                        ec2ULS.HxyP, ec2ULS.HxyY, ec2ULS.HEffZootP, ec2ULS.HEffZootY, setupForSection, fillCross,out sceneCrossSectionShear);
                }                
            }
            else if (resultBase is IResULSShearOneCombiSIA)
            {
                IResULSShearOneCombiSIA siaULS = resultBase as IResULSShearOneCombiSIA;
                if (siaULS != null)
                {
                    return presentShearForceParallelogram(reinfSect, reinfSectModel, rotLcs, 
                        rebarPrevPar,
                        sceneCrossSection, siaULS.Side, valuSend, siaULS.HxyZooP.ToPoint(),siaULS.HxyZooY.ToPoint(),
                        siaULS.HxyP, siaULS.HxyY, siaULS.HEffZootP, siaULS.HEffZootY, setupForSection, fillCross, out sceneCrossSectionShear);
                }
            }
            return false;
        }
    }
}
