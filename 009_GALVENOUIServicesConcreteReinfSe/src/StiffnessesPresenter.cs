/*
 * Draws the SLS stiffness result of one load combination for a reinforced section into a 2D scene.
 * PresentResult first checks that the result is a single-combination stiffness result and that the
 * section has a circular concrete component with bounds. It then takes one of two paths. With
 * general graphs requested or no plane deformation, it draws the section shape and builds result
 * graphs and a verification table, choosing a table layout by interaction state and buckling.
 * Otherwise it builds one deformation scene, whose kind depends on buckling, and saves it into the
 * target scene.
 */
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ICI = GALVENO.Services.Concrete.ReinforcedSection;
using ICU = GALVENO.Services.Concrete.SectionModel;
using IP = GALVENO.Services.Concrete.ServicePoint.Results;
using IQ = CI.Common;
using IR = GALVENO.Concrete.Results;
using IU = GALVENO.Results.Checks;
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Stiffnesses presenter
    /// </summary>
    public static class StiffnessesPresenter
    {
        /// <summary>
        /// Presents the SLS stiffness result of one combination for a reinforced section.
        /// </summary>
        public static void PresentResult(ICI.IReinforcedSection reinfSection, ICU.IReinforcedSectModel reinfSectModel,
            ICU.IReinforcedSectModel iniReinfSectModel, IU.IResultCheckBase resultBase,
            CI.SceneDrw2D.Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {
            // A null resultBase also fails the is test, so any result without the stiffness
            // interface ends in the exception.
            IP.IResSLSStiffnessOneCombi stiffnesses;
            if(resultBase is IP.IResSLSStiffnessOneCombi)
                stiffnesses = resultBase as IP.IResSLSStiffnessOneCombi;
            else 
                throw new ArgumentOutOfRangeException("result", "result object is not IReinfSectStiffnesses!");

            // Without a ConcreteCircleWithBounds component the method only draws the section title
            // and stops, so none of the result scenes below are built.
            if (!reinfSectModel.SectionComponents().Any(q => q.CssCompModelAttribute() == ICU.CssCompModelAttribute.ConcreteCircleWithBounds))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);

                return;
            }

            // Stays null when the result carries no plane deformation, which sends the call into
            // the general-graphs branch below.
            IQ.PlaneDeformation itemPlaneDef = null; // default
            if (stiffnesses != null)
            {
                itemPlaneDef = stiffnesses.ItemPlaneDef;
            }
            double resultCompCapacity;
            Scene2D resultBaseScene;
            // General graphs, or a missing plane deformation, lead to the shape-plus-tables path;
            // only a present plane with a non-general presentation reaches the single deformation
            // scene at the end.
            if ((typeOfPresentaionGraphs == TypeOfPresentaionGraphs.PresentGenerelGraphs) || (stiffnesses == null) || (itemPlaneDef == null))
            {
                // The section shape scene is built first because its bounding rectangle sizes the
                // result graph below.
                Scene2D InteractionCurves = ReinfSectionShape(reinfSection, reinfSectModel, itemPlaneDef, setupPresent, lcsRotation);
                if (InteractionCurves == null) return;

                PlaneDeformationType totalPlane = PlaneDeformationType.TotalPlane;

                // The composition strain diagram is passed on as null when the result has no
                // initial component strains.
                IList<IR.IResultComponentBase> compDiagram = stiffnesses.InitialCompStrainStresses == null ? null
                    : stiffnesses.InitialCompStrainStresses.CompositionStrainDiagramStresses;

                // The total-plane result deformation is derived from the model, the item plane and
                // the strain diagram, and later feeds the capacity, the base graph and the
                // verification table.
                IQ.PlaneDeformation resultItemPlaneDef = ReinfSectCrossSecPresenter.CreateResultPlaneDef(reinfSectModel, totalPlane, 
                    itemPlaneDef, compDiagram);

                // A missing result plane gives a capacity of 0 rather than an exception; the value
                // is handed to every later driver call.
                resultCompCapacity = resultItemPlaneDef == null ? 0 : resultItemPlaneDef.PlaneDeformationCapacity();
                // The result graph is given the shape scene's bounding rectangle as a Rect2D; the
                // four null arguments leave those inputs empty.
                resultBaseScene = InteractionCurvesPresenter.ReinfSectionDriverFuncCommon(reinfSection, reinfSectModel,
                    resultItemPlaneDef, null, null, null, null, new CI.GiCL2D.Rect2D(InteractionCurves.BoundingRect), setupPresent, lcsRotation);

                // No plane, or a plane on the interaction surface, gets only the cross-section
                // view of shape and base graph, with no verification table.
                if ((stiffnesses == null) || (itemPlaneDef == null) || (itemPlaneDef.IsInterac() == true))
                {
                    ReinfSectCrossSecPresenter.ReinforcedSectionCrossSectionPresenter(
                        (stiffnesses == null) ? null : itemPlaneDef, InteractionCurves, resultBaseScene, scene);

                    return;
                }

                // Without buckling, the table gets three interaction scenes and three stiffness
                // scenes, one per plane type: result, initials and total.
                if (ReinfSectBucklingResultFuncDetails.NoBuckling(reinfSectModel, stiffnesses.ResultBuckling))
                {
                    // These three calls differ only in plane type, and the total-plane call uses
                    // the initial section model instead of the current one.
                    Scene2D resultBaseScene_ResultPlane = (stiffnesses == null) ? null : InteractionCurvesPresenter.ReinfSectionDriverFuncCommon(reinfSection, reinfSectModel,
                            compDiagram, itemPlaneDef, setupPresent, PlaneDeformationType.ResultPlane, lcsRotation, resultCompCapacity);

                    Scene2D resultBaseScene_ResultPlane_Size = (stiffnesses == null) ? null : InteractionCurvesPresenter.ReinfSectionDriverFuncCommon(
                           reinfSection, reinfSectModel,
                        compDiagram, itemPlaneDef, setupPresent, PlaneDeformationType.InitialsPlane, lcsRotation, resultCompCapacity);

                    Scene2D resultBaseScene_InitialsPlaneCssCompModel = (stiffnesses == null) ? null : InteractionCurvesPresenter.ReinfSectionDriverFuncCommon(
                           reinfSection,
                           iniReinfSectModel,
                        compDiagram, itemPlaneDef, setupPresent, PlaneDeformationType.TotalPlane, lcsRotation, resultCompCapacity);

                    // The result-plane stiffness scene receives both the current and the initial
                    // model; the two following calls receive just one model and null.
                    Scene2D deformationAndStiffness = (stiffnesses == null) ? null : ReinfSectStiffnessPresenter.StiffnessDrivers(
                          reinfSection, reinfSectModel, iniReinfSectModel, compDiagram,
                        itemPlaneDef, setupPresent, PlaneDeformationType.ResultPlane, lcsRotation, resultCompCapacity, false);

                    Scene2D deformationInitialsPlane = (stiffnesses == null) ? null : ReinfSectStiffnessPresenter.StiffnessDrivers(
                            reinfSection, iniReinfSectModel, null,
                        compDiagram, itemPlaneDef, setupPresent, PlaneDeformationType.InitialsPlane, lcsRotation, resultCompCapacity, false);

                    Scene2D deformationAndStiffnessesIniReinfModel = (stiffnesses == null) ? null : ReinfSectStiffnessPresenter.StiffnessDrivers(
                            reinfSection, reinfSectModel, null,
                        compDiagram, itemPlaneDef, setupPresent, PlaneDeformationType.TotalPlane, lcsRotation, resultCompCapacity, false);
                    
                    // A zero eccentricity of the compressive resultant is passed to the
                    // eccentricity scene.
                    double eccCompressResultant = 0.0;

                    // The eccentricity scene is skipped, left null, when the total-plane stiffness
                    // scene could not be built.
                    Scene2D componentEccentricity = (stiffnesses == null) || (deformationAndStiffnessesIniReinfModel == null) ? null 
                        : ReinfSectCrossSecPresenter.StiffnessEccentricity(
                            reinfSection, reinfSectModel, resultItemPlaneDef, 
                        eccCompressResultant, setupPresent, lcsRotation,
                        null);

                    // The combination title heads the verification table.
                    string combiTitle = ResultTextPresenter.CombinationTitle(stiffnesses.Combination);
                    
                    // Table verification
                    bool griResultVerification = TablesPresenter.VerificationResultTable(resultItemPlaneDef, setupPresent, scene,
                        InteractionCurves, resultBaseScene, componentEccentricity, resultBaseScene_ResultPlane, deformationAndStiffness,
                        resultBaseScene_ResultPlane_Size, resultBaseScene_InitialsPlaneCssCompModel, deformationInitialsPlane,
                        deformationAndStiffnessesIniReinfModel, combiTitle, string.Empty);
                    
                    return;
                }

                // With buckling, the table instead shows main strain and stress, ultimate strain
                // and eccentricity scenes built on the item plane, not the result plane.
                Scene2D mainStressInteractionCurves2D2 = (stiffnesses == null) ? null : ReinfSectionMainStressPresenter.SectLimitStateMainStrainStress(
                        reinfSection, reinfSectModel, compDiagram, itemPlaneDef,
                    setupPresent, lcsRotation);

                Scene2D deformationInteractionCurve2DwithUltStrain = (stiffnesses == null) ? null 
                     : ReinfSectCrossSecPresenter.ReinfSectionUltimateStrain(
                        reinfSection, reinfSectModel, compDiagram, itemPlaneDef,
                    setupPresent, lcsRotation, false, double.NaN, double.NaN);

                Scene2D componentEccentricityOne = (stiffnesses == null) ? null 
                    : ReinfSectCrossSecPresenter.StiffnessEccentricity(
                    reinfSection, reinfSectModel, itemPlaneDef, 0.0, setupPresent,
                    lcsRotation, null);

                string combiTitleOne = ResultTextPresenter.CombinationTitle(stiffnesses.Combination);

                // The graph caption follows the setup's naming choice between the two presentation
                // strings.
                string nameGraph = setupPresent.IsStiffnessNaming
                    ? DoubleBendingPresentationStrings.StiffnessesString()
                    : DoubleBendingPresentationStrings.RigidnessString();

                // The last four scene slots stay null here, unlike the no-buckling table, which
                // fills all of them.
                TablesPresenter.VerificationResultTable(itemPlaneDef, setupPresent, scene, InteractionCurves, resultBaseScene,
                    componentEccentricityOne, mainStressInteractionCurves2D2, deformationInteractionCurve2DwithUltStrain,
                    null, null, null, null,
                    combiTitleOne, nameGraph);

                return;
            }

            // Reached only with a plane deformation present and a non-general presentation.
            Scene2D InteractionCurves2D = null;
            IList<IR.IResultComponentBase> resultComponents = stiffnesses.InitialCompStrainStresses == null ? null
                : stiffnesses.InitialCompStrainStresses.CompositionStrainDiagramStresses;
            // The buckling state picks the deformation builder; only the no-buckling variant also
            // takes the initial section model.
            if (ReinfSectBucklingResultFuncDetails.NoBuckling(reinfSectModel, stiffnesses.ResultBuckling))
            {
                InteractionCurves2D = ReinfSectBucklingResultFuncDetails.ReinfSectDeformation(
                    reinfSection, reinfSectModel, iniReinfSectModel, resultComponents, itemPlaneDef,
                    setupPresent, lcsRotation, true, false);
            }
            else
            {
                InteractionCurves2D = ReinfSectCrossSecPresenter.ReinfSectDeformation(
                    reinfSection, reinfSectModel, resultComponents, itemPlaneDef,
                    setupPresent, lcsRotation, true, false);
            }
            // The deformation scene is copied into the target scene only when a builder returned
            // one; otherwise the scene stays unchanged.
            if (InteractionCurves2D != null)
            {
                ISceneItem SaveStrings = ScenePresenter.SaveSceneStrings(scene, InteractionCurves2D, 1.0, 0.0,
                    new Point(), string.Empty, null, string.Empty);
            }
        }
        /// <summary>
        /// Creates a scene with the shape of the reinforced section.
        /// </summary>
        static Scene2D ReinfSectionShape(ICI.IReinforcedSection reinfSection, ICU.IReinforcedSectModel reinfSectModel,
            IQ.PlaneDeformation itemPlaneDef, SetupPresenter setupPresent, double lcsRotation)
        {
            // A fresh scene is created for every call, so the shape drawing never lands in the
            // caller's target scene.
            CI.SceneDrw2D.Scene2D cssCompModelPresentation = ScenePresenter.CreateScene2D();
            // The plane deformation and several options are not passed to the shape drawing, so
            // the scene holds the section outline alone.
            ReinforcedSectionPresenter.ReinforcedSectionPresentation(reinfSectModel,
                       reinfSection, cssCompModelPresentation, setupPresent,
                       lcsRotation, false, false, true, false, null, null, null, null);
            return cssCompModelPresentation;
        }
    }
}
