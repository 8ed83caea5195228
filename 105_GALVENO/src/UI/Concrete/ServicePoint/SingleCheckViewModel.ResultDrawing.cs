/*
 * Command handlers for the result drawing of the selected check section: each one changes a value
 * in Project.ResultPresentationSetting and then refreshes what is shown. Most of them unbox the
 * command parameter, store it or step a numeric setting within fixed limits, and then call
 * UpdateViewConcreteResult with the selected section's ReinfSection. The redraw only runs when
 * both project and SelectedSingleCheckSection are non-null, but in most handlers the setting is
 * written before that check. Handlers that change which result is chosen call UpdateAllResults
 * instead; those whose change affects which tab applies also call MakeVisibilityActTab. The ULS
 * angle commands share ActSelectedResULSCheckResponse and branch on ControlerState to decide
 * between a full refresh and a single-result preview.
 */
using System;
using System.Linq;
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.Concrete.ReinforcedSection.Exceptions;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Answers;
using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.Concrete.ReinforcedSectionTypes.ParameterAnalysis;
using GALVENO.ServiceTypes.Concrete.ReinforcedSectionTypes.Results;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.ServicePoint.Common;
using GALVENO.UI.ServicePoint.Common.AnswerProvider;
using CI.DataModel;
using GALVENO.Diagnostics;
using GALVENO.Extensions;
using CI.Geometry2D;
using GALVENO.ReinfSectPresenter.Concrete.ReinforcedSection.AddData;
using GALVENO.ReinfSectPresenter.Concrete.ReinforcedSection.Calculate;
using GALVENO.ReinfSectResultsPresenter.Concrete.ReinforcedSection.AddData;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.View.ChangeSection;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomPanels;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Analysis;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Crosssection;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.CrsStrain;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.CrsStress;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Crw;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigueFactors;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigueStress;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigTimesFactor;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Information;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mcr;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrd;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrg;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrsl;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Msl;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Plots;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Skf;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Sls;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.StressStrain;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.TimeAxis;
using GALVENO.UI.Common;
using Prism.Regions;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.AddData;
using GALVENO.UI.Services.ServicesCalculation;
using static GALVENO.UI.Concrete.ServicePoint.ViewModel.SingleCheckViewModelOperations;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region InternalCommand

        #region DiagramScript

        /// <summary>
        /// Steps the concrete strain scale down by 0.1, floored at 0.1 so it never reaches zero;
        /// for example 0.15 gives max(0.05, 0.1) = 0.1.
        /// </summary>
        private void RelevationStrainMinusConcr(object obj)
        {
            Project.ResultPresentationSetting.RelevationStrainConcr = Math.Max(Project.ResultPresentationSetting.RelevationStrainConcr - 0.1, 0.1);
            // The reinforcement and tendon strain scales are set to the new concrete value, so all
            // three match after this command; note this writes RelevationStrainTendon, while the
            // tendon plus and minus commands change RelevationStrainTendonInit.
            Project.ResultPresentationSetting.RelevationStrainReinf = Project.ResultPresentationSetting.RelevationStrainConcr;
            Project.ResultPresentationSetting.RelevationStrainTendon = Project.ResultPresentationSetting.RelevationStrainConcr;

            // When no section is selected the new value is still kept; only the redraw is skipped.
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Raises the reinforcement strain scale by 0.1, capped at 5; for example 4.95 becomes
        /// min(5.05, 5) = 5, and later presses leave it at 5 but still redraw.
        /// </summary>
        private void RelevationStrainPlusReinf(object obj)
        {
            Project.ResultPresentationSetting.RelevationStrainReinf = Math.Min(Project.ResultPresentationSetting.RelevationStrainReinf + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the reinforcement strain scale by 0.1, floored at 0.1; unlike the concrete minus
        /// command it changes no other scale.
        /// </summary>
        private void RelevationStrainMinusReinf(object obj)
        {
            Project.ResultPresentationSetting.RelevationStrainReinf = Math.Max(Project.ResultPresentationSetting.RelevationStrainReinf - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Steps RelevationStrainTendonInit up by 0.1 within the same range of 0.1 to 5 used by the
        /// other strain scales.
        /// </summary>
        private void RelevationStrainPlusTendon(object obj)
        {
            Project.ResultPresentationSetting.RelevationStrainTendonInit = Math.Min(Project.ResultPresentationSetting.RelevationStrainTendonInit + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Steps RelevationStrainTendonInit down by 0.1, floored at 0.1; for example 0.12 gives
        /// max(0.02, 0.1) = 0.1.
        /// </summary>
        private void RelevationStrainMinusTendon(object obj)
        {
            Project.ResultPresentationSetting.RelevationStrainTendonInit = Math.Max(Project.ResultPresentationSetting.RelevationStrainTendonInit - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stress scales use the same 0.1 step and range of 0.1 to 5 as the strain scales, with one
        /// separate property each for concrete, reinforcement and tendons.
        /// </summary>
        private void RelevationStressPlusConcr(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressConcr = Math.Min(Project.ResultPresentationSetting.RelevationStressConcr + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the concrete stress scale, floored at 0.1.
        /// </summary>
        private void RelevationStressMinusConcr(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressConcr = Math.Max(Project.ResultPresentationSetting.RelevationStressConcr - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Raises the reinforcement stress scale, capped at 5.
        /// </summary>
        private void RelevationStressPlusReinf(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressReinf = Math.Min(Project.ResultPresentationSetting.RelevationStressReinf + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the reinforcement stress scale, floored at 0.1.
        /// </summary>
        private void RelevationStressMinusReinf(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressReinf = Math.Max(Project.ResultPresentationSetting.RelevationStressReinf - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Raises the tendon stress scale, capped at 5; this is a separate property from the tendon
        /// strain scales.
        /// </summary>
        private void RelevationStressPlusTendon(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressTendon = Math.Min(Project.ResultPresentationSetting.RelevationStressTendon + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the tendon stress scale, floored at 0.1.
        /// </summary>
        private void RelevationStressMinusTendon(object obj)
        {
            Project.ResultPresentationSetting.RelevationStressTendon = Math.Max(Project.ResultPresentationSetting.RelevationStressTendon - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The dimension-line toggles unbox the parameter straight to bool, so the bound control
        /// must pass a boxed bool; a null or non-bool parameter makes the cast throw before
        /// anything is stored.
        /// </summary>
        private void OnOffDimLinesCss(object obj)
        {
            Project.ResultPresentationSetting.PresentCrossSectionDimLine = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the flag for dimension lines of the compressed concrete point and redraws.
        /// </summary>
        private void OnOffDimLinesPressConcr(object obj)
        {
            Project.ResultPresentationSetting.PresentPressConcretePointDimLine = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the flag for dimension lines of the stress-strain cut and redraws.
        /// </summary>
        private void OnOffDimLinesStresStrainCut(object obj)
        {
            Project.ResultPresentationSetting.PresentStressStrainCutDimLine = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether dimension lines show their unit and redraws.
        /// </summary>
        private void OnOffUnitDimeLines(object obj)
        {
            Project.ResultPresentationSetting.ShowDimLineUnit = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The marker size for extreme points steps by 0.1 within 0.1 to 10, a higher cap than the
        /// 5 used by the scale factors; for example 9.95 becomes 10.
        /// </summary>
        private void ExtremePointMarkPlus(object obj)
        {
            Project.ResultPresentationSetting.SizeMarkExtremePoints = Math.Min(Project.ResultPresentationSetting.SizeMarkExtremePoints + 0.1, 10);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the marker size, floored at 0.1.
        /// </summary>
        private void ExtremePointMarkMinus(object obj)
        {
            Project.ResultPresentationSetting.SizeMarkExtremePoints = Math.Max(Project.ResultPresentationSetting.SizeMarkExtremePoints - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The parameter is not read; this only redraws the section with whatever the presentation
        /// settings hold at the time.
        /// </summary>
        private void ChangeMarkExtremeConcreteFibre(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The parameter is not read; this only redraws with the current settings.
        /// </summary>
        private void ChangeMarkExtremeReinforcementBar(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The parameter must be a boxed DepictConcretePoint value; any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        private void ChangeTypeDepictConcreteFibre(object obj)
        {
            var typeDepict = (DepictConcretePoint)obj;

            Project.ResultPresentationSetting.DepictConcretePointsInCss = typeDepict;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether reinforcement bars are drawn in the cross-section and redraws.
        /// </summary>
        private void OnOffDepictReinfBars(object obj)
        {
            Project.ResultPresentationSetting.DepictReinfBarsInCss = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether tendons are drawn in the cross-section and redraws.
        /// </summary>
        private void OnOffDepictTendon(object obj)
        {
            Project.ResultPresentationSetting.DepictTendonsInCss = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Reads the stored project results for the selected section through an explicit cast to
        /// IModelItem; the prev and next angle commands search their ULS responses in what this
        /// returns.
        /// </summary>
        public IResultInSectionProvider GetResultsInCurrectSection()
        {
            return Project.ProjectResults.GetResultsInSection((IModelItem)SelectedSingleCheckSection, false);
        }

        /// <summary>
        /// Eccentricity and standard diagrams are kept as opposites: storing one flag writes its
        /// negation to the other, then the section is redrawn and MakeVisibilityActTab re-evaluates
        /// the tabs.
        /// </summary>
        private void OnOffDrawEccDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawEccDiagram = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                // The partner flag is only flipped inside the check, so with no section selected
                // only DrawEccDiagram changes.
                Project.ResultPresentationSetting.DrawStandardDiagram = !Project.ResultPresentationSetting.DrawEccDiagram;
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                MakeVisibilityActTab();
            }
        }

        /// <summary>
        /// Mirror of OnOffDrawEccDiagram: DrawEccDiagram becomes the negation of the stored
        /// standard flag, again only when a section is selected.
        /// </summary>
        private void OnOffDrawStandardDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawStandardDiagram = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                Project.ResultPresentationSetting.DrawEccDiagram = !Project.ResultPresentationSetting.DrawStandardDiagram;
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                MakeVisibilityActTab();
            }
        }

        /// <summary>
        /// The parameter is not read; this only redraws with the current settings.
        /// </summary>
        private void SetCheckDiagramColor(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// A change of result type goes through UpdateAllResults rather than a single-section
        /// redraw, and UpdateRibbonAndButtons then refreshes the ribbon and buttons for the new
        /// state.
        /// </summary>
        private void SetCheckDiagramTypeResult(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateAllResults();
                UpdateRibbonAndButtons();
            }
        }

        /// <summary>
        /// Stores the MyMz diagram flag and redraws.
        /// </summary>
        private void OnOffDrawMyMzDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawMyMzDiagram = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the NM diagram flag and redraws.
        /// </summary>
        private void OnOffDrawNMDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawNMDiagram = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether the external load point is shown and redraws.
        /// </summary>
        private void OnOffShowExternalLoadPoint(object obj)
        {
            Project.ResultPresentationSetting.ShowExternalLoadPoint = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether the ultimate load point is shown and redraws.
        /// </summary>
        private void OnOffShowUltimateLoadPoint(object obj)
        {
            Project.ResultPresentationSetting.ShowUltimateLoadPoint = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the NMy diagram flag and redraws.
        /// </summary>
        private void OnOffDrawNMyDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawNMyDiagram = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the NMz diagram flag and redraws.
        /// </summary>
        private void OnOffDrawNMzDiagram(object obj)
        {
            Project.ResultPresentationSetting.DrawNMzDiagram = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores the ShowPointFc flag and redraws; the three handlers below do the same for
        /// ShowPointFrc, ShowPointFrt and ShowPointFtt.
        /// </summary>
        private void OnOffCenterGravityFc(object obj)
        {
            Project.ResultPresentationSetting.ShowPointFc = (bool) obj;
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        private void OnOffCenterGravityFrc(object obj)
        {
            Project.ResultPresentationSetting.ShowPointFrc = (bool)obj;
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        private void OnOffCenterGravityFrt(object obj)
        {
            Project.ResultPresentationSetting.ShowPointFrt = (bool) obj;
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        private void OnOffCenterGravityFtt(object obj)
        {
            Project.ResultPresentationSetting.ShowPointFtt = (bool) obj;
            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Keeps two settings in step: the bool flag and the hatch mode, where true maps to
        /// PressConcrete.StrainsHatch and false to PressConcrete.NoHatch.
        /// </summary>
        private void OnOffPressureConcreteArea(object obj)
        {
            Project.ResultPresentationSetting.SetHatchStrainConcr = (bool)obj;
            Project.ResultPresentationSetting.HatchConcretePressArea = (bool) obj? PressConcrete.StrainsHatch : PressConcrete.NoHatch;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Showing extreme concrete points also chooses the marker: true gives MarkShapePoints.Star
        /// and false gives NoMark.
        /// </summary>
        private void OnOffShowExtremeConcretePoint(object obj)
        {
            Project.ResultPresentationSetting.ShowExtremeConcretePoint = (bool) obj;
            Project.ResultPresentationSetting.MarkExtremeConcretePoint = (bool) obj? MarkShapePoints.Star : MarkShapePoints.NoMark;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Extreme reinforcement bars use MarkShapePoints.Circle when shown and NoMark otherwise.
        /// </summary>
        private void OnOffShowExtremeReinfBarPoint(object obj)
        {
            Project.ResultPresentationSetting.ShowExtremeReinfBarPoint = (bool)obj;
            Project.ResultPresentationSetting.MarkExtremeReinfBar = (bool)obj ? MarkShapePoints.Circle : MarkShapePoints.NoMark;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Extreme tendon points also use MarkShapePoints.Circle when shown.
        /// </summary>
        private void OnOffShowExtremeTendonPoint(object obj)
        {
            Project.ResultPresentationSetting.ShowExtremeTendonPoint = (bool)obj;
            Project.ResultPresentationSetting.MarkExtremeTendon = (bool)obj ? MarkShapePoints.Circle : MarkShapePoints.NoMark;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Label toggles only store their flag and redraw; unlike the show toggles above, they set
        /// no marker shape.
        /// </summary>
        private void OnOffLabelExtremeConcretePoint(object obj)
        {
            Project.ResultPresentationSetting.LabelExtremeConcretePoint = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether the extreme reinforcement bar point is labelled and redraws.
        /// </summary>
        private void OnOffLabelExtremeReinfBarPoint(object obj)
        {
            Project.ResultPresentationSetting.LabelExtremeReinfBarPoint = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether the extreme tendon point is labelled and redraws.
        /// </summary>
        private void OnOffLabelExtremeTendonPoint(object obj)
        {
            Project.ResultPresentationSetting.LabelExtremeTendonPoint = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Short-term and long-term stiffness are exclusive: after this, ShowStiffnessLong is the
        /// negation of ShowStiffnessShort. Both are written before the check; the redraw and the
        /// tab visibility update run only with a section selected.
        /// </summary>
        private void OnOffShortStiffness(object obj)
        {
            Project.ResultPresentationSetting.ShowStiffnessShort = (bool) obj;
            Project.ResultPresentationSetting.ShowStiffnessLong =
                !Project.ResultPresentationSetting.ShowStiffnessShort;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                MakeVisibilityActTab();
            }
        }

        /// <summary>
        /// The chosen ULS response is cleared before the full refresh, since prev and next found it
        /// using the previous ActualResultCombi.
        /// </summary>
        private void SetActualResultCombi(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                ActSelectedResULSCheckResponse = null;

                UpdateAllResults();

                MakeVisibilityActTab();
            }
        }

        /// <summary>
        /// Unlike SetActualResultCombi, this keeps the chosen ULS response as it is.
        /// </summary>
        private void SetActualFatigueCombi(object obj) {
            if(project != null && SelectedSingleCheckSection != null) {
                UpdateAllResults();

                MakeVisibilityActTab();
            }
        }


        /// <summary>
        /// Refreshes only the time-axis scene. It looks up the view registered as
        /// "TimeAxisDataPresenter" in the Prism region "MainRegion" and takes the DataContext of
        /// that UserControl; the parameter is not read.
        /// </summary>
        internal void SetTimeAxisPointType(object obj) {
            if (project != null && SelectedSingleCheckSection != null) {
                TimeAxisDataAdvanced timeAxisDataContext = (RegionManager.Regions["MainRegion"].GetView("TimeAxisDataPresenter") as System.Windows.Controls.UserControl).DataContext as TimeAxisDataAdvanced;

                // If that DataContext is not a TimeAxisDataAdvanced, the as-cast gives null and
                // nothing is refreshed.
                if (timeAxisDataContext != null)
                {
                    timeAxisDataContext.RefreshScene();
                }
            }
        }

        /// <summary>
        /// Mirror of OnOffShortStiffness: ShowStiffnessShort becomes the negation of the stored
        /// long-term flag.
        /// </summary>
        private void OnOffLongStiffness(object obj)
        {
            Project.ResultPresentationSetting.ShowStiffnessLong = (bool) obj;
            Project.ResultPresentationSetting.ShowStiffnessShort =
                !Project.ResultPresentationSetting.ShowStiffnessLong;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                MakeVisibilityActTab();
            }
        }

        /// <summary>
        /// The uncracked and cracked pair is exclusive like the short and long pair, but a change
        /// triggers UpdateAllResults instead of a section redraw and does not update tab
        /// visibility.
        /// </summary>
        private void OnOffUnCrackedStiffness(object obj)
        {
            Project.ResultPresentationSetting.ShowStiffnessUnCracked = (bool) obj;
            Project.ResultPresentationSetting.ShowStiffnessCracked =
                !Project.ResultPresentationSetting.ShowStiffnessUnCracked;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateAllResults();
            }
        }

        /// <summary>
        /// Mirror of OnOffUnCrackedStiffness: ShowStiffnessUnCracked becomes the negation of the
        /// stored cracked flag.
        /// </summary>
        private void OnOffCrackedStiffness(object obj)
        {
            Project.ResultPresentationSetting.ShowStiffnessCracked = (bool) obj;
            Project.ResultPresentationSetting.ShowStiffnessUnCracked =
                !Project.ResultPresentationSetting.ShowStiffnessCracked;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateAllResults();
            }
        }

        /// <summary>
        /// Stores whether curved points are drawn on the diagram and redraws.
        /// </summary>
        private void OnOffDrawCurvedPointsOnDiamgram(object obj)
        {
            Project.ResultPresentationSetting.DrawCurvedPointsOnDiamgram = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The number of curved points is an integer from 0 to 20. Once it is 20 the outer check
        /// skips both the write and the redraw; the Math.Min below is a second bound.
        /// </summary>
        private void IncreaseNumberCurvedPoints(object obj)
        {
            if (Project.ResultPresentationSetting.NumberCurvedPointsOnDigram < 20) {
                Project.ResultPresentationSetting.NumberCurvedPointsOnDigram = Math.Min(Project.ResultPresentationSetting.NumberCurvedPointsOnDigram + 1, 20);

                if (project != null && SelectedSingleCheckSection != null) {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Lower counterpart with a floor of 0; at 0 the command does nothing, not even a redraw.
        /// </summary>
        private void DecreaseNumberCurvedPoints(object obj)
        {
            if (Project.ResultPresentationSetting.NumberCurvedPointsOnDigram > 0)
            {
                Project.ResultPresentationSetting.NumberCurvedPointsOnDigram = Math.Max(Project.ResultPresentationSetting.NumberCurvedPointsOnDigram - 1, 0);

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// The parameter is not read; this only redraws with the current settings.
        /// </summary>
        private void ChangeUserSettingGridID(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The horizontal diagram ratio grows by 0.1 up to 1.0. IsLesser(1.0) decides whether
        /// anything happens, so at the cap the command neither writes nor redraws; for example 0.95
        /// becomes min(1.05, 1.0) = 1.0.
        /// </summary>
        private void ScaleXDiagramPlus(object obj)
        {
            if (Project.ResultPresentationSetting.RatioXDiagram.IsLesser(1.0)) {
                Project.ResultPresentationSetting.RatioXDiagram = Math.Min(Project.ResultPresentationSetting.RatioXDiagram + 0.1, 1.0);

                if (project != null && SelectedSingleCheckSection != null) {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Shrinks the horizontal ratio by 0.1 down to 0.1, gated by IsGreater(0.1); for example
        /// 0.15 becomes max(0.05, 0.1) = 0.1.
        /// </summary>
        private void ScaleXDiagramMinus(object obj)
        {
            if (Project.ResultPresentationSetting.RatioXDiagram.IsGreater(0.1)) {
                Project.ResultPresentationSetting.RatioXDiagram = Math.Max(Project.ResultPresentationSetting.RatioXDiagram - 0.1, 0.1);

                if (project != null && SelectedSingleCheckSection != null) {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Same stepping as ScaleXDiagramPlus, applied to the vertical ratio.
        /// </summary>
        private void ScaleYDiagramPlus(object obj)
        {
            if (Project.ResultPresentationSetting.RatioYDiagram.IsLesser(1.0))
            {
                Project.ResultPresentationSetting.RatioYDiagram = Math.Min(Project.ResultPresentationSetting.RatioYDiagram + 0.1, 1.0);

                if (project != null && SelectedSingleCheckSection != null) {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Same stepping as ScaleXDiagramMinus, applied to the vertical ratio.
        /// </summary>
        private void ScaleYDiagramMinus(object obj)
        {
            if (Project.ResultPresentationSetting.RatioYDiagram.IsGreater(0.1)) {
                Project.ResultPresentationSetting.RatioYDiagram = Math.Max(Project.ResultPresentationSetting.RatioYDiagram - 0.1, 0.1);

                if (project != null && SelectedSingleCheckSection != null) {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// SetDefaultRatioDiagram resets the ratios, and the redraw follows only the usual project
        /// and section check, without the limit checks of the step commands.
        /// </summary>
        private void ScaleDiagramDefault(object obj)
        {
            Project.ResultPresentationSetting.SetDefaultRatioDiagram();

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Acts as a switch that cannot be turned off: a false parameter puts ShowCrackInGround
        /// back to true without redrawing, while true stores it and redraws. MakeVisibilityActTab
        /// runs in both cases and, unlike in most handlers here, outside the project and section
        /// check.
        /// </summary>
        private void OnOffCracksInGround(object obj)
        {
            if ((bool)obj == false)
            {
                Project.ResultPresentationSetting.ShowCrackInGround = true;
            }
            else
            {
                Project.ResultPresentationSetting.ShowCrackInGround = (bool)obj;

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }

            MakeVisibilityActTab();
        }

        /// <summary>
        /// The crack scale steps by 0.1 within 0.1 to 5, like the strain and stress scales.
        /// </summary>
        private void RelevationCracksPlus(object obj)
        {
            Project.ResultPresentationSetting.RelevationCracks = Math.Min(Project.ResultPresentationSetting.RelevationCracks + 0.1, 5);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Lowers the crack scale, floored at 0.1.
        /// </summary>
        private void RelevationCracksMinus(object obj)
        {
            Project.ResultPresentationSetting.RelevationCracks = Math.Max(Project.ResultPresentationSetting.RelevationCracks - 0.1, 0.1);

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Clearing ActSelectedResULSCheckResponse drops any angle picked with CheckAnglePrev or
        /// CheckAngleNext. In the AllResults state all results are refreshed; in any other state
        /// the section is redrawn and PresentSingleResultPreview is given the cleared, null
        /// response.
        /// </summary>
        private void ExtremeCheckAngle(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                ActSelectedResULSCheckResponse = null;

                if (ControlerState == ConcServicePresentStateEnum.AllResults)
                {
                    UpdateAllResults();
                }
                else
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                    PresentSingleResultPreview(ActSelectedResULSCheckResponse);
                }
            }
        }

        /// <summary>
        /// Moves to the previous ULS response for the current ActualResultCombi among the selected
        /// section's results. The lookup is the same in both branches, and only the refresh
        /// differs: AllResults refreshes everything, while any other state redraws the section and
        /// previews the response just found.
        /// </summary>
        private void CheckAnglePrev(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                if (ControlerState == ConcServicePresentStateEnum.AllResults)
                {
                    ActSelectedResULSCheckResponse = viewModelOperations.GetULSResponseResultPrev(GetResultsInCurrectSection(),
                        Project.ResultPresentationSetting.ActualResultCombi);
                    UpdateAllResults();
                }
                else
                {
                    ActSelectedResULSCheckResponse = viewModelOperations.GetULSResponseResultPrev(GetResultsInCurrectSection(),
                        Project.ResultPresentationSetting.ActualResultCombi);
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                    PresentSingleResultPreview(ActSelectedResULSCheckResponse);
                }
            }
        }

        /// <summary>
        /// Counterpart of CheckAnglePrev, using GetULSResponseResultNext with the same two refresh
        /// paths.
        /// </summary>
        private void CheckAngleNext(object obj)
        {
            if (project != null && SelectedSingleCheckSection != null)
            {
                if (ControlerState == ConcServicePresentStateEnum.AllResults)
                {
                    ActSelectedResULSCheckResponse = viewModelOperations.GetULSResponseResultNext(GetResultsInCurrectSection(),
                        Project.ResultPresentationSetting.ActualResultCombi);
                    UpdateAllResults();
                }
                else
                {
                    ActSelectedResULSCheckResponse = viewModelOperations.GetULSResponseResultNext(GetResultsInCurrectSection(),
                        Project.ResultPresentationSetting.ActualResultCombi);
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                    PresentSingleResultPreview(ActSelectedResULSCheckResponse);
                }
            }
        }

        /// <summary>
        /// Stores whether concrete stress-strain results are shown and redraws.
        /// </summary>
        private void OnOffShowStressResultStateResult(object obj)
        {
            Project.ResultPresentationSetting.ShowStressStrainConcrResult = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether initial concrete stress-strain values are shown and redraws.
        /// </summary>
        private void OnOffShowStressResultStateInitial(object obj)
        {
            Project.ResultPresentationSetting.ShowStressStrainConcrInitials = (bool)obj;

            if (project != null && SelectedSingleCheckSection != null) {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        private void OnOffShowStressResultStateTotal(object obj)
        {
            Project.ResultPresentationSetting.ShowStressStrainConcrTotal = true;
        }

        /// <summary>
        /// The model label toggles store their flag and redraw; there is one each for reinforcement
        /// bars, stirrups, tendons and tendon ducts.
        /// </summary>
        private void OnOffModelLabelReinfBar(object obj)
        {
            Project.ResultPresentationSetting.LabelReinfBarInModel = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether stirrups are labelled in the model and redraws.
        /// </summary>
        private void OnOffModelLabelStirrup(object obj)
        {
            Project.ResultPresentationSetting.LabelStirrupInModel = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether tendons are labelled in the model and redraws.
        /// </summary>
        private void OnOffModelLabelTendon(object obj)
        {
            Project.ResultPresentationSetting.LabelTendonInModel = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Stores whether tendon ducts are labelled in the model and redraws.
        /// </summary>
        private void OnOffModelLabelTendonDuct(object obj)
        {
            Project.ResultPresentationSetting.LabelTendonDuctInModel = (bool) obj;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// The four MNKappa point sets Mr, Mc, Ms and Mu act as a radio group. A true parameter
        /// turns this one on and the other three off, then redraws; a false parameter keeps this
        /// one on without a redraw, so unchecking the active choice leaves it selected.
        /// </summary>
        private void OnOffMNKappaPointMr(object obj)
        {
            if ((bool)obj == false)
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMr = true;
            }
            else
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMr = (bool)obj;
                Project.ResultPresentationSetting.DrawMNKappaPointsMc = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMs = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMu = false;

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Mc member of the same group: selecting it clears Mr, Ms and Mu.
        /// </summary>
        private void OnOffMNKappaPointMc(object obj)
        {
            if ((bool)obj == false)
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMc = true;
            }
            else
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMc = (bool)obj;
                Project.ResultPresentationSetting.DrawMNKappaPointsMr = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMs = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMu = false;

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Ms member of the same group: selecting it clears Mr, Mc and Mu.
        /// </summary>
        private void OnOffMNKappaPointMs(object obj)
        {
            if ((bool)obj == false)
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMs = true;
            }
            else
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMs = (bool)obj;
                Project.ResultPresentationSetting.DrawMNKappaPointsMr = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMc = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMu = false;

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Mu member of the same group: selecting it clears Mr, Mc and Ms.
        /// </summary>
        private void OnOffMNKappaPointMu(object obj)
        {
            if ((bool)obj == false)
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMu = true;
            }
            else
            {
                Project.ResultPresentationSetting.DrawMNKappaPointsMu = (bool)obj;
                Project.ResultPresentationSetting.DrawMNKappaPointsMr = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMc = false;
                Project.ResultPresentationSetting.DrawMNKappaPointsMs = false;

                if (project != null && SelectedSingleCheckSection != null)
                {
                    UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                }
            }
        }

        /// <summary>
        /// Unlike the other toggles, a null parameter is ignored here; true selects
        /// CalculateDirection.ZY and false selects YZ.
        /// </summary>
        private void OnOffMNKappaDirectionY(object obj)
        {
            if (obj == null)
                return;

            Project.ResultPresentationSetting.DrawMNKappaDirection = (bool)obj ? CalculateDirection.ZY : CalculateDirection.YZ;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Mirror of OnOffMNKappaDirectionY: true selects YZ and false selects ZY, so a checked Y
        /// control and a checked Z control never ask for the same direction.
        /// </summary>
        private void OnOffMNKappaDirectionZ(object obj)
        {
            if (obj == null)
                return;

            Project.ResultPresentationSetting.DrawMNKappaDirection = (bool)obj ? CalculateDirection.YZ : CalculateDirection.ZY;

            if (project != null && SelectedSingleCheckSection != null)
            {
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>
        /// Redraws without the project and section check the command handlers use, so
        /// SelectedSingleCheckSection must already be set when this is called.
        /// </summary>
        internal void GridMNKappaScaleChange() {
            UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
        }
        #endregion

        #endregion
    }
}
