/*
 * Draws the serviceability stress limitation results of one load combination for a reinforced
 * cross-section into a 2D scene. PresentResultsNew is the entry point: it requires an extended
 * one-combination result and a section model with concrete, then builds the vector-and-column
 * view, the concrete column map, or both. The first block is used for the vector mode and also
 * whenever the total state or the total deformation plane is missing; a second, independent block
 * adds the column map. The vector view starts from an overview scene made by
 * GetOverReinfSceneByCustomResult. That scene holds the section, its stress surface, axes and
 * total-stress isoline and, for EC2 stress limitation results, an extra isoline at the limit
 * stress. The check type and three predicate methods choose that isoline, and
 * ChangeUnitsAndCreateString builds its label.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Drw2D.Resource;
using CI.GiCL2D;
using CI.GiCLStruct2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Structure2D.Resource;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;

using CI.Presentation2D;
using CI.Presentation2D.Decorations;
using CI.Presentation2D.InteractionTools;
using CI.Presentation2D.Presenters;
using CI.SceneDrw2D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Stateless presenter: every member is static, and all drawing goes into scenes that are
    /// passed in or created during the call.
    /// </summary>
    public static class SLSStressLimitationPresenter
    {
        /// <summary>
        /// Adds the stress limitation picture for one combination to scene. Only the multi-plane
        /// stress presenters and the multi-plane column map use iniReinfSectModel; everything else
        /// uses reinfSectModel. lcsRotation is passed on to every presenter, and
        /// typeOfPresentaionGraphs selects between vectors with column items and a column map.
        /// </summary>
        public static void PresentResultsNew(
                                                GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection,
                                                GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel,
                                                GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel iniReinfSectModel,                                                
                                                GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resultBase,
                                                CI.SceneDrw2D.Scene2D scene,
                                                GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresent,
                                                double lcsRotation,
                                                TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {
            // Any other result type is rejected with a localised message, so from here on
            // resultBase is known to be an IResOneCombiExtended.
            if(!(resultBase is IResOneCombiExtended))
            {
                throw new Exception(LangResourceClass.Resource.Protocol81);
            }

            // A section model without any CONCRETE component gets only its title; no stresses,
            // isolines or maps are drawn for it, whatever the presentation type.
            bool hasData = reinfSectModel.SectCompModels.Any(
                                            z => z.ModelAttribute == CssCompModelAttribute.CONCRETE);

            if(!hasData)
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }

            // After the type check above, the cast below always succeeds, so resOneCombiExtended
            // is non-null from here on.
            IResOneCombiExtended resOneCombiExtended = null;

            if (resultBase is IResOneCombiExtended)
            {
                resOneCombiExtended = resultBase as IResOneCombiExtended;
            }

            // Total deformation plane of the combination. A null plane sends the method into the
            // vector block below, even in column-map mode.
            PlaneDeformation totalPlaneDefl = resOneCombiExtended?.PlaneDeformation;

            // Entered for the vector-and-column mode and also whenever the total state or the
            // total plane is missing, so a column-map request with incomplete data is routed
            // through this block first.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.VectorsAndColumnItems || resOneCombiExtended == null
                || resOneCombiExtended.TotalState == null || totalPlaneDefl == null)
            {
                // Overview scene with section, stress surface, axes, isoline and, for EC2 results,
                // the limit line; its bounding rectangle sizes the deformed-section scene below.
                var overConcReinfScene = GetOverReinfSceneByCustomResult(
                                                                            reinfSection, reinfSectModel, totalPlaneDefl,
                                                                            resOneCombiExtended, setupPresent, 
                                                                            lcsRotation);

                if (overConcReinfScene == null)
                    return;

                // The plane is always rebuilt as the total plane type, whatever the presentation
                // mode.
                var planeType = PlaneDeformationType.TotalPlane;

                PlaneDeformation currentPlaneDefl = null;

                // Without a total state a new default PlaneDeformation is used; otherwise the
                // plane is rebuilt from the model and the total state's component list.
                if (resOneCombiExtended.TotalState == null)
                    currentPlaneDefl = new PlaneDeformation();
                else
                {
                    currentPlaneDefl = ReinfSectResultScaleHelper.GetPlaneDeformationByListOfComponents(
                                                                        reinfSectModel,
                                                                        planeType, totalPlaneDefl,
                                                                        resOneCombiExtended.TotalState.ListOfComponents);
                }

                // coeff is the X of the edge deformation's symmetric second point, or 0.0 when
                // there is no plane; it is passed unchanged to all six multi-plane stress
                // presenters.
                double coeff = currentPlaneDefl == null ? 0.0 : currentPlaneDefl.EdgeDeformation2D.SymmetrDeform2Point.X;

                // Deformed-section scene built from the current plane and sized from a copy of the
                // overview scene's bounding rectangle; the four nulls are passed for its optional
                // inputs in both branches alike.
                var bottomSectAfterDeformScene = ReinfSectionResultScalePresenter.
                    GetInstancePresentPresenterSceneAfterApplyDefls(
                                                        reinfSection, reinfSectModel, currentPlaneDefl,
                                                        null, null, null, null,
                                                        new Rect2D(overConcReinfScene.BoundingRectangle),
                                                        setupPresent, lcsRotation);

                // With no plane or a zero plane, only the result scale with the overview and
                // deformed-section scenes is presented and the method returns, which also skips
                // the column-map block at the end.
                if (resOneCombiExtended == null
                || currentPlaneDefl == null
                || currentPlaneDefl.IsPlaneEqualsZero)
                {
                    // Null is passed as the plane only when there is no extended result; otherwise
                    // the empty or zero plane itself is handed to the scale presenter.
                    ReinfSectionResultScalePresenter.PresentReinfSectionResultScale(
                                                            resOneCombiExtended == null ? null : currentPlaneDefl,
                                                            overConcReinfScene, bottomSectAfterDeformScene,
                                                            scene);

                    return;
                }

                // Title text comes from the combination name; the subtitle tells whether stresses
                // are shown with sign, following the setup's ShowStressSign flag.
                String strStressName = ReinfSectResultScaleHelper.GetStressName(resOneCombiExtended.CombiName);
                String strStressSubName = setupPresent.ShowStressSign ?
                                                LanguageAddMessage.StressWithSign : LanguageAddMessage.StressWithoutSign;

                var listOfComponents = resOneCombiExtended.TotalState.ListOfComponents;

                // When HasMultyPlanes reports several planes for these components, each stress
                // view is built for the ResultPlane, InitialsPlane and TotalPlane types; otherwise
                // one diagram and one area view built from the total plane suffice.
                if(PlaneDeformationUtils.HasMultyPlanes(reinfSectModel, listOfComponents))
                {
                    // The sign subtitle is dropped in the multi-plane view, so only the title is
                    // shown.
                    strStressSubName = string.Empty;

                    // Stress diagrams for the result, initial and total plane types; the total one
                    // is built on iniReinfSectModel, the result and initial ones on
                    // reinfSectModel.
                    var concreteStress = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionStressesPresenter2D(
                                                                            reinfSection, reinfSectModel, listOfComponents,
                                                                            totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.ResultPlane,
                                                                            lcsRotation, coeff);

                    var initDeforms = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionStressesPresenter2D(
                                                                            reinfSection, reinfSectModel, listOfComponents,
                                                                            totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.InitialsPlane,
                                                                            lcsRotation, coeff);

                    var totalPlaneDeforms = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionStressesPresenter2D(
                                                                            reinfSection, iniReinfSectModel, listOfComponents,
                                                                            totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.TotalPlane,
                                                                            lcsRotation, coeff);

                    // Area stress views for the same three types: the result one gets both section
                    // models, the initial one iniReinfSectModel alone, and the total one
                    // reinfSectModel alone, each with null as the second model.
                    var concreteResAreaStress = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionAreaStressesPresenter(
                                                                            reinfSection, reinfSectModel, iniReinfSectModel,
                                                                            listOfComponents, totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.ResultPlane,
                                                                            lcsRotation, coeff, false);

                    var initAreaStress = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionAreaStressesPresenter(
                                                                            reinfSection, iniReinfSectModel, null,
                                                                            listOfComponents, totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.InitialsPlane,
                                                                            lcsRotation, coeff, false);

                    var totalAreaStress = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionAreaStressesPresenter(
                                                                            reinfSection, reinfSectModel, null,
                                                                            listOfComponents, totalPlaneDefl, setupPresent,
                                                                            PlaneDeformationType.TotalPlane,
                                                                            lcsRotation, coeff, false);

                    double reinfSectionYOffset = 0.0;

                    // Null when no total area stress view was produced; otherwise the deformed
                    // reinforcement is drawn from the rebuilt current plane with zero vertical
                    // offset.
                    var reinfSectAfterDeformScene = resOneCombiExtended == null || totalAreaStress == null ? null :
                        ReinfSectModelPresenter.ConstructReinfSectAfterDeformedScene(reinfSection, reinfSectModel,
                                                                            currentPlaneDefl, reinfSectionYOffset,
                                                                            setupPresent, lcsRotation, null);

                    // Passes the current plane, the three section scenes, all six stress views and
                    // both texts to the scale presenter together with the target scene.
                    ReinfSectionResultScalePresenter.PresentTotalPlaneInfo(currentPlaneDefl,
                                                        setupPresent,
                                                        scene,
                                                        overConcReinfScene,
                                                        bottomSectAfterDeformScene,
                                                        reinfSectAfterDeformScene,
                                                        concreteStress,
                                                        concreteResAreaStress,
                                                        initDeforms,
                                                        totalPlaneDeforms,
                                                        initAreaStress,
                                                        totalAreaStress,
                                                        strStressName,
                                                        strStressSubName);
                }
                else
                {
                    // Single-plane case: one stress diagram and one area stress view, both from
                    // totalPlaneDefl and reinfSectModel; NaN is passed for the two trailing
                    // numeric parameters of the area view.
                    var concreteStress = resOneCombiExtended == null ? null :
                                        PlaneDeformationUtils.ReinfSectionStressesPresenter2D(
                                                                            reinfSection, reinfSectModel, listOfComponents,
                                                                            totalPlaneDefl, setupPresent,
                                                                            lcsRotation);

                    var concreteResAreaStress = resOneCombiExtended == null ? null :
                                                                            PlaneDeformationUtils.ReinfSectionAreaStressesPresenter(
                                                                            reinfSection, reinfSectModel, listOfComponents,
                                                                            totalPlaneDefl, setupPresent,
                                                                            lcsRotation, false, double.NaN, double.NaN);
                    double reinfSectionYOffset = 0.0;

                    // Built from totalPlaneDefl rather than the rebuilt current plane used in the
                    // multi-plane branch, and only when an area stress view exists.
                    var reinfSectAfterDeformScene = resOneCombiExtended == null || concreteResAreaStress == null ? null :
                        ReinfSectModelPresenter.ConstructReinfSectAfterDeformedScene(reinfSection, reinfSectModel,
                                                                            totalPlaneDefl, reinfSectionYOffset,
                                                                            setupPresent, lcsRotation, null);

                    // The four nulls stand for the initial and total views that only the
                    // multi-plane branch builds; the return value is not used.
                    var dummy_ = ReinfSectionResultScalePresenter.PresentTotalPlaneInfo(totalPlaneDefl,
                                                        setupPresent,
                                                        scene,
                                                        overConcReinfScene,
                                                        bottomSectAfterDeformScene,
                                                        reinfSectAfterDeformScene,
                                                        concreteStress,
                                                        concreteResAreaStress,
                                                        null, null, null, null,
                                                        strStressName,
                                                        strStressSubName);
                }
                
            }

            // Not an else branch: for ColumnMap with complete data only this map is drawn, while
            // with missing data the block above has already run and, unless it returned, the map
            // is added after its output.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.ColumnMap)
            {
                Scene2D concreteColumnMapScene = null;

                // The multi-plane overload also takes iniReinfSectModel; both calls pass true and
                // then false as their trailing flags.
                if (PlaneDeformationUtils.HasMultyPlanes(reinfSectModel, resOneCombiExtended.TotalState.ListOfComponents))
                {
                    concreteColumnMapScene = CIPresenterBinder.ReinfSectModelConcreteColumnMap2DPresenter(
                                                            reinfSection, reinfSectModel, iniReinfSectModel,
                                                            resOneCombiExtended.TotalState.ListOfComponents,
                                                            totalPlaneDefl, setupPresent,
                                                            lcsRotation, true, false);
                }
                else
                {
                    concreteColumnMapScene = CIPresenterBinder.ReinfSectModelConcreteColumnMap2DPresenter(
                                                               reinfSection, reinfSectModel,
                                                               resOneCombiExtended.TotalState.ListOfComponents,
                                                               totalPlaneDefl, setupPresent, lcsRotation, true, 
                                                               false);
                }

                if (concreteColumnMapScene != null)
                {
                    // The returned scene item is not kept; a null map scene adds nothing.
                    ISceneItem concrColumnMapSceneItem = scene.Add(concreteColumnMapScene);
                }                                
            }
        }

        /// <summary>
        /// Creates a new scene and draws the section, then the stress surface, stress axes and
        /// total-stress isoline of totalPlaneDeform with the same 0, 0, 1 arguments and the setup's
        /// distance converter. Last, for EC2 stress limitation results, it adds the limit line. The
        /// component list is null when there is no total state, and that same list goes to all
        /// three stress presenters.
        /// </summary>
        private static Scene2D GetOverReinfSceneByCustomResult(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel, PlaneDeformation totalPlaneDeform, GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiExtended resOneCombiExtended, GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresent, double lcsRotation)
        {
            var reinfSectScene = Scene2D.Create();

            IList<IResultComponentBase> list = resOneCombiExtended == null || resOneCombiExtended.TotalState == null ?
                                                        null : resOneCombiExtended.TotalState.ListOfComponents;

            ReinfSectModelPresenter.PresentReinfSection(reinfSectModel, reinfSection,
                                                        reinfSectScene, setupPresent, lcsRotation, false, false, true,
                                                        false, null, null, 0.0, null);
            ReinforcedSectionStressesPresenter.PresentStressMall2D(
                                                        reinfSectModel, totalPlaneDeform, reinfSectScene, setupPresent,
                                                        lcsRotation, 0, 0, 1, list, true, setupPresent.DistanceUnitConv);
            ReinforcedSectionStressesPresenter.PresentStressAxes2D(
                                                        reinfSectModel, totalPlaneDeform, reinfSectScene, setupPresent,
                                                        lcsRotation, 0, 0, 1, list, true, setupPresent.DistanceUnitConv);

            // Unlike the two calls above, the isoline also takes reinfSection and gets false
            // instead of true for its flag.
            ReinforcedSectionStressesPresenter.PresentTotalStressIsoline2D(reinfSection,
                                                        reinfSectModel, totalPlaneDeform, reinfSectScene,
                                                        setupPresent, lcsRotation, 0, 0, 1, list, false,
                                                        setupPresent.DistanceUnitConv);

            // Only ResSLSStressLimitationOneCombiEC2 results get a limit line; any other result
            // type leaves the scene without one.
            if (resOneCombiExtended is ResSLSStressLimitationOneCombiEC2)
            {
                PresentSLSStressLimitationValue(reinfSectScene, reinfSection, reinfSectModel,
                    resOneCombiExtended as ResSLSStressLimitationOneCombiEC2, setupPresent, lcsRotation);
            }            

            return reinfSectScene;
        }

        /// <summary>
        /// Present the SLS Eurocode 2 Stress Limitation Value to scene.
        /// </summary>
        /// <param name="scene">
        /// Scene to which the stress limitation value is added.
        /// </param>
        /// <param name="reinfSection">
        /// Reinforcing section object contains all information for calculation.
        /// </param>
        /// <param name="reinfSectModel">
        /// Section Model of reinforcing section object.
        /// </param>
        /// <param name="result">
        /// Result of reinforcing section for present.
        /// </param>
        /// <param name="setupPresent">
        /// Setup Presenter of reinforcing section for present.
        /// </param>
        /// <param name="lcsRotation">
        /// Value of Rotate of Local Cordinate System of Reinforcing Section for Present.
        /// </param>
        private static void PresentSLSStressLimitationValue(Scene2D scene,
                                        IReinforcedSection reinfSection,
                                        IReinforcedSectModel reinfSectModel,
                                        ResSLSStressLimitationOneCombiEC2 result,
                                        SetupPresenter setupPresent,
                                        double lcsRotation)
        {
            // The check type picks one of three cases: steel constant, concrete layer (constant or
            // variable), or numeric variable concrete layer. The predicates match disjoint values,
            // and any other check type draws nothing. Each case finds the section component model
            // whose CompModelIDForMarkResCalc equals the Id of the decisive component in the total
            // state. It then draws an isoline at StressLimitation, labelled with the text from
            // ChangeUnitsAndCreateString.
            if(ChangeableStatusWithoutDecorations(result.TypeOfLimitStressCheck))
            {
                if(result.TotalState != null &&
                    result.TotalState.DecisiveSteelComponent != null)
                {
                    // No attribute filter here, unlike the concrete cases: the first model whose
                    // id matches is taken, and with no match the cast below yields null and the
                    // method ends.
                    var steelReinfLevel = reinfSectModel.SectCompModels.FirstOrDefault(
                                                                    z => z.CompModelIDForMarkResCalc ==
                                                                    result.TotalState.DecisiveSteelComponent.Id);

                    // The model's component must also be an ICssComponent, else nothing is drawn.
                    var steelComponent = steelReinfLevel?.CssComponent as ICssComponent;

                    if (steelComponent == null)
                        return;

                    // Label formatted with the current culture from the limit stress and
                    // ParEffectTaken.
                    string strValue = string.Format(CultureInfo.CurrentCulture, LangResourceClass.Resource.Protocol609,
                                                    ChangeUnitsAndCreateString(
                                                        result.StressLimitationState.StressLimitation,
                                                        result.StressLimitationState.ParEffectTaken));

                    // Steel isoline at the limit stress, given the factor StressLimitationUtils
                    // derives from LimitFactorType; the concrete cases pass no such factor.
                    var steelIsoLine = CIPresenterBinder.ConssRStressIsoLine2DPresenter(
                                                steelComponent,
                                                StressLimitationUtils.GetLimitFactor(result.StressLimitationState.LimitFactorType),
                                                setupPresent, lcsRotation,
                                                result.StressLimitationState.StressLimitation,
                                                strValue, null);

                    if (steelIsoLine == null)
                        return;

                    ISceneItem dummy_ = scene.Add(steelIsoLine);                    
                }
            }
            else if(ChangeableStatusWithDecorationIsolines(result.TypeOfLimitStressCheck))
            {
                if (result.TotalState != null &&
                    result.TotalState.DecisiveConcreteComponent != null)
                {
                    int componentId = result.TotalState.DecisiveConcreteComponent.Id;

                    // Only CONCRETE_LAYER models are matched, so a fiber or steel model carrying
                    // the same id is ignored.
                    var concReinfLevel = reinfSectModel.SectCompModels.FirstOrDefault(
                                                                    z => z.ModelAttribute == CssCompModelAttribute.CONCRETE_LAYER &&
                                                                    z.CompModelIDForMarkResCalc == componentId);

                    if (concReinfLevel == null)
                        return;

                    // Same label text as the steel case, but formatted here with the invariant
                    // culture.
                    string strValue = string.Format(CultureInfo.InvariantCulture, LangResourceClass.Resource.Protocol609,
                                                ChangeUnitsAndCreateString(
                                                    result.StressLimitationState.StressLimitation,
                                                    result.StressLimitationState.ParEffectTaken));

                    // The concrete layer isoline is given the setup's force converter.
                    var concIsoLine = CIPresenterBinder.ConssConcreteStressIsoLine2DPresenter(
                                            concReinfLevel, setupPresent, lcsRotation,
                                            result.StressLimitationState.StressLimitation,                                            
                                            strValue,
                                            null, 
                                            setupPresent.ForceConverter);

                    if (concIsoLine == null)
                        return;

                    ISceneItem dummy_ = scene.Add(concIsoLine);
                }                
            }
            else if (ChangeableStatusWithNumValueForces(result.TypeOfLimitStressCheck)
                     && result.TotalState != null
                     && result.TotalState.DecisiveConcreteNumComponent != null)
            {
                // Numeric variable case: its null checks are in the else-if condition, so a
                // missing total state or decisive numeric component simply ends the method.
                int componentId = result.TotalState.DecisiveConcreteNumComponent.Id;

                // Matched among CONCRETE_FIBER models only, by the decisive numeric component's
                // id.
                var concReinfLevel = reinfSectModel.SectCompModels.FirstOrDefault(
                                                                    z => z.ModelAttribute == CssCompModelAttribute.CONCRETE_FIBER &&
                                                                    z.CompModelIDForMarkResCalc == componentId);

                if (concReinfLevel == null)
                    return;

                // Label formatted with the current UI culture.
                string strValue = string.Format(CultureInfo.CurrentUICulture, LangResourceClass.Resource.Protocol609,
                                                            ChangeUnitsAndCreateString(
                                                                result.StressLimitationState.StressLimitation,
                                                                result.StressLimitationState.ParEffectTaken));

                // Unlike the layer case, this isoline is given the setup's stress converter.
                var concIsoLine = CIPresenterBinder.ConssConcreteStressIsoLine2DPresenter(
                                                            concReinfLevel, setupPresent,
                                                            lcsRotation,
                                                            result.StressLimitationState.StressLimitation,
                                                            strValue,
                                                            null,
                                                            setupPresent.StressConverter);

                if (concIsoLine != null)
                {
                    ISceneItem dummy_ = scene.Add(concIsoLine);
                }
            }            
        }

        /// <summary>
        /// True for the constant and variable concrete layer checks, both drawn from a
        /// CONCRETE_LAYER model.
        /// </summary>
        private static bool ChangeableStatusWithDecorationIsolines(TypeSLSLimitStressCheck typeSLSLimitStressCheck)
        {
            return typeSLSLimitStressCheck == TypeSLSLimitStressCheck.ConcreteConstLocalStressLayerSLS ||
                                                typeSLSLimitStressCheck == TypeSLSLimitStressCheck.ConcreteVarLocalStressLayerSLS;
        }
        /// <summary>
        /// True only for the numeric variable layer check, which is drawn from a CONCRETE_FIBER
        /// model.
        /// </summary>
        private static bool ChangeableStatusWithNumValueForces(TypeSLSLimitStressCheck typeSLSLimitStressCheck)
        {
            return typeSLSLimitStressCheck == TypeSLSLimitStressCheck.ConcreteVarNumericLocalStressLayerSLS;
        }

        /// <summary>
        /// True only for the steel constant check, the first case PresentSLSStressLimitationValue
        /// tests.
        /// </summary>
        private static bool ChangeableStatusWithoutDecorations(TypeSLSLimitStressCheck typeSLSLimitStressCheck)
        {
            return typeSLSLimitStressCheck == TypeSLSLimitStressCheck.SteelConstLocalStressLayerSLS;
        }

        /// <summary>
        /// Builds the limit label from seven pieces joined by the ToStr extension: converted
        /// valForces, the OR text, a converted 1.0 with Protocol69 as parameter, the Protocol1209
        /// text, converted valPar, OR again, and another converted 1.0 with Protocol69. Each
        /// Convert result is cast to string, so a non-string result would throw
        /// InvalidCastException.
        /// </summary>
        private static string ChangeUnitsAndCreateString(double valForces, double valPar)
        {
            // A new StressConverter is created on each call; the setup's stress converter is not
            // used for the label.
            var currStressConvertor = new StressConverter();

            return new string[]
            {
                (string)currStressConvertor.Convert(valForces, typeof(double), null, null),
                LangResourceClass.Resource.OR,
                (string)currStressConvertor.Convert(1.0, typeof(string), LangResourceClass.Resource.Protocol69, null),
                LangResourceClass.Resource.Protocol1209,
                (string)currStressConvertor.Convert(valPar, typeof(double), null, null),
                LangResourceClass.Resource.OR,
                (string)currStressConvertor.Convert(1.0, typeof(double), LangResourceClass.Resource.Protocol69, null)
            }.ToStr();
        }
    }
}
