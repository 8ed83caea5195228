using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CI.ControlLibraryWpf;
using GALVENO.Analysis;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Ec2;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters;
using CI.DataModel;
using CI.FileFormat;
using CI.FileQuantity;
using CI.Mathematics;
using CI.Material;
using CI.MemberDataDB;
using CI.ProjectData;
using CI.ReinfDependent;
using CI.ReinforcedSection;
using GALVENO.Results;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services;
using GALVENO.Services.AnnexNationalConstants;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.CrCapacityForInteractionDiagram;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionModel.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.StressesCalculation;
using GALVENO.Services.Geometry;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Presenters.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using CI.Utility.Functions;
using Prism.Commands;
using Prism.Regions;
using Unity;
using GALVENO.ServiceTypes.CalculationControl;
using CI.SingleCheckProject;
using CrackWidthPresenter = GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.CrackWidthPresenter;
using CalculationControl = GALVENO.Concrete.Calculations.CalculationControl;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.Ec2
{
  /// <summary>
  /// Eurocode 2 form of SingleCheckViewModelOperations; all state comes through the base members
  /// except the cached calculation-setup view model field.
  /// </summary>
  public class SingleCheckViewModelOperationsEc2 : SingleCheckViewModelOperations
  {
    /// <summary>
    /// Holds no state of its own; the view model is passed to the base class, which exposes it
    /// through ViewModel, Project and the selected-section members.
    /// </summary>
    public SingleCheckViewModelOperationsEc2(SingleCheckViewModel singleCheckViewModel) : base(singleCheckViewModel)
    {
    }

    /// <summary>
    /// Computes the column (second-order) overall result of the selected section only when none is
    /// stored yet, so once a result exists this method does nothing; a fresh value needs the old
    /// result removed from the provider first.
    /// </summary>
    public override void RecalcSecondOrderEffectAfterChange()
    {
      ISingleCheckSection section = ViewModel.SelectedSingleCheckSection;
      // The result provider of the selected section; the calculated result is stored back into
      // this same provider on the last step.
      IResultInSectionProvider results = ViewModel.Project.ProjectResults.GetResultsInSection(section, true);
      IResultCheckBase currentColumnData = results.OfType<IResColumnsEc2Overall>().FirstOrDefault();
      if (currentColumnData == null)
      {
        // The calculator gets the code setup and concrete project data cast to their Eurocode
        // forms, the general project data and the model factory of this section.
        ColumnsEc2Overall overall = new ColumnsEc2Overall(ViewModel.Project.ConcreteSetup as IConcSetupECEN,
          ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteEc2,
          ViewModel.Project.ProjectData, ViewModel.GetModelFactory(section));
        // Requires the selected section to be an ISectionExtremeBase: the `as` casts here and on
        // the next line give null for another kind of section, and reading DesignMemberSpanIndex
        // from null would throw.
        object loadsInSection = CalculationControl.LoadsInSectionFactory.GetLoadsObject(section as ISectionExtremeBase);
        // The input uses the real reinforced section from GetRealReinfSection with the concrete
        // setup, together with the member's concrete data and the span, time-axis index and time
        // of the extreme.
        CalculationInputParam param = new CalculationInputParam(section.GetRealReinfSection(Project.ConcreteSetup), loadsInSection,
          section.CheckMember.GetAttribute<IConcreteMemberData>(), (section as ISectionExtremeBase).DesignMemberSpanIndex, (section as ISectionExtremeBase).DesignMemberTimeAxisIndex, (section as ISectionExtremeBase).Time);
        currentColumnData = overall.Calculate(param);
        // Storing the result lets GetColumnsResult find it on its second lookup instead of
        // calculating again.
        results.SetResult(currentColumnData);
      }
    }

    /// <summary>
    /// Same lazy pattern as RecalcSecondOrderEffectAfterChange, for the dimensioning forces of a
    /// two-way slab; it only calculates when no ResSlabDimForces is stored yet.
    /// </summary>
    public override void RecalculateDimForceTwoWaySlab()
    {
      ISingleCheckSection section = ViewModel.SelectedSingleCheckSection;
      IResultInSectionProvider results = ViewModel.Project.ProjectResults.GetResultsInSection(section, true);
      IResultCheckBase dimForce = results.OfType<ResSlabDimForces>().FirstOrDefault();
      if (dimForce == null)
      {
        // The combination type is fixed to ULSPersist_Transient_Earth, so only those combinations
        // feed the dimensioning forces.
        SlabDimForcesEC2 calc = new SlabDimForcesEC2(ViewModel.Project.ConcreteSetup as IConcSetupECEN,
          ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteEc2,
          ViewModel.Project.ProjectData, ViewModel.GetModelFactory(section), CombinationType.ULSPersist_Transient_Earth);
        object loadsInSection = CalculationControl.LoadsInSectionFactory.GetLoadsObject(section as ISectionExtremeBase);
        // Unlike the column calculation, this input takes section.ReinfSection as it stands rather
        // than GetRealReinfSection.
        CalculationInputParam param = new CalculationInputParam(section.ReinfSection, loadsInSection, 
          section.CheckMember.GetAttribute<IConcreteMemberData>(), (section as ISectionExtremeBase).DesignMemberSpanIndex, (section as ISectionExtremeBase).DesignMemberTimeAxisIndex, (section as ISectionExtremeBase).Time);
        dimForce = calc.Calculate(param);
        results.SetResult(dimForce);
      }
    }

    /// <summary>
    /// A null provider or a provider without an EC2 response result gives null; otherwise the
    /// result is narrowed to the check angle that the base GetActSelectedResCheckAngle gives for it
    /// under the requested combination mode.
    /// </summary>
    public override IResultCheckBase GetULSResponseResult(ISingleCheckSection section,
      IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        IResULSResponseEC2 resison = results.OfType<IResULSResponseEC2>().FirstOrDefault();
        if (resison != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, resison, actualResultCombi);
          // GetCombiResultAccAngle gets a nullable angle; how null is handled is up to the result
          // object.
          return resison.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Same pattern as GetULSResponseResult, for the EC2 interaction result.
    /// </summary>
    public override IResultCheckBase GetULSInteractionResult(ISingleCheckSection section,
      IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        IResULSInteractionEC2 result = results.OfType<IResULSInteractionEC2>().FirstOrDefault();
        if (result != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
          return result.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Same pattern for the capacity-diagram result; this looks up the concrete class
    /// ResULSDiagramCapacityEC2, not an interface.
    /// </summary>
    public override IResultCheckBase GetULSCapacityResult(ISingleCheckSection section,
      IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        ResULSDiagramCapacityEC2 result = results.OfType<ResULSDiagramCapacityEC2>().FirstOrDefault();
        if (result != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
          return result.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Same pattern for the EC2 shear result.
    /// </summary>
    public override IResultCheckBase GetULSShearResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        IResULSShearEC2 result = results.OfType<IResULSShearEC2>().FirstOrDefault();
        if (result != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
          return result.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Torsion is returned whole: no angle is read and actualResultCombi plays no part, so callers
    /// get the full result object.
    /// </summary>
    public override IResultCheckBase GetULSTorsionResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        return results.OfType<IResULSTorsionEC2>().FirstOrDefault();
      }
      return null;
    }

    /// <summary>
    /// Returns the whole lateral-shear result, not narrowed to an angle or a combination.
    /// </summary>
    public override IResultCheckBase GetULSLateralShearResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<IResULSCheckLateralShearECEN>().FirstOrDefault();
      }
      return null;
    }

    /// <summary>
    /// Picks the stiffness result for the scene, narrowed to the angle of the selected ULS
    /// combination and to a calculation type taken from the presentation settings.
    /// </summary>
    public override IResultCheckBase GetSLSStiffnessResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        IResSLSStiffnessEC2 result = results.OfType<IResSLSStiffnessEC2>().FirstOrDefault();
        if (result != null)
        {
          // The combination mode is fixed to OnlySelectedUlsCombination here, whatever mode the
          // caller uses elsewhere.
          double? checkAngle = GetActSelectedResCheckAngle(section, result, ActualResultCombi.OnlySelectedUlsCombination);
          // Long-term display selects the total stiffness, otherwise the initial one;
          // UpdateViewResultSLSStiffness sets ShowStiffnessLong from the SLS calculation type just
          // before calling this.
          CalculationType type = Project.ResultPresentationSetting.ShowStiffnessLong
            ? CalculationType.StiffnessTotal
            : CalculationType.StiffnessIni;
          // A staged section always uses the staged calculation type, overriding the long/short
          // choice made above; for example a staged section with ShowStiffnessLong true still gets
          // StiffnessStagedSection.
          if (section is IStagedSection)
            type = CalculationType.StiffnessStagedSection;

          return result.GetCombiAccAngle(checkAngle, type);
        }
      }
      return null;
    }

    /// <summary>
    /// The base document helper is given SelectedSingleCheckSection, not the section argument, so
    /// the document result follows the section selected in the view model.
    /// </summary>
    public override IResultCheckBase GetSLSStiffnessResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
    {
      return GetResultsForDocument<IResSLSStiffnessEC2>(SelectedSingleCheckSection, results);
    }

    /// <summary>
    /// Like the stiffness document result, it works on SelectedSingleCheckSection with the fatigue
    /// result type.
    /// </summary>
    public override IResultCheckBase GetFatigueResultsForDocument(ISingleCheckSection section, IResultInSectionProvider results)
    {
      return GetResultsForDocument<IResFatigueEC2>(SelectedSingleCheckSection, results);
    }

    /// <summary>
    /// The M-N-kappa result is narrowed by the check angle of the selected ULS combination and by
    /// the calculation type and direction that UpdateViewResultMNKappaDiagram derives from the
    /// settings.
    /// </summary>
    public override IResultCheckBase GetMNKappaDiagramResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results, CalculationType calcType, CalculatedDirection direction)
    {
      if (results != null)
      {
        IResMNKappaDiagramEC2 result = results.OfType<IResMNKappaDiagramEC2>().FirstOrDefault();
        if (result != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, result, ActualResultCombi.OnlySelectedUlsCombination);
          return result.GetCombiResultAccAngle(checkAngle, calcType, direction);
        }
      }
      return null;
    }

    /// <summary>
    /// Works on SelectedSingleCheckSection, as the other document getters do.
    /// </summary>
    public override IResultCheckBase GetMNKappaDiagramResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
    {
      return GetResultsForDocument<IResMNKappaDiagramEC2>(SelectedSingleCheckSection, results);
    }

    /// <summary>
    /// Works on SelectedSingleCheckSection with the concrete stress-limitation result class.
    /// </summary>
    public override IResultCheckBase GetSLSStressLimitationResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
    {
      return GetResultsForDocument<ResSLSStressLimitationEC2>(SelectedSingleCheckSection, results);
    }

    /// <summary>
    /// Picks the stress-limitation result for the scene: long-term display gives
    /// StressLimitationLong, otherwise StressLimitationShort, and a staged section always gives
    /// StressLimitationStagedSection.
    /// </summary>
    public override IResultCheckBase GetSLSStressLimitationResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        ResSLSStressLimitationEC2 resColaneEC2 = results.OfType<ResSLSStressLimitationEC2>().FirstOrDefault();
        if (resColaneEC2 != null)
        {
          // The angle is that of the selected ULS combination, as for the other SLS drawings.
          double? checkAngle = GetActSelectedResCheckAngle(section, resColaneEC2, ActualResultCombi.OnlySelectedUlsCombination);
          CalculationType type = Project.ResultPresentationSetting.ShowStiffnessLong
            ? CalculationType.StressLimitationLong
            : CalculationType.StressLimitationShort;
          if (section is IStagedSection)
            type = CalculationType.StressLimitationStagedSection;

          return resColaneEC2.GetCombiResultAccAngle(checkAngle, type);
        }
      }
      return null;
    }

    /// <summary>
    /// Works on SelectedSingleCheckSection with the EC2 crack-width result interface.
    /// </summary>
    public override IResultCheckBase GetSLSCrackWidthResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
    {
      return GetResultsForDocument<IResSLSCrackWidthEC2>(SelectedSingleCheckSection, results);
    }

    /// <summary>
    /// Picks the crack-width result for the scene: long-term display selects the total crack width,
    /// otherwise the quasi-permanent one, and a staged section overrides both with the staged type.
    /// </summary>
    public override IResultCheckBase GetSLSCrackWidthResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        IResSLSCrackWidthEC2 result = results.OfType<IResSLSCrackWidthEC2>().FirstOrDefault();
        if (result != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, result, ActualResultCombi.OnlySelectedUlsCombination);
          CalculationType type = Project.ResultPresentationSetting.ShowStiffnessLong
            ? CalculationType.CrackWidthTotal
            : CalculationType.CrackWidthQuasiPer;
          if (section is IStagedSection)
            type = CalculationType.CrackWidthStagedSection;

          return result.GetCombiResultAccAngle(checkAngle, type);
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the state-of-cross-section result used by the EN 1992-3 crack-width graphs; for an
    /// extreme it prefers the result stored on the extreme's underlying section and only falls back
    /// to the section's own results.
    /// </summary>
    private IResultCheckBase GetSLSCrackWidthResultForDrawing_1993(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        if (section is ISectionExtremeBase)
        {
          // For an extreme, its Section is the section whose results are searched first; a null
          // Section skips straight to the fallback on the final lookup.
          ISingleCheckSection basicSec = ((ISectionExtremeBase) section).Section;
          // This lookup passes false to GetResultsInSection, unlike the lazy calculations above
          // which pass true.
          IResultInSectionProvider baseResults = basicSec != null ? Project.ProjectResults.GetResultsInSection(basicSec, false) : null;
          // The `?.` gives null when there is no base provider, which then falls through to the
          // section's own results. Example: an extreme whose base section has a state result
          // returns that one even if the extreme has its own.
          ResStateOfCrossSection stateInBasic = baseResults?.OfType<ResStateOfCrossSection>().FirstOrDefault();
          if (stateInBasic != null)
          {
            return stateInBasic;
          }
        }

        return results.OfType<ResStateOfCrossSection>().FirstOrDefault();
      }
      return null;
    }

    /// <summary>
    /// Used as combiFilter when listing fatigue results, so only fatigue one-combination items are
    /// kept.
    /// </summary>
    private bool CombiFilter(IResOneCombiBase resOneCombiBase)
    {
      return resOneCombiBase is ResFatigueOneCombiEC2;
    }
    /// <summary>
    /// Used as combiFilter when listing the stress and strain responses inside a fatigue result, so
    /// only ULS response one-combination items are kept.
    /// </summary>
    private bool CombiFilterResponse(IResOneCombiBase resOneCombiBase)
    {
      return resOneCombiBase is IResULSResponseOneCombiEC2;
    }

    /// <summary>
    /// For a two-way slab section the fatigue result is narrowed around the currently selected
    /// combination, which is kept or replaced in ActSelectedResULSCheckResponse; for other sections
    /// GetResOneCombiBaseForScene chooses the combination. Returns null when the provider, the
    /// fatigue result or its combinations are missing.
    /// </summary>
    public override IResultCheckBase GetFatigueResults(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
    {
      if (results != null)
      {
        ResFatigueEC2 fatigueTwoWaySlab = results.OfType<ResFatigueEC2>().FirstOrDefault();
        if (fatigueTwoWaySlab != null)
        {
          if (fatigueTwoWaySlab != null && section.ReinfSection.TwoWaySlabSection())
          {
            var resListChecks = fatigueTwoWaySlab;
            if (resListChecks?.CombiResults is { } && resListChecks.CombiResults.Count > 0)
            {
              // Keeps the user's selection only when it belongs to this result's combinations;
              // otherwise the one with the largest CheckValue becomes selected. Example:
              // CheckValue 0.4, 0.9 and 0.7 select the 0.9 combination.
              if (ActSelectedResULSCheckResponse == null || !resListChecks.CombiResults.Contains(ActSelectedResULSCheckResponse))
              {
                ActSelectedResULSCheckResponse = resListChecks.CombiResults.MaxByOrDefault(c => c.CheckValue);
              }
              // The selected combination's CheckAngle sets the angle for all three lists below; a
              // selection that is not an IResOneCombiBase gives a null angle.
              double? checkAngle = (ActSelectedResULSCheckResponse as IResOneCombiBase)?.CheckAngle;
              // The fatigue combinations at that angle, filtered by CombiFilter, under the fatigue
              // loading-dispersion calculation and the ULSFatigue_EC combination type.
              ResListChecks resault = fatigueTwoWaySlab.GetCombiAccAngle(checkAngle,
                  CalculationType.LoadingDispersionULSFatigue,
                  CombinationType.ULSFatigue_EC,
                  combiFilter: CombiFilter) as
                ResListChecks;
              // When the selection is a ULS response item, it is replaced by the fatigue extreme
              // at the same angle, so later calls start from a fatigue combination; if that list
              // has no extreme the selection becomes null.
              if (ActSelectedResULSCheckResponse is IResULSResponseOneCombiEC2)
              {
                ActSelectedResULSCheckResponse = resault?.ExtremeCombi;
              }

              // Stress mode returns the extreme ULS response for ULSFatigue_EC combinations,
              // strain mode the one for ULSFatigue_EN1992_2 combinations, and any other mode the
              // fatigue extreme.
              if (actualResultCombi == ActualResultCombi.OnlySelectedStressCombination)
              {
                ResListChecks resStress = fatigueTwoWaySlab.GetCombiAccAngle(checkAngle, CalculationType.StressesTotal,
                  CombinationType.ULSFatigue_EC, combiFilter: CombiFilterResponse) as ResListChecks;
                return resStress?.ExtremeCombi;
              }
              else if (actualResultCombi == ActualResultCombi.OnlySelectedStrainCombination)
              {
                ResListChecks resStrain = fatigueTwoWaySlab.GetCombiAccAngle(checkAngle, CalculationType.StressesTotal,
                  CombinationType.ULSFatigue_EN1992_2, combiFilter: CombiFilterResponse) as ResListChecks;
                return resStrain?.ExtremeCombi;
              }
              else
                return resault?.ExtremeCombi;
            }
          }
          else
          {
            return GetResOneCombiBaseForScene(fatigueTwoWaySlab, section, actualResultCombi);
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Refreshes the extreme results for the interaction diagram first, then merges the capacity
    /// diagrams of all extremes of the selected section's case.
    /// </summary>
    public override IResultCheckBase GetULSSectionsCapacityResults(ISingleCheckSection selectedCheckSection)
    {
      ViewModel.UpdateExtremeResultsForInteractionDiagram();

      return GetULSSectionsCapacityResults(Project.ProjectResults.GetResultsInSectionCase(selectedCheckSection, false));
    }

    /// <summary>
    /// Works only on a provider that is a SectionResults; another provider, or extremes none of
    /// which has a capacity result, give null. Example: three extremes holding 4, 0 and 2 capacity
    /// combinations give a new result with 6 combinations.
    /// </summary>
    public static IResultCheckBase GetULSSectionsCapacityResults(IResultInSectionCaseProvider results)
    {
      var sectionResults = (results as SectionResults)?.SectionExtremeResults.Values;
      if (sectionResults == null)
        return null;

      var sectionExtremeResult = sectionResults.FirstOrDefault(x => x.Results.OfType<ResULSDiagramCapacityEC2>().Any());
      if (sectionExtremeResult == null)
        return null;

      // The merged result takes its CalculatorId from the first extreme that has a capacity
      // result, so it is attributed to the same calculator.
      var result = new ResULSDiagramCapacityEC2(sectionExtremeResult.Results.OfType<ResULSDiagramCapacityEC2>().FirstOrDefault().CalculatorId);

      // Combinations from every extreme are merged into one result. Extremes without a
      // ResULSDiagramCapacityEC2 are skipped.
      foreach (var extremeResultOverall in sectionResults)
      {
        var resultOverall = extremeResultOverall.Results.OfType<ResULSDiagramCapacityEC2>().FirstOrDefault();
        if (resultOverall != null)
          result.AddCombiResults(resultOverall.CombiResults);
      }
      return result;
    }

    public override IResultCheckBase GetStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResStateOfCrossSection>().FirstOrDefault();
      }
      return null;
    }

    public override IResultCheckBase GetCharacteristicsResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResCrossSectionCharacteristicsEC2>().FirstOrDefault();
      }
      return null;
    }

    public override IResultCheckBase GetLinearStressResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResLinearStress>().FirstOrDefault();
      }
      return null;
    }

    /// <summary>
    /// Only "ConcreteStrengthReduction" is collapsed; the other named cases and any unknown name
    /// are visible.
    /// </summary>
    public override Visibility CheckCodeVisibility(string name)
    {
      switch (name)
      {
        case "ConcreteStrengthReduction":
          return Visibility.Collapsed;
        case "OnOffCracksInGround":
          return Visibility.Visible;
        case "RibbonGroupStiffness":
          return Visibility.Visible;
        default:
          return Visibility.Visible;
      }
    }

    /// <summary>
    /// Reinforced-section data counts as valid for this code only when it is the EC2 form.
    /// </summary>
    internal override bool CheckCodeData(IReinfSectionData reinfSectionData)
    {
      return reinfSectionData is IReinfSectionDataEc2;
    }

    /// <summary>
    /// The control gets its view model both through its constructor and as DataContext; lcsRotation
    /// is handed to the view model.
    /// </summary>
    public override ObjectPresentationControl GetInputLoadBasicControl(double lcsRotation)
    {
      InputLoadBasicControlVM viewModel =
        new InputLoadBasicControlVM(SelectedSingleCheckSection, ViewModel, lcsRotation);
      InputLoadBasicControl loadControl = new InputLoadBasicControl(viewModel);
      loadControl.DataContext = viewModel;
      return loadControl;
    }

    /// <summary>
    /// Same construction as the basic load control, for two-way slab loads, without a rotation.
    /// </summary>
    public override ObjectPresentationControl GetInputLoadTwoWaySlabControl()
    {
      InputLoadTwoWaySlabControlVM viewModel =
        new InputLoadTwoWaySlabControlVM(SelectedSingleCheckSection, ViewModel);
      InputLoadTwoWaySlabControl loadControl = new InputLoadTwoWaySlabControl(viewModel);
      loadControl.DataContext = viewModel;
      return loadControl;
    }

    /// <summary>
    /// The staged-section load control also needs the owning view model and the model factory of
    /// the selected section.
    /// </summary>
    public override ObjectPresentationControl GetInputLoadStagedControl(double lcsRotation)
    {
      InputLoadStagedSectionExtremeControlVM viewModel =
        new InputLoadStagedSectionExtremeControlVM(SelectedSingleCheckSection, ViewModel, lcsRotation);
      InputLoadStagedSectionExtremeControl loadControl =
        new InputLoadStagedSectionExtremeControl(viewModel, ViewModel,
          ViewModel.GetModelFactory(SelectedSingleCheckSection));
      loadControl.DataContext = viewModel;
      return loadControl;
    }

    /// <summary>
    /// Unlike the other load controls this one is built with SelectedCheckSection and a
    /// parameterless control, so the view model reaches it only through DataContext.
    /// </summary>
    public override ObjectPresentationControl GetInputLoadActionStagesControl()
    {
      InputLoadsActionStagesControlVM viewModel = new InputLoadsActionStagesControlVM(SelectedCheckSection, ViewModel);
      InputLoadsActionStagesControl control = new InputLoadsActionStagesControl();
      control.DataContext = viewModel;
      return control;
    }

    /// <summary>
    /// Returns the concrete materials of the project container filtered for EC2; outside the EN
    /// country code it returns null. errMessage tells which filter was applied, and with both flags
    /// set the code message overwrites the exposure-class message.
    /// </summary>
    public override List<IMatConcrete> GetConcreteMaterialSource(bool filterExpClass, bool filterCode, out string errMessage)
    {
      errMessage = string.Empty;
      if (Project.ProjectData.Code != CountryCode.EN_Country)
      {
        return null;
      }
      
      MaterialENConcreteFilter filter = new MaterialENConcreteFilter();
      if (filterExpClass)
      {
        // Without concrete member data the exposure-class filter and its message are skipped,
        // leaving errMessage empty unless the code filter follows.
        var memberData = SelectedSingleCheckSection
          .CheckMember.GetAttribute<IConcreteMemberData>();
        if (memberData != null)
        {
          // The exposure class is the largest one in the member's EC2 exposure data; a member
          // whose data is not the EC2 form makes the `as` cast null and this line throws.
          filter.ExposureClass = (memberData as IConcreteMemberDataEc2)
            .ExposureClassesData.MaxExposureClass(true, true);
          errMessage = GALVENO.UI.StructModel.Libraries.Properties.Resources.MaterialChangeExpClass;
        }
      }

      if (filterCode)
      {
        // The code filter takes the EN 1992-2 switch from the EC2 concrete project data and the
        // national annex from the Eurocode project data.
        filter.EN19922Code = (Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2;
        filter.AnnexCode = (Project.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
        errMessage = GALVENO.UI.StructModel.Libraries.Properties.Resources.MaterialChangeCode;
      }

      // The filter is called through a Convert method taking a value, a target type, a parameter
      // and a culture; its output is cast to a list of concrete materials.
      return
        (List<IMatConcrete>)
        filter.Convert(Project.ContainerStorage.GetContainer<IMaterial>(),
          typeof(System.Collections.IEnumerable), null, null);
    }

    public override IResultCheckBase GetSLSDeflectionResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<IResSLSDeflectionEC2>().FirstOrDefault();
      }
      return null;
    }

    public override IResultCheckBase GetSLSBrittleFailureResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResSLSBrittleFailureEC2>().FirstOrDefault();
      }
      return null;
    }

    public override IResultCheckBase GetConcreteCover(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResConcreteCoverEC2>().FirstOrDefault();
      }
      return null;
    }
    
    public override IResultCheckBase GetCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<CreepAndShrinkageCoefficientsEC2>().FirstOrDefault();
      }
      return null;
    }
    
    public override IResultCheckBase GetRedistribution(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResULSRedistributionEC2>().FirstOrDefault();
      }
      return null;
    }

    /// <summary>
    /// Looks up the column overall result and, when it is missing, calculates it for the view
    /// model's selected section and looks again in the same provider; results is not checked for
    /// null here.
    /// </summary>
    public override IResultCheckBase GetColumnsResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResColumnsEc2Overall overall = results.OfType<IResColumnsEc2Overall>().FirstOrDefault();
      if ( overall == null)
      {
        // The recalculation stores into the selected section's provider, so the second lookup only
        // finds it when results belongs to that section.
        RecalcSecondOrderEffectAfterChange();
        overall = results.OfType<IResColumnsEc2Overall>().FirstOrDefault();
      }
      return overall;
    }
    
    /// <summary>
    /// Same lazy pattern as GetColumnsResult, for the two-way slab dimensioning forces.
    /// </summary>
    public override IResultCheckBase GetDimForcesTwoWaySlabResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      var dimForcesTwoWaySlab = results.OfType<ResSlabDimForces>().FirstOrDefault();
      if (dimForcesTwoWaySlab == null)
      {
        RecalculateDimForceTwoWaySlab();
        dimForcesTwoWaySlab = results.OfType<ResSlabDimForces>().FirstOrDefault();
      }
      return dimForcesTwoWaySlab;
    }

    /// <summary>
    /// Wraps the long-term losses and the initial state of the cross-section into a new container
    /// on every call; either part may be null, yet the container is returned whenever the provider
    /// exists.
    /// </summary>
    public override IResultCheckBase GetLongTermLossesResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        ResActionStagesInSectionEC2 resActStage = new ResActionStagesInSectionEC2();
        resActStage.ResLongthermLosses = results.OfType<IResLongthermLosses>().FirstOrDefault();
        resActStage.ResInitialStateOfCrossSection = results.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();
        return resActStage;
      }
      return null;
    }

    public override IResultCheckBase GetInitialStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();
      }
      return null;
    }
    
    public override IResultCheckBase GetDesignReinforcementResults(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        return results.OfType<ResDesignReinforcementEC2>().FirstOrDefault();
      }
      return null;
    }
    
    /// <summary>
    /// Narrows the fire-resistance result to the angle of the selected ULS combination; a null
    /// provider or a missing result gives null.
    /// </summary>
    public override IResultCheckBase GetFireResistanceResults(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        IResFireResistanceEC2 fireResistance = results.OfType<IResFireResistanceEC2>().FirstOrDefault();
        if (fireResistance != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, fireResistance, ActualResultCombi.OnlySelectedUlsCombination);
          return fireResistance.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Narrows the detailing result to the angle of the selected ULS combination, as the
    /// fire-resistance getter does.
    /// </summary>
    public override IResultCheckBase GetULSDetailingResult(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (results != null)
      {
        IResULSDetailingEC2 detailing = results.OfType<IResULSDetailingEC2>().FirstOrDefault();
        if (detailing != null)
        {
          double? checkAngle = GetActSelectedResCheckAngle(section, detailing, ActualResultCombi.OnlySelectedUlsCombination);
          return detailing.GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }

    /// <summary>
    /// Replaces the model cache, model factory and calculator manager of the view model for EC2;
    /// the order matters because the factory is built on the new cache and the manager on the new
    /// factory.
    /// </summary>
    public override void InitializeCalculators()
    {
      if (ViewModel.ModelCache != null)
      {
        // The previous cache is emptied before it is replaced, so any object still holding it sees
        // no stale models.
        ViewModel.ModelCache.CalcModelCache.Clear();
        ViewModel.ModelCache.GeomModelCache.Clear();
      }

      ViewModel.ModelCache = new ReinforcedSectModelCache();
      ViewModel.ModelFactory =
        new ReinforcedSectModelFactory(new ModelCreatorFactoryECEN(Project.ConcreteSetup), ViewModel.ModelCache);
      ViewModel.CalculatorManager = new CalculatorManager(Project.ConcreteSetup, Project.ProjectDataConcrete,
        Project.ProjectData, ViewModel.ModelFactory);
    }

    /// <summary>
    /// Shows the column load editor in the ColumnLoadDataPresenter view of "MainRegion"; a column
    /// gets the basic or the user-value imperfection control according to its column data, and any
    /// other member type empties the view.
    /// </summary>
    public override void ShowColumnLoads()
    {
      if (SelectedSingleCheckSection == null)
      {
        return;
      }

      IRegion region = ViewModel.RegionManager.Regions["MainRegion"];
      UserControl editWindow =
        region.GetView(nameof(ColumnLoadDataPresenter)) as UserControl;
      region.Activate(editWindow);
      IConcreteMemberData memberData =
        SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
      // The member's concrete data must exist; a null result of GetAttribute would throw here.
      if (memberData.MemberType == MemberType.Column)
      {
        IColumnDataEc2 colmnData =
          memberData.GetColumnData(SelectedSingleCheckSection.DesignMemberSpanIndex) as IColumnDataEc2;
        // When the imperfection input is neither Basic nor UserValue, or the column data is not
        // the EC2 form, the previous content stays in the view.
        if (colmnData?.ImperfectionsInput == InputValue.Basic)
        {
          ColumnLoadBasicControlVM viewModel =
            new ColumnLoadBasicControlVM(SelectedSingleCheckSection, ViewModel);
          ColumnLoadBasicControl loadControl = new ColumnLoadBasicControl(viewModel);
          loadControl.DataContext = viewModel;
          editWindow.Content = loadControl;
        }
        else if (colmnData?.ImperfectionsInput == InputValue.UserValue)
        {
          ColumnLoadUserValuesControlVM viewModel =
            new ColumnLoadUserValuesControlVM(SelectedSingleCheckSection, ViewModel);
          ColumnLoadUserValuesControl loadControl = new ColumnLoadUserValuesControl(viewModel);
          loadControl.DataContext = viewModel;
          editWindow.Content = loadControl;
        }


        // Runs for every column, whichever control was shown, so the second-order result is
        // brought up to date when the editor opens.
        ViewModel.RecalcSecondOrderEffectAfterChange(false);
      }
      else
      {
        editWindow.Content = null;
      }
    }

    /// <summary>
    /// Shows the redistribution and reduction load editor for beams and slabs in the same view as
    /// the column loads, and writes an HTML preview of the reduced loads into "DataRegion"; other
    /// member types empty the editor.
    /// </summary>
    public override void ShowBeamLoads(IUnityContainer container)
    {
      if (SelectedSingleCheckSection == null)
      {
        return;
      }

      IRegion region = ViewModel.RegionManager.Regions["MainRegion"];
      UserControl editWindow =
        region.GetView(nameof(ColumnLoadDataPresenter)) as UserControl;
      region.Activate(editWindow);
      IConcreteMemberData memberData =
        SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
      if (memberData.MemberType == MemberType.Beam ||
          memberData.MemberType == MemberType.Slab)
      {
        BeamLoadRedistReductControlVM viewModel1 =
          new BeamLoadRedistReductControlVM(SelectedSingleCheckSection, ViewModel);
        BeamLoadRedistReductControl loadControl = new BeamLoadRedistReductControl(viewModel1);
        loadControl.DataContext = viewModel1;
        editWindow.Content = loadControl;

        #region DataRegion

        var htmlDCView =
          ViewModel.RegionManager.Regions["DataRegion"].GetView(nameof(GALVENO.ConcServicePresentation.Presenters.ResultDocPreview));
        ViewModel.RegionManager.Regions["DataRegion"].Activate(htmlDCView);
        // The HTML is built in one StringBuilder between StartGenerateHtmlDocument and
        // EndGenerateHtmlDocument; only content added between these calls appears in the preview.
        StringBuilder sb = new StringBuilder();
        SingleCheckViewModel.StartGenerateHtmlDocument(sb, null);
        InputLoadWithReductionVM inputLoad = new InputLoadWithReductionVM(SelectedSingleCheckSection,
          memberData, Project.ProjectData);

        // The chapter is written only when there are loads; with none, the preview holds only what
        // the start and end calls add.
        if (inputLoad.Loads is { } && inputLoad.Loads.Count > 0)
        {
          HtmlProtocolChapter chapter = new HtmlProtocolChapter();
          chapter.AddChapterDestription(Properties.Resources.LoadEffectsRedistReduct, 1);
          GALVENO.UI.Common.HtmlProtocol.SimpleTable loadsReductionTable =
            new HtmlInputLoadWithReductionTable(inputLoad).Table();
          if (loadsReductionTable is { })
          {
            chapter.AddTable(loadsReductionTable);
          }

          chapter?.AddChapterToStringBuilder(sb);
        }

        // The document is written to the project's HTML output folder and shown in the HTML
        // control of the data region.
        string folderPath = Project.GetOutputHtmlDirectory();
        SingleCheckViewModel.EndGenerateHtmlDocument(sb, htmlDCView as PrideZa.WebBrowser.Html.HtmlControl,
          folderPath);

        #endregion
      }
      else
      {
        editWindow.Content = null;
      }
    }

    /// <summary>
    /// Narrows a whole result to one check angle for a slab by testing its type in a fixed order,
    /// so a result implementing several of these types takes the first match; fatigue builds a
    /// combined result, and any other type or a null result gives null.
    /// </summary>
    public override IResultCheckBase GetResultForSlab(ISingleCheckSection section, IResultCheckBase resultBase,
      double? checkAngle)
    {
      if (resultBase != null)
      {
        if (resultBase is IResULSResponseEC2)
        {
          return (resultBase as IResULSResponseEC2).GetCombiResultAccAngle(checkAngle);
        }
        else if (resultBase is ResSLSStressLimitationEC2)
        {
          // Stress limitation and crack width use GetCombiAccAngle with the angle only, while the
          // other result types use GetCombiResultAccAngle.
          return (resultBase as ResSLSStressLimitationEC2).GetCombiAccAngle(checkAngle);
        }
        else if (resultBase is IResSLSCrackWidthEC2)
        {
          return (resultBase as IResSLSCrackWidthEC2).GetCombiAccAngle(checkAngle);
        }
        else if (resultBase is IResULSInteractionEC2)
        {
          return (resultBase as IResULSInteractionEC2).GetCombiResultAccAngle(checkAngle);
        }
        else if (resultBase is ResULSDiagramCapacityEC2)
        {
          return (resultBase as ResULSDiagramCapacityEC2).GetCombiResultAccAngle(checkAngle);
        }
        else if (resultBase is IResULSDetailingEC2)
        {
          return (resultBase as IResULSDetailingEC2).GetCombiResultAccAngle(checkAngle);
        }
        else if (resultBase is IResULSShearEC2)
        {
          return (resultBase as IResULSShearEC2).GetCombiResultAccAngle(checkAngle);
        }
        else if (resultBase is IResFatigueEC2)
        {
          return GetFatigueResultForSlab(resultBase, checkAngle);
        }
        else if (resultBase is IResFireResistanceEC2)
        {
          return (resultBase as IResFireResistanceEC2).GetCombiResultAccAngle(checkAngle);
        }
      }
      return null;
    }
    /// <summary>
    /// Draws the strain state: the response result in the current combination mode, narrowed again
    /// by GetResOneCombiBaseForScene, handed to the base strain drawing with the list of checks.
    /// </summary>
    public override void UpdateViewResultStrain(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResOneCombiBase result = GetULSResponseResult(section, results,
        Project.ResultPresentationSetting.ActualResultCombi) as IResOneCombiBase;
      // A missing response clears the view through UpdateViewNullResults; a missing reinforced
      // section returns with the view left as it was.
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }
      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
      {
        return;
      }

      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section,
        Project.ResultPresentationSetting.ActualResultCombi);
      UpdateViewResultStrainBase(section, result1, reinfSection, GetResListChecks(results));
    }

    /// <summary>
    /// Sets the short and long display flags from the SLS calculation type of the concrete setup:
    /// Short shows only short, Long only long, Full both; any other value leaves the flags
    /// unchanged.
    /// </summary>
    private void SetResultPresentationSettings()
    {
      if (((Project.ConcreteSetup as IConcSetup).TypeSLSCalculation == TypeOfSLSCalculation.Short))
      {
        Project.ResultPresentationSetting.ShowStiffnessShort = true;
        Project.ResultPresentationSetting.ShowStiffnessLong = false;
      }

      if ((Project.ConcreteSetup as IConcSetup).TypeSLSCalculation == TypeOfSLSCalculation.Long)
      {
        Project.ResultPresentationSetting.ShowStiffnessShort = false;
        Project.ResultPresentationSetting.ShowStiffnessLong = true;
      }

      if ((Project.ConcreteSetup as IConcSetup).TypeSLSCalculation == TypeOfSLSCalculation.Full)
      {
        Project.ResultPresentationSetting.ShowStiffnessShort = true;
        Project.ResultPresentationSetting.ShowStiffnessLong = true;
      }
    }
    
    /// <summary>
    /// Draws stress limitation after aligning the display flags with the SLS calculation type,
    /// because the drawing getter chooses long or short from ShowStiffnessLong.
    /// </summary>
    public override void UpdateViewResultSLSStressLimit(ISingleCheckSection section, IResultInSectionProvider results)
    {
      SetResultPresentationSettings();
      IResultCheckBase result = GetSLSStressLimitationResultForDrawing(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
      {
        return;
      }

      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section);
      IResListChecks resListChecks = GetResListChecks(results);
      
      // The filter passed to the whole list follows the same rule as the calculation type: long
      // display gives StatesTotal, short gives StatesInitial, and a staged section gives
      // StatesStaged.
      CalculationTypeFilter calcType = Project.ResultPresentationSetting.ShowStiffnessLong
        ? CalculationTypeFilter.StatesTotal
        : CalculationTypeFilter.StatesInitial;
      if (section is IStagedSection)
        calcType = CalculationTypeFilter.StatesStaged;
      
      // When the list of checks is a stress-limitation result it is narrowed to this filter with a
      // null angle; otherwise the base drawing gets null for it.
      ResSLSStressLimitationEC2 stressLimit = resListChecks is ResSLSStressLimitationEC2 resStressLimitation 
        ? resStressLimitation.GetCombiResultAccAngle(null, calcType) 
        : null;
      UpdateViewResultSLSStressLimitBase(section, result1, reinfSection, stressLimit);
    }

    /// <summary>
    /// Draws crack width; when the EN 1992-3 graphs are requested and can be drawn the method ends
    /// there, otherwise the graph type is reset to None and the standard crack-width drawing
    /// follows.
    /// </summary>
    public override void UpdateViewResultCrackWidth(ISingleCheckSection section, IResultInSectionProvider results)
    {
      SetResultPresentationSettings();

      if (Project.ResultPresentationSetting.TypeOfGraph == TypeOfPresentaionGraphs.CrackWidth1993Graphs)
      {
        if (UpdateViewResultCrackWidth_1993(section, results))
          return;

        // Resetting the graph type keeps the unusable EN 1992-3 choice from being requested again
        // on the next update.
        Project.ResultPresentationSetting.TypeOfGraph = TypeOfPresentaionGraphs.None;
      }

      IResultCheckBase result = GetSLSCrackWidthResultForDrawing(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, true);
        return;
      }

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
      {
        return;
      }

      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section);
      UpdateViewResultCrackWidthBase(section, result1, reinfSection, GetResListChecks(results));
    }

    /// <summary>
    /// Draws the EN 1992-3 crack-width graphs and returns false, drawing nothing, unless all of
    /// these hold: the project uses EN 1992-3, a crack-width result exists, the member is a slab or
    /// two-way slab whose tightness class is neither TightnessNotCheck nor ClassT3, a
    /// state-of-cross-section result and a reinforced section exist, and at least one pair of
    /// models can be built.
    /// </summary>
    private bool UpdateViewResultCrackWidth_1993(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (!((IProjectDataConcreteEc2)Project.ProjectDataConcrete).CodeEN1992_3)
        return false;
      IResultCheckBase result = GetSLSCrackWidthResultForDrawing(section, results);
      if (result == null)
      {
        return false;
      }

      var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();

      if (memberData.MemberType != MemberType.Slab && memberData.MemberType != MemberType.TwoWaySlab)
        return false;

      var concreteMemberDataEc2 = memberData as IConcreteMemberDataEc2;
      // The tightness class needs EC2 member data; members without it return false here.
      if(concreteMemberDataEc2 == null || concreteMemberDataEc2.ClassificationOfTightness == TightnessClass.TightnessNotCheck 
                                       || concreteMemberDataEc2.ClassificationOfTightness == TightnessClass.ClassT3) 
        return false;

      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section);

      var stateOfCrossSectionResult = GetSLSCrackWidthResultForDrawing_1993(section, results);

      if (stateOfCrossSectionResult == null)
        return false;

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
        return false;

      var modelFactory = ViewModel.GetModelFactory(section);

      // Each cracked total model type gets one pair of models, the total model and the initial
      // model of the same combination, which the presenter compares.
      var modelsToCompare = new Dictionary<ReinfSectModelType, Tuple<IReinforcedSectModel, IReinforcedSectModel>>();

      if ( stateOfCrossSectionResult is ResStateOfCrossSection resStateOf && resStateOf.CombiResults != null && resStateOf.CombiResults.Count > 0)
      {
        var combiesCracked =
          resStateOf.CombiResults.Where(r => r.ModelTypeTot.IsCracked());

        foreach (var resState in combiesCracked)
        {
          // Only ResStateOfCrossSectionOneCombi items are used, and a model type already present
          // is skipped, so the first combination of each type wins. Example: cracked types A, A, B
          // give two entries, A from the first combination and B.
          if (!(resState is ResStateOfCrossSectionOneCombi) || modelsToCompare.Any(k => k.Key == resState.ModelTypeTot))
            continue;


          // The concrete material parameters come from the combination, so both models of a pair
          // use the same material state.
          var concreteParameters = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, resState);

          var modelToCompare = modelFactory.GetModel(resState.ModelTypeTot, reinfSection, concreteParameters,
            false);

          var modelComparing = modelFactory.GetModel(resState.ModelTypeIni, reinfSection, concreteParameters,
            false);

          // A pair is stored only when both models can be built; if no pair is stored the method
          // returns false.
          if (modelToCompare != null && modelComparing != null)
            modelsToCompare.Add(resState.ModelTypeTot, new Tuple<IReinforcedSectModel, IReinforcedSectModel>(modelToCompare, modelComparing));
        }
      }

      if (modelsToCompare.Count == 0)
        return false;

      SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
        .GetView("concrResultView") as SceneControl2D;

      

      // ConstantColorStressLine is turned off only while the scene is built and restored
      // afterwards, so the user's setting is unchanged once drawing ends.
      bool optionTemp = Project.ResultPresentationSetting.ConstantColorStressLine;
      Project.ResultPresentationSetting.ConstantColorStressLine = false;
      SceneStrain = new Scene2D();
      double selectedViewRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
      GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.CrackWidthPresenter.PresentAllPlanesCrackWidthResult(reinfSection,
        modelsToCompare, result1, stateOfCrossSectionResult, SceneStrain, Project.ResultPresentationSetting, selectedViewRotation, Project.ResultPresentationSetting.TypeOfGraph, section.ReinfSection);

      var resObjects = GetResListChecks(results);
      // The slab direction marks are drawn for the combinations kept by
      // FilterCombiResultAccActualCombi under the current combination mode.
      var twSlabAllCombi = FilterCombiResultAccActualCombi(section, resObjects,
        Project.ResultPresentationSetting.ActualResultCombi);

      GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection,
        twSlabAllCombi, result1, SceneStrain, Project.ResultPresentationSetting);
      
      Project.ResultPresentationSetting.ConstantColorStressLine = optionTemp;
      _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
      // The scene replaces the view's content after the coordinate marker is set to the plus
      // shape.
      _concreteResultView.PresenterScene.RewriteScene(SceneStrain, true);
      return true;
    }

    /// <summary>
    /// Draws the overall check model; a missing reinforced section for the overall view or a null
    /// provider clears the view, while a missing model returns with the view left as it was.
    /// </summary>
    public override void UpdateViewResultOveral(ISingleCheckSection section, IResultInSectionProvider results)
    {
      if (ViewModel.GetReinfSectionToPresentOveral(section) == null || results == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }
      IReinforcedSectModel model = GetOverallCheckModel(section, results);

      if (model == null)
      {
        return;
      }
        
      // The view gets the real reinforced section of the view model's selected section together
      // with the model.
      ViewModel.UpdateViewReinfSectionModel(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), model, true, true);
    }

    /// <summary>
    /// Draws interaction: the chosen combination must carry its ULS response; when it does not, the
    /// overall view is drawn instead.
    /// </summary>
    public override void UpdateViewResultInteraction(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetULSInteractionResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }
      
      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
      {
        return;
      }
      IResOneCombiBase resultBase = GetResOneCombiBaseForScene(result, section, Project.ResultPresentationSetting.ActualResultCombi);
      IResOneCombiBase response = null;
      if (resultBase != null && resultBase is IResULSInteractionOneCombiEC2 opcEc2)
      {
        response = opcEc2.response;
      }

      if (resultBase == null || response == null)
      {
        UpdateViewResultOveral(section, results);
        return;
      }
      UpdateViewResultInteractionBase(section, resultBase, response, reinfSection, GetResListChecks(results));
    }

    /// <summary>
    /// Draws the capacity diagram; the extreme results are refreshed first, and a result marked
    /// HasNotBeenCalculated shows a centred "calculation not done" text in place of the diagram.
    /// </summary>
    public override void UpdateViewResultDiagram(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ViewModel.UpdateExtremeResultsForInteractionDiagram();
      IResultCheckBase resultBase = GetULSCapacityResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
      if (resultBase == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }

      if (resultBase.Result == CheckResult.HasNotBeenCalculated)
      {
        SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
          .GetView("concrResultView") as SceneControl2D;
        SceneStrain = new Scene2D();
        SceneStrain.AddText(Properties.Resources.CalculationNotDone, 0.004, new Point(), 0, Scene2D.TextAlign.Center, null);
        _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
        _concreteResultView.PresenterScene.RewriteScene(SceneStrain, true);
        return;
      }
      

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(resultBase, section, Project.ResultPresentationSetting.ActualResultCombi);
      UpdateViewResultDiagramBase(section, result1, reinfSection, GetResListChecks(results));
    }
    /// <summary>
    /// Draws the M-N-kappa result either as a graph or as the section state at one characteristic
    /// point; the type and direction chosen here select which part of the result is drawn.
    /// </summary>
    public override void UpdateViewResultMNKappaDiagram(ISingleCheckSection section, IResultInSectionProvider results)
    {
      // The type is taken in the order ULS, short term, long term; with none of the three flags
      // set it stays None.
      CalculationType calcType = CalculationType.None;
      if (Project.ResultPresentationSetting.DrawMNKappaTypeUls)
      {
        calcType = CalculationType.MNkULS;
      }
      else if (Project.ResultPresentationSetting.DrawMNKappaTypeShort)
      {
        calcType = CalculationType.MNkSLSShortTerm;
      }
      else if (Project.ResultPresentationSetting.DrawMNKappaTypeLong)
      {
        calcType = CalculationType.MNkSLSLongTerm;
      }

      // Only an explicit Negative setting selects the negative direction; any other value draws
      // the positive one.
      CalculatedDirection direction = CalculatedDirection.Positive;
      if (Project.ResultPresentationSetting.DrawMNKappaDirection == CalculateDirection.Negative)
      {
        direction = CalculatedDirection.Negative;
      }

      IResultCheckBase result = GetMNKappaDiagramResultForDrawing(section, results, calcType, direction);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }
      
      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      
      // The chosen combination must be the EC2 M-N-kappa item; any other type returns without
      // drawing.
      MNKappaDiagramOneCombiEC2 resultData = GetResOneCombiBaseForScene(result, section) as MNKappaDiagramOneCombiEC2;
      if (resultData == null)
      {
        return;
      }
      
      IReinforcedSectModelFactory factory = ViewModel.GetModelFactory(section); 
      var concreteParameters = ViewModel.GetMatDiagramConcreteParam(section, factory, resultData);

      CI.ControlLibraryWpf.SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
        .GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;


      // The graph mode draws the whole curve; otherwise one point is shown on the section, chosen
      // in the order Mr, Mc, Ms, Mu.
      if (Project.ResultPresentationSetting.TypeOfGraph == TypeOfPresentaionGraphs.MNKappaGraph)
      {
        SceneStrain = new Scene2D();

        MNKappaPresenterEc2.GraphPresenter(Project.ResultPresentationSetting.GetMNKappaType(),
          resultData, SceneStrain, Project.ResultPresentationSetting.ScaleMNKappaGrid, false);

      }
      else
      {
        IResOneCombiExtended resultPoints = null;
        if (Project.ResultPresentationSetting.DrawMNKappaPointsMr)
        {
          resultPoints = resultData.Mr;
        }
        else if (Project.ResultPresentationSetting.DrawMNKappaPointsMc)
        {
          resultPoints = resultData.Mc;
        }
        else if (Project.ResultPresentationSetting.DrawMNKappaPointsMs)
        {
          resultPoints = resultData.Ms;
        }
        else if(Project.ResultPresentationSetting.DrawMNKappaPointsMu)
        {
          resultPoints = resultData.Mu;
        }

        if (resultPoints != null)
        {
          // The model for the point is built from that point's total model type, so its stress
          // state matches the cracking at that point.
          IReinforcedSectModel model = factory.GetModel(resultPoints.ModelTypeTot, reinfSection, concreteParameters, false);
          if (model != null)
          {
            SceneStrain = new Scene2D();
            double selectedViewRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            bool optionTemp = Project.ResultPresentationSetting.ConstantColorStressLine;
            Project.ResultPresentationSetting.ConstantColorStressLine = false;
            MNKappaPresenterEc2.PresentResult(reinfSection, model, null,
              resultPoints, SceneStrain, Project.ResultPresentationSetting, selectedViewRotation,
              Project.ResultPresentationSetting.TypeOfGraph);
            Project.ResultPresentationSetting.ConstantColorStressLine = optionTemp;
          }

        }
        else
        {
          // With no point selected an empty scene is shown.
          SceneStrain = new Scene2D();
        }
      }

      _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
      _concreteResultView.PresenterScene.RewriteScene(SceneStrain, true);
    }

    /// <summary>
    /// Draws the stiffness state with the total model and the initial model of the chosen
    /// combination; a missing combination or total model returns without drawing, while a missing
    /// initial model is passed on as null.
    /// </summary>
    public override void UpdateViewResultSLSStiffness(ISingleCheckSection section, IResultInSectionProvider results)
    {
      SetResultPresentationSettings();
      IResultCheckBase result = GetSLSStiffnessResultForDrawing(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase resultBase = GetResOneCombiBaseForScene(result, section);

      if (resultBase == null)
        return;

      IReinforcedSectModelFactory factory = ViewModel.GetModelFactory(section);
      var concreteParameters = ViewModel.GetMatDiagramConcreteParam(section, factory, resultBase);
      var modelRes = factory.GetModel(resultBase.ModelTypeTot, reinfSection, concreteParameters, false);
      if (modelRes == null)
        return;

      CI.ControlLibraryWpf.SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
        .GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;
      IReinforcedSectModel modelIn = factory.GetModel(resultBase.ModelTypeIni, reinfSection, concreteParameters, false);

      bool optionTemp = Project.ResultPresentationSetting.ConstantColorStressLine;
      Project.ResultPresentationSetting.ConstantColorStressLine = false;
      SceneStrain = new Scene2D();
      double selectedViewRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
      GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.StiffnessesPresenter.PresentResult(reinfSection,
        modelRes, modelIn, resultBase, SceneStrain, Project.ResultPresentationSetting, selectedViewRotation, Project.ResultPresentationSetting.TypeOfGraph);
      Project.ResultPresentationSetting.ConstantColorStressLine = optionTemp;
      _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
      _concreteResultView.PresenterScene.RewriteScene(SceneStrain, true);
    }

    /// <summary>
    /// Draws the deflection presentation on the Basic model with the EC2 member data and span of
    /// the section; unlike the other drawings it builds Scene, not SceneStrain.
    /// </summary>
    public override void UpdateViewResultDeflections(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetSLSDeflectionResult(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      

      IReinforcedSectModelFactory factory = ViewModel.GetModelFactory(section);
      var concreteParameters = ViewModel.GetMatDiagramConcreteParam(section, factory, result);
      var model = factory.GetModel(ReinfSectModelType.Basic, reinfSection, concreteParameters, false);

      if (model == null)
        return;

      CI.ControlLibraryWpf.SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
        .GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

      Scene = new Scene2D();
      GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.DeflectionPresenter.PresentResultEC2(reinfSection, model,
        SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberDataEc2>(), section.DesignMemberSpanIndex, Project.ProjectDataConcrete,
        Scene, Project.ResultPresentationSetting);

      _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
      _concreteResultView.PresenterScene.RewriteScene(Scene, true);
    }


    /// <summary>
    /// Draws detailing through the base mode drawing, for the combination chosen by
    /// GetResOneCombiBaseForScene.
    /// </summary>
    public override void UpdateViewResultDetailing(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetULSDetailingResult(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase resultOneCombi = GetResOneCombiBaseForScene(result, section);

      UpdateViewResultInMode(section, resultOneCombi, reinfSection, GetResListChecks(results), true, true);
    }

    /// <summary>
    /// Draws shear: two-way slab sections use the base mode drawing, others are drawn with the
    /// Basic model into a local scene.
    /// </summary>
    public override void UpdateViewResultShear(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetULSShearResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section, Project.ResultPresentationSetting.ActualResultCombi);
      // The slab test is made on the reinforced section being drawn, not on the section type.
      if (reinfSection.TwoWaySlabSection())
      {
        UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
      }
      else
      {
        CI.ControlLibraryWpf.SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
          .GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;
        IReinforcedSectModelFactory factory = ViewModel.GetModelFactory(section);
        var concreteParameters = ViewModel.GetMatDiagramConcreteParam(section, factory, result1);
        var model = factory.GetModel(ReinfSectModelType.Basic, reinfSection, concreteParameters, false);
        if (model == null)
          return;
        Scene2D scene = new Scene2D();
        double selectedViewRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
        ShearPresenter.PresentResultShearBase(reinfSection, model, result1, scene,
        Project.ResultPresentationSetting, selectedViewRotation);
        _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
        _concreteResultView.PresenterScene.RewriteScene(scene, true);
      }
    }

    /// <summary>
    /// Draws torsion; the whole torsion result goes through GetResOneCombiBaseForScene in the
    /// current combination mode.
    /// </summary>
    public override void UpdateViewResultTorsion(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetULSTorsionResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(result, section, Project.ResultPresentationSetting.ActualResultCombi);
      UpdateViewResultTorsionBase(section, result1, reinfSection);
    }
    /// <summary>
    /// Draws one of the three shrinkage graphs for the time interval whose Id is set in the
    /// presentation settings; a graph type not listed shows an empty scene.
    /// </summary>
    public override void UpdateViewResultCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results)
    {
      CI.ControlLibraryWpf.SceneControl2D _concreteResultView = ViewModel.RegionManager.Regions["MainRegion"]
        .GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

      CreepAndShrinkageCoefficientsEC2 presenterCreepAndShrinkage = GetCreepAndShrinkage(section, results) as CreepAndShrinkageCoefficientsEC2;
      if (presenterCreepAndShrinkage != null)
      {
        // An interval Id that matches no shrinkage result leaves resShrinkageEC2 null, and the
        // graph methods then return empty scenes.
        int idTimeInterval = Project.ResultPresentationSetting.IdOfShrinkageTimeItervalResult;
        ResShrinkageEC2 resShrinkageEC2 =
          presenterCreepAndShrinkage.CreepAndShrinkage.OfType<ResShrinkageEC2>()
            .FirstOrDefault(x => x.Id == idTimeInterval);

        Scene2D scene = new Scene2D();
        switch (Project.ResultPresentationSetting.TypeOfGraph)
        {
          case TypeOfPresentaionGraphs.GraphEpsca:
            scene = DrawGraphEpsca(presenterCreepAndShrinkage.Epsca, resShrinkageEC2);
            break;
          case TypeOfPresentaionGraphs.GraphEpscd:
            scene = DrawGraphEpscd(presenterCreepAndShrinkage.Epscd, resShrinkageEC2);
            break;
          case TypeOfPresentaionGraphs.GraphEpscs:
            scene = DrawGraphEpscs(presenterCreepAndShrinkage.Epscs, resShrinkageEC2);
            break;
          default:
            break;
        }


        _concreteResultView.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Plus;
        _concreteResultView.PresenterScene.RewriteScene(scene, true);
      }
    }

    /// <summary>
    /// Draws the strain of one time interval of the elastic long-term losses, chosen by its Id;
    /// missing data returns without clearing the view.
    /// </summary>
    public override void UpdateViewResultLongTermLosses(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ResLongthermLosses longthermLosses = (GetLongTermLossesResult(section, results) as ResActionStagesInSectionEC2)?.ResLongthermLosses as ResLongthermLosses;
      if (longthermLosses == null)
      {
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      // With no time intervals nothing is drawn and the view keeps its content.
      if (longthermLosses.TimeIntervalsElasticLosses.CombiResults.Count != 0)
      {
        int idLongTermLossesTimeInterval = Project.ResultPresentationSetting.IdLongTermLossesTimeInterval;
        IResOneCombiBase result1 =
          longthermLosses.TimeIntervalsElasticLosses.GetCombiAccId(idLongTermLossesTimeInterval);

        UpdateViewResultStrainBase(section, result1, reinfSection, GetResListChecks(results));
      }
    }

    /// <summary>
    /// Draws the linear stress of the combination whose Id is stored in the presentation settings;
    /// a missing result clears the view.
    /// </summary>
    public override void UpdateViewResultLinearStress(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResListChecks linearStress = GetLinearStressResult(section, results) as IResListChecks;
      if (linearStress == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      int idResultCombination = Project.ResultPresentationSetting.IdResultCombinaton;
      IResOneCombiBase result1 = linearStress.GetCombiAccId(idResultCombination);

      UpdateViewResultStrainBase(section, result1, reinfSection, GetResListChecks(results));
    }

    /// <summary>
    /// Draws the concrete cover result through the base mode drawing; a missing result returns
    /// without clearing the view.
    /// </summary>
    public override void UpdateViewResultConcreteCover(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase concreteCover = GetConcreteCover(section, results);
      if (concreteCover == null)
      {
        return;
      }
      
      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(concreteCover, section);

      UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
    }

    /// <summary>
    /// The redistribution result is used only when it is itself a one-combination item; otherwise
    /// nothing is drawn.
    /// </summary>
    public override void UpdateViewResultRedistribution(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResOneCombiBase redistribution = GetRedistribution(section, results) as IResOneCombiBase;
      if (redistribution == null)
      {
        return;
      }
      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null)
      {
        return;
      }

      IResOneCombiBase result1 = GetResOneCombiBaseForScene(redistribution, section, Project.ResultPresentationSetting.ActualResultCombi);
      UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
    } 
    
    /// <summary>
    /// State of cross-section, initial state and design reinforcement below all follow the same
    /// path: find the result, pick its combination, draw it in the base mode drawing.
    /// </summary>
    public override void UpdateViewResultStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ResStateOfCrossSection state = GetStateOfCrossSectionResults(section, results) as ResStateOfCrossSection;
      if (state == null)
      {
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(state, section);

      UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
    }

    public override void UpdateViewResultInitialStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ResInitialStateOfCrossSectionEc2 state = GetInitialStateOfCrossSectionResults(section, results) as ResInitialStateOfCrossSectionEc2;
      if (state == null)
      {
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(state, section);

      UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
    }

    public override void UpdateViewResultDesignReinforcement(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ResDesignReinforcementEC2 state = GetDesignReinforcementResults(section, results) as ResDesignReinforcementEC2;
      if (state == null)
      {
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      IResOneCombiBase result1 = GetResOneCombiBaseForScene(state, section);

      UpdateViewResultInMode(section, result1, reinfSection, GetResListChecks(results), true, true);
    }

    /// <summary>
    /// Draws fire resistance; a missing result clears the view.
    /// </summary>
    public override void UpdateViewResultFireResistance(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetFireResistanceResults(section, results);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }

      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }

      IResOneCombiBase resultOneCombi = GetResOneCombiBaseForScene(result, section);

      UpdateViewResultInMode(section, resultOneCombi, reinfSection, GetResListChecks(results), true, true);
    }

    /// <summary>
    /// Uses GetULSSectionsCapacityResults on SelectedCheckSection, so the merged capacity of all
    /// extremes of the selected section is drawn.
    /// </summary>
    public override void UpdateViewSectionsResultsDiagram(ISingleCheckSection section, IResultInSectionCaseProvider results)
    {
      ResULSDiagramCapacityEC2 resultOverall = GetULSSectionsCapacityResults(SelectedCheckSection) as ResULSDiagramCapacityEC2;
      if (resultOverall == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }
      UpdateViewSectionsResultsDiagramBase(section, resultOverall);
    }

    /// <summary>
    /// The fatigue combination setting picks the mode: the strain setting gives the strain
    /// combinations, any other value the stress combinations.
    /// </summary>
    public override void UpdateViewResultFatigue(ISingleCheckSection section, IResultInSectionProvider results)
    {
      ActualResultCombi fatigueCombination = Project.ResultPresentationSetting.ActualFatigueCombi == FatigueCombi.CombiULSFatigueStrain
          ? ActualResultCombi.OnlySelectedStrainCombination
          : ActualResultCombi.OnlySelectedStressCombination;
      IResultCheckBase result = GetFatigueResults(section, results, fatigueCombination);
      if (result == null)
      {
        UpdateViewNullResults(section, false);
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }
      // GetFatigueResults already returns a single combination, so the cast only guards against a
      // result of another kind.
      IResOneCombiBase result1 = result as IResOneCombiBase;
      if (result1 == null)
      {
        return;
      }
      UpdateViewResultStrainBase(section, result1, reinfSection, GetResListChecks(results));
    }

    public override void UpdateViewResultCrossSectionCharacteristics(ISingleCheckSection section, IResultInSectionProvider results)
    {
      IResultCheckBase result = GetCharacteristicsResult(section, results);
      if (result == null)
      {
        return;
      }


      IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
      if (reinfSection == null || results == null)
      {
        return;
      }


      IResOneCombiBase resultOneCombi = GetResOneCombiBaseForScene(result, section);

      UpdateViewResultInMode(section, resultOneCombi, reinfSection, GetResListChecks(results), true, true);
    }

    /// <summary>
    /// M-N-kappa is offered only with EC2 concrete project data and Eurocode project data, a member
    /// with concrete data, and a section that is not staged.
    /// </summary>
    public override bool IsCheckMNKappadiagramAvailable(ISingleCheckSection section)
    {
      IConcreteMemberData memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
      return (Project.ProjectDataConcrete is IProjectDataConcreteEc2) && (Project.ProjectData.CodeDependentData is IProjectDataEc) &&
             memberData != null && !(section is IStagedSection);
    }

    /// <summary>
    /// Deflection is offered unconditionally when the concrete project data is not the EC2 form;
    /// with EC2 data it requires a non-EN 1992-2 project, a beam or slab and a non-staged section.
    /// </summary>
    public override bool IsCheckDeflectionAvailable(ISingleCheckSection section)
    {
      IConcreteMemberData memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
      bool check = true;
      if (Project.ProjectDataConcrete is IProjectDataConcreteEc2)
      {
        check = !(Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 && (memberData.MemberType == MemberType.Beam ||
                memberData.MemberType == MemberType.Slab) && !(section is IStagedSection);
        // When the modeler lacks the deflection calculation and the member's setup asks for a
        // calculated deflection check, deflection is not offered even if the rules above allow it.
        // Example: a beam with DeflectionCheckType.Calculation and no DeflectionCalcul
        // functionality gives false.
        bool canDeflectionRcsModeler = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.DeflectionCalcul);
        if (!canDeflectionRcsModeler
            && memberData.GetCalculationSetup().SLSBeamDeflectionCheck == DeflectionCheckType.Calculation)
        {
          check = false;
        }
      }
      
      return check;
    }

    /// <summary>
    /// Fatigue is offered only when the project's code data is the Eurocode form and its
    /// FatigueCheck is on.
    /// </summary>
    public override bool IsCheckFatigueAvailable()
    {
      if (Project != null && Project.ProjectData != null)
      {
        var projectData = Project.ProjectData.CodeDependentData as IProjectDataEc;
        if (projectData != null)
        {
          return projectData.FatigueCheck;
        }
      }
      return false;
    }

    public override bool IsCheckFireResistanceAvailable()
    {
      if (Project != null && Project.ProjectData != null)
      {
        IProjectData projectData = Project.ProjectData;
        if (projectData != null)
        {
          return projectData.FireResistanceCheck;
        }
      }

      return false;
    }

    /// <summary>
    /// Brittle failure applies only to staged sections of an EN 1992-2 project; with checkTendon
    /// the section must also contain a tendon.
    /// </summary>
    public override bool IsCheckBrittleFailureAvailable(ISingleCheckSection section, bool checkTendon)
    {
      if ((Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 &&
          section is IStagedSection)
      {
        if (!checkTendon) return true;

        return section.ReinfSection.ExistTendon();
      }

      return false;
    }

    public override bool IsCheckShearAvailable(ISingleCheckSection section)
    {
      return true;
    }

    /// <summary>
    /// Torsion is not offered for a StandardSlab section or for members of type Slab.
    /// </summary>
    public override bool IsCheckTorsionAvailable(ISingleCheckSection section)
    {
      if (section is StandardSlab)
      {
        return false;
      }
      return section.CheckMember.GetAttribute<IConcreteMemberData>().MemberType != MemberType.Slab;
    }
    public override bool IsCheckInteractionAvailable(ISingleCheckSection section)
    {
      return true;
    }
    public override bool IsCheckStiffnessAvailable(ISingleCheckSection section)
    {
      return !(section is StandardSlab);
    }

    public override bool IsCheckStressLimitationAvailable(ISingleCheckSection section)
    {
      return true;
    }

    public override bool IsCheckLinearStressAvailable(ISingleCheckSection section)
    {
      return true;
    }
    public override bool IsCheckCrackWidthAvailable(ISingleCheckSection section)
    {
      return true;
    }

    public override bool IsCheckDetailingAvailable(ISingleCheckSection section)
    {
      return true;
    }
    public override bool IsCheckSLSAvailable(ISingleCheckSection section)
    {
      return true;
    }

    /// <summary>
    /// Needs concrete member data and then defers to IsRedistributionReductionAvailable.
    /// </summary>
    public override bool IsRedistAndReductAvailable(ISingleCheckSection section)
    {
      IConcreteMemberData memberData =
        section.CheckMember.GetAttribute<IConcreteMemberData>();
      return memberData != null && IsRedistributionReductionAvailable(memberData);
    }

    public override bool IsImportTendonAvailable()
    {
      return true;
    }

    /// <summary>
    /// Opens the preview named after the type of the one-combination result; types are tested in
    /// order and a type not listed opens nothing.
    /// </summary>
    public override void PresentSingleResultPreview(IResultCheckBase result)
    {
      if (result == null)
      {
        return;
      }

      if (result is IResULSCheckResponseOneCombi)
      {
        ViewModel.PresentSingleResultPreview("UlsCheckResponse");
      }
      else if (result is ResULSDiagramCapacityOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("UlsCheckDiagram");
      }
      else if (result is ResSLSStressLimitationOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("SlsCheckStressLimitation");
      }
      else if (result is IResULSInteractionOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("UlsCheckInteraction");
      }
      else if (result is IResSLSCrackWidthOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("SlsCheckCrackWidth");
      }
      else if (result is IResULSDetailingOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("UlsDetailing");
      }
      else if (result is IResULSShearOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("UlsCheckShear");
      }
      else if (result is ResFatigueOneCombiEC2)
      {
        ViewModel.PresentSingleResultPreview("CheckFatigue");
      }
    }

    /// <summary>
    /// Calculation is allowed only with a selected section that has a member with concrete data,
    /// while no calculation is running, and when the setup enables the requested state.
    /// </summary>
    public override bool CanCalculation(ConcServicePresentStateEnum arg)
    {
      if (SelectedSingleCheckSection == null)
      {
        return false;
      }

      if (SelectedSingleCheckSection.CheckMember == null)
      {
        return false;
      }

      IConcreteMemberData memberData;
      if (!SelectedSingleCheckSection.CheckMember.GetAttribute(out memberData))
      {
        return false;
      }
      bool enableControl = ViewModel.CurrentCalculationStatus != CalculationStatus.Calculating;
      if (CanCalculationBySetup(arg))
      {
        return enableControl;
      }
      return false;
    }

    /// <summary>
    /// Maps each presentation state to the flags of the member's EC2 calculation setup; the member
    /// data must be the EC2 form, otherwise the cast gives null and reading CalculationSetup
    /// throws.
    /// </summary>
    public override bool CanCalculationBySetup(ConcServicePresentStateEnum arg)
    {
      if (SelectedSingleCheckSection == null)
      {
        return false;
      }

      if (SelectedSingleCheckSection.CheckMember == null)
      {
        return false;
      }

      IConcreteMemberData memberData;
      if (!SelectedSingleCheckSection.CheckMember.GetAttribute(out memberData))
      {
        return false;
      }
      ICalculationSetupEc2 calcSetup = (memberData as IConcreteMemberDataEc2).CalculationSetup;
      switch(arg)
      {
        case ConcServicePresentStateEnum.SectionCheck:
        case ConcServicePresentStateEnum.AllResults:
          return true;
        // The ULS group is enabled by any of its checks. Example: a setup with only ULSShear on
        // enables UlsCheck and UlsCheckShear but not UlsCheckDiagram.
        case ConcServicePresentStateEnum.UlsCheck:
          return calcSetup.ULSdiagram || calcSetup.ULSShear || calcSetup.ULSTorsion || calcSetup.ULSInteraction ||
                 calcSetup.ULSdiagramTwoWaySlab || calcSetup.ULSInteractionTwoWaySlab;
        case ConcServicePresentStateEnum.SlsCheck:
          // Deflection and brittle failure count for the SLS group only when their availability
          // checks also pass.
          if (calcSetup.SLScrack || calcSetup.SLSstressLimitation || (calcSetup.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection))
              || (calcSetup.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true)) || calcSetup.SLScrackTwoWaySlab || calcSetup.SLSstressLimitationTwoWaySlab)
            return true;
          return false;
        case ConcServicePresentStateEnum.SectionCheckDiagram:
          return calcSetup.ULSdiagram;
        case ConcServicePresentStateEnum.UlsCheckDiagram:
          return calcSetup.ULSdiagram || calcSetup.ULSdiagramTwoWaySlab;
        case ConcServicePresentStateEnum.UlsCheckResponse:
          return calcSetup.ULSresponse || calcSetup.ULSresponseTwoWaySlab;
        case ConcServicePresentStateEnum.SlsCheckCrackWidth:
          return calcSetup.SLScrack || calcSetup.SLScrackTwoWaySlab;
        case ConcServicePresentStateEnum.UlsCheckShear:
          return calcSetup.ULSShear || calcSetup.ULSShearTwoWaySlab;
        case ConcServicePresentStateEnum.UlsCheckTorsion:
          return calcSetup.ULSTorsion;
        case ConcServicePresentStateEnum.UlsCheckInteraction:
          return calcSetup.ULSInteraction || calcSetup.ULSInteractionTwoWaySlab;
        case ConcServicePresentStateEnum.UlsCheckLateralShear:
          return calcSetup.ULSLateralShear;
        case ConcServicePresentStateEnum.SlsCheckStressLimitation:
          return calcSetup.SLSstressLimitation || calcSetup.SLSstressLimitationTwoWaySlab;
        case ConcServicePresentStateEnum.SlsCheckStiffness:
          return calcSetup.SLSstiffnesses;
        case ConcServicePresentStateEnum.UlsDetailing:
          return calcSetup.Detailing || calcSetup.DetailingTwoWaySlab;
        case ConcServicePresentStateEnum.ColumnLoads:
        case ConcServicePresentStateEnum.BeamLoads:
          return true;
        case ConcServicePresentStateEnum.SlsCheckDeflections:
          return calcSetup.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection);
        case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
          return calcSetup.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true);
        case ConcServicePresentStateEnum.CheckAll:
          return true;
        case ConcServicePresentStateEnum.MNKappaDiagram:
          return calcSetup.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection);
        case ConcServicePresentStateEnum.AdvancedAnalysis:
          // The advanced-analysis group is enabled by any one of its analyses; M-N-kappa counts
          // only when it is also available for the section.
          if (calcSetup.ULSresponse || calcSetup.ULSresponseTwoWaySlab || calcSetup.SLSstiffnesses || 
              (calcSetup.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection)) || 
              calcSetup.CrossSectionCharacteristics || calcSetup.ConcreteCover || calcSetup.CreepAndShrinkage ||
              calcSetup.LinearStress || calcSetup.LongTermLosses || calcSetup.StateOfCrossSection)
            return true;
          return false;
        case ConcServicePresentStateEnum.CrossSectionCharacteristics:
          return calcSetup.CrossSectionCharacteristics;
        case ConcServicePresentStateEnum.ConcreteCover:
          return calcSetup.ConcreteCover;
        case ConcServicePresentStateEnum.CreepAndShrinkage:
          return calcSetup.CreepAndShrinkage;
        case ConcServicePresentStateEnum.FireResistance:
          return calcSetup.FireResistance || calcSetup.FireResistanceTwoWaySlab;
        case ConcServicePresentStateEnum.LinearStress:
          return calcSetup.LinearStress;
        case ConcServicePresentStateEnum.CheckFatigue:
          return calcSetup.Fatigue || calcSetup.FatigueTwoWaySlab;
        case ConcServicePresentStateEnum.LongTermLosses:
          return calcSetup.LongTermLosses;
        case ConcServicePresentStateEnum.StateOfCrossSection:
          return calcSetup.StateOfCrossSection;
        case ConcServicePresentStateEnum.Redistribution:
          return calcSetup.Redistribution;
        case ConcServicePresentStateEnum.InitialStateOfCrossSection:
          return calcSetup.InitialStateOfCrossSection;
        case ConcServicePresentStateEnum.DesignReinforcement:
          return calcSetup.DesignReinforcement;
        default:
          return false;

      }
    }

    /// <summary>
    /// When the tag's result type matches the current results state, the tag becomes the selected
    /// combination and result gets the preview name; otherwise result stays an empty string and
    /// false is returned.
    /// </summary>
    public override bool IsActiveViewConcreteResult(object tag, out object result)
    {
      ConcServicePresentStateEnum state = ViewModel.ResultsControlerState;
      result = String.Empty;
      if (tag is IResULSResponseOneCombiEC2 && state == ConcServicePresentStateEnum.UlsCheckResponse)
      {
        ActSelectedResULSCheckResponse = tag as IResULSResponseOneCombiEC2;
        result = "UlsCheckResponse";
        return true;
      }
      else if (tag is ResULSDiagramCapacityOneCombiEC2 && state == ConcServicePresentStateEnum.UlsCheckDiagram)
      {
        ActSelectedResULSCheckResponse = tag as ResULSDiagramCapacityOneCombiEC2;
        result = "UlsCheckDiagram";
        return true;
      }
      else if (tag is IResULSShearOneCombiEC2 && state == ConcServicePresentStateEnum.UlsCheckShear)
      {
        ActSelectedResULSCheckResponse = tag as IResULSShearOneCombiEC2;
        result = "UlsCheckShear";
        return true;
      }
      else if (tag is IResULSInteractionOneCombiEC2 && state == ConcServicePresentStateEnum.UlsCheckInteraction)
      {
        ActSelectedResULSCheckResponse = tag as IResULSInteractionOneCombiEC2;
        result = "UlsCheckInteraction";
        return true;
      }
      else if (tag is ResSLSStressLimitationOneCombiEC2 && state == ConcServicePresentStateEnum.SlsCheckStressLimitation)
      {
        ActSelectedResULSCheckResponse = tag as ResSLSStressLimitationOneCombiEC2;
        result = "SlsCheckStressLimitation";
        return true;
      }
      else if (tag is IResSLSCrackWidthOneCombiEC2 && state == ConcServicePresentStateEnum.SlsCheckCrackWidth)
      {
        ActSelectedResULSCheckResponse = tag as IResSLSCrackWidthOneCombiEC2;
        result = "SlsCheckCrackWidth";
        return true;
      }
      else if (tag is IResULSDetailingOneCombiEC2 && state == ConcServicePresentStateEnum.UlsDetailing)
      {
        ActSelectedResULSCheckResponse = tag as IResULSDetailingOneCombiEC2;
        result = "UlsDetailing";
        return true;
      }
      else if (tag is ResFatigueOneCombiEC2 && state == ConcServicePresentStateEnum.CheckFatigue)
      {
        ActSelectedResULSCheckResponse = tag as ResFatigueOneCombiEC2;
        result = "CheckFatigue";
        return true;
      }

      else if (tag is IResULSResponseOneCombiEC2 && state == ConcServicePresentStateEnum.CheckFatigue)
      {
        ActSelectedResULSCheckResponse = tag as IResULSResponseOneCombiEC2;
        result = "CheckFatigue";
        return true;
      }
      else if (tag is IResFireResistanceOneCombiEC2 && state == ConcServicePresentStateEnum.FireResistance)
      {
        ActSelectedResULSCheckResponse = tag as IResFireResistanceOneCombiEC2;
        result = "FireResistance";
        return true;
      }
      return false;
    }

    /// <summary>
    /// Each call returns a new EC2 section calculation service.
    /// </summary>
    public override IConcSectionCalcService GetChecksController()
    {
      return new CI.CalcServices.Servises.ConcSectionCalcService.Ec2.ConcSectionCalcServiceEc2();
    }

    public override IConcSectionCalcService GetDesignController()
    {
      return new DesignControllerEc2();
    }

    /// <summary>
    /// Design is offered only for standard sections of beams and slabs.
    /// </summary>
    public override bool IsDesignAvailable(ISingleCheckSection section)
    {
      if (section is IStandardSection)
      {
        MemberType memberType = section.CheckMember.GetAttribute<IConcreteMemberData>().MemberType;
        if (memberType == MemberType.Beam || memberType == MemberType.Slab)
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// The losses and initial-state calculators are built fresh from the current setup and model
    /// factory, and their CalculateInAllTimes methods are handed to the updater, which uses them
    /// while the sections are updated.
    /// </summary>
    public override void UpdateSections(IEnumerable<ISingleCheckSection> sections)
    {
      LongtermLossesEc2 longtermLosses =
        new LongtermLossesEc2(Project.ConcreteSetup as IConcSetupECEN,
          Project.ProjectDataConcrete as IProjectDataConcreteEc2,
          ViewModel.Project.ProjectData, ViewModel.ModelFactory);
      InitialStateOfCSSEc2 initialStateOfCSS = new InitialStateOfCSSEc2(Project.ConcreteSetup as IConcSetupECEN,
        Project.ProjectDataConcrete as IProjectDataConcreteEc2,
        ViewModel.Project.ProjectData, ViewModel.ModelFactory);
      SectionUpdater.UpdateSections(sections, Project.ProjectResults, Project.ProjectDataConcrete,
        ViewModel.Project.ProjectData,
        Project.ConcreteSetup, Project.RcsModeler, ViewModel.ModelFactory,
        longtermLosses.CalculateInAllTimes, longtermLosses, initialStateOfCSS.CalculateInAllTimes);
    }

    /// <summary>
    /// Same calculators as UpdateSections, for the loads of one section; the section is cast to
    /// ISectionBase.
    /// </summary>
    public override void UpdateLoads(ISingleCheckSection section)
    {
      LongtermLossesEc2 longtermLosses =
        new LongtermLossesEc2(Project.ConcreteSetup as IConcSetupECEN,
          Project.ProjectDataConcrete as IProjectDataConcreteEc2,
          ViewModel.Project.ProjectData, ViewModel.ModelFactory);
      InitialStateOfCSSEc2 initialStateOfCSS = new InitialStateOfCSSEc2(Project.ConcreteSetup as IConcSetupECEN,
        Project.ProjectDataConcrete as IProjectDataConcreteEc2,
        ViewModel.Project.ProjectData, ViewModel.ModelFactory);
      SectionUpdater.UpdateLoads(section as ISectionBase, Project.ProjectResults, Project.ProjectDataConcrete,
        ViewModel.Project.ProjectData,
        Project.ConcreteSetup, ViewModel.Project.RcsModeler, ViewModel.ModelFactory,
        longtermLosses.CalculateInAllTimes, longtermLosses, initialStateOfCSS.CalculateInAllTimes);
    }

    public override object GetProjectData()
    {
      return GetProjectDataViewModel();
    }

    /// <summary>
    /// Cached view model returned by GetViewModelCalculationSetup and reused by
    /// GetProtocolSettingsSectionControl.
    /// </summary>
    private CalculationSetupDataEc2VM calculationSetupVM;

    /// <summary>
    /// The view model of the calculation setup of the selected section's member. It is kept while
    /// the member keeps its setup, so what the user chose in it (the annex ...) stays.
    /// </summary>
    public override object GetViewModelCalculationSetup()
    {
      MemberDataCalculationSetup setup = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() as MemberDataCalculationSetup;
      // A new view model is made on first use or when the member's setup is no longer the object
      // the cached view model wraps.
      if (this.calculationSetupVM == null || this.calculationSetupVM.MemberDataCalculationSetupVM != setup)
      {
        this.calculationSetupVM = new CalculationSetupDataEc2VM(setup, Project.RcsModeler);
      }

      return this.calculationSetupVM;
    }

    /// <summary>Lets the action hear the changes of the selected section's calculation setup.</summary>
    public override void ConnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
    {
      if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
      {
        // A new handler is made from the action on each call; removal in DisconnectEventOnSetup
        // works because delegates with the same target and method compare equal.
        setup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(action);
      }
    }

    /// <summary>Stops the action hearing the changes of the selected section's calculation setup.</summary>
    public override void DisconnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
    {
      if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
      {
        setup.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(action);
      }
    }

    /// <summary>
    /// A new member-data view model is made on every call, so view-model state does not carry over
    /// between calls.
    /// </summary>
    public override object GetViewModelMemberData()
    {
      return new ConcreteMemberDataBaseEc2VM(SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(), Project.RcsModeler);
    }

    public override object GetMemberDataControl()
    {
      ConcreteMemberDataEc2Control memberData = new ConcreteMemberDataEc2Control();
      memberData.DataContext = GetViewModelMemberData();
      return memberData;
    }

    /// <summary>
    /// Advanced column data is made only for column members, for the selected section's span; other
    /// members give null.
    /// </summary>
    public override object GetColumnData()
    {
      bool column = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Column;
      if (column)
      {
        return new ColumnDataEc2Advanced(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2, SelectedSingleCheckSection.DesignMemberSpanIndex, Project.ResultPresentationSetting, Project.RcsModeler);
      }
      return null;
    }

    public override object GetColumnDataControl()
    {
      object columnData = GetColumnData();
      if (columnData != null)
      {
        ColumnDataEc2ControlAdvanced columnDataControl = new ColumnDataEc2ControlAdvanced();
        columnDataControl.DataContext = columnData;
        // The scene inside the column data control is hidden.
        columnDataControl.columnDataEc2Control1.SceneControl2D.Visibility = Visibility.Collapsed;
        return columnDataControl;
      }
      return null;
    }

    /// <summary>
    /// Wall data is returned only for two-way slab members of a wall type; other members give null.
    /// </summary>
    public override object GetWallData()
    {
      var concreteMemberData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
      if (concreteMemberData.MemberType == MemberType.TwoWaySlab)
      {
        if(concreteMemberData.TwoWaySlabType == TwoWaySlabType.Wall || concreteMemberData.TwoWaySlabType ==  TwoWaySlabType.WallStandAloneFixedToGround || concreteMemberData.TwoWaySlabType == TwoWaySlabType.WallStandAlone)
          return (concreteMemberData as IConcreteMemberDataEc2).WallData;
      }

      return null;
    }


    public override object GetWallDataControl()
    {
      object wallData = GetWallData();
      if (wallData != null)
      {
        WallDataEc2Control wallDataControl = new WallDataEc2Control();
        wallDataControl.DataContext = wallData;
        return wallDataControl;
      }
        
      return null;
    }

    /// <summary>
    /// Slab data is returned only for two-way slab members of type Slab or StandAlone.
    /// </summary>
    public override object GetSlabData()
    {
      var concreteMemberData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
      if (concreteMemberData.MemberType == MemberType.TwoWaySlab)
        if(concreteMemberData.TwoWaySlabType == TwoWaySlabType.Slab || concreteMemberData.TwoWaySlabType == TwoWaySlabType.StandAlone)
          return (concreteMemberData as IConcreteMemberDataEc2).SlabData;

      return null;
    }

    public override object GetSlabDataControl()
    {
      object slabData = GetSlabData();
      if (slabData != null)
      {
        SlabDataEc2Control slabDataControl = new SlabDataEc2Control();
        slabDataControl.DataContext = slabData;
        return slabDataControl;
      }

      return null;
    }

    /// <summary>
    /// Advanced beam data is made only for beams and slabs of a non-EN 1992-2 project on a standard
    /// section.
    /// </summary>
    public override object GetBeamData()
    {
      IConcreteMemberData memberData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
      if ((memberData.MemberType == MemberType.Beam ||
           memberData.MemberType == MemberType.Slab) && 
          !(Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 &&
          SelectedSingleCheckSection is IStandardSection)
      {
        return new BeamDataEc2Advanced(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2, SelectedSingleCheckSection.DesignMemberSpanIndex, Project.ResultPresentationSetting, Project.RcsModeler);
      }
      return null;
    }

    public override object GetBeamDataControl()
    {
      object beamData = GetBeamData();
      if (beamData != null)
      {
        BeamDataEc2ControlAdvanced beamDataControl = new BeamDataEc2ControlAdvanced();
        beamDataControl.DataContext = beamData;
        beamDataControl.beamDataEc2Control1.SceneControl2D.Visibility = Visibility.Collapsed;
        return beamDataControl;
      }
      return null;
    }

    public object GetFireResistanceDataControl()
    {
      return (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2).FireResistanceData;
    }

    /// <summary>
    /// Both GetViewModelCalculationSetup calls return the cached view model, so the setup and the
    /// annex come from the same instance.
    /// </summary>
    public override object GetProtocolSettingsSectionControl(IUnityContainer container)
    {
      ProtocolSettingsSectionControlEc2 protocolSettings = new ProtocolSettingsSectionControlEc2()
      {
        CalcSectSetup = (GetViewModelCalculationSetup() as CalculationSetupDataVM).MemberDataCalculationSetupVM as
          ICalculationSetupEc2,
        AnnexCode = (GetViewModelCalculationSetup() as CalculationSetupDataEc2VM).AnnexCode,
        Container = container,
        NameEditable =  false,
        Show2DMemberResults = SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection()
      };
      return protocolSettings;
    }

    public override ISectionDocumentSetting CreateNewSectionDocumentSetting()
    {
      return new SectionDocumentSetting();
    }

    /// <summary>
    /// Creates EC2 member data when the member has none, then resets its exposure classes, time
    /// axis, member type, calculation setup and fire data from the project and the given member
    /// type.
    /// </summary>
    public override object GetNewMemberData(ref ICheckMember member, MemberType memberType)
    {
      IConcreteMemberData memberData = member.GetAttribute<IConcreteMemberData>();
      if (memberData == null)
      {
        memberData = new ConcreteMemberDataEc2();
        member.AddAttribute(memberData);
      }

      (memberData as IConcreteMemberDataEc2).ExposureClassesData =
        ((Project.ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.Clone() as
          IExposureClassesDataEc2);
      // The time axis runs over the design working life, converted from years to system time
      // units.
      memberData.TimeAxis = new TimeAxis(CI.Mathematics.Conversions.YearsToSystem(
        (double)((IProjectDataConcrete) (Project.ProjectDataConcrete as IProjectDataConcreteEc2)).DesignWorkingLife));
        
      // The setup and fire data follow the member type, so they are updated after it is set.
      memberData.MemberType = memberType;
      (memberData as IConcreteMemberDataEc2).CalculationSetup.UpdateSettingAccMember(memberType);
      (memberData as IConcreteMemberDataEc2).FireResistanceData.SelectedMemberType = memberData.MemberType;
      (memberData as IConcreteMemberDataEc2).FireResistanceData.SelectedSlabType = memberData.TwoWaySlabType;
      return memberData;
    }

    /// <summary>
    /// Needs five entries of DE.Instance.Data, each present and above zero, and then EC2 reduction
    /// data on a beam or slab with at least one of moment redistribution, moment reduction or
    /// shear-force reduction switched on.
    /// </summary>
    internal override bool IsRedistributionReductionAvailable(IConcreteMemberData memberData)
    {
      object trialValue;
      uint modCssMet = 0;
      DE.Instance.Data.TryGetValue(1019, out trialValue);
      // A missing entry leaves the value 0, which makes the test below fail.
      if (trialValue != null)
        modCssMet = (uint)trialValue;

      uint analysisRedis = 0;
      DE.Instance.Data.TryGetValue(1033, out trialValue);
      if (trialValue != null)
        analysisRedis = (uint)trialValue;

      uint analysisRedistPlast = 0;
      DE.Instance.Data.TryGetValue(1037, out trialValue);
      if (trialValue != null)
        analysisRedistPlast = (uint)trialValue;

      uint analysisReduction = 0;
      DE.Instance.Data.TryGetValue(1041, out trialValue);
      if (trialValue != null)
        analysisReduction = (uint)trialValue;

      uint shearReducAndShearCredit = 0;
      DE.Instance.Data.TryGetValue(1046, out trialValue);
      if (trialValue != null)
        shearReducAndShearCredit = (uint)trialValue;

      if (modCssMet > 0 &&
          analysisRedis > 0 &&
          analysisRedistPlast > 0 &&
          analysisReduction > 0 &&
          shearReducAndShearCredit > 0)
      {
        var concreteMemberDataEc2 = memberData as IConcreteMemberDataEc2;
        if (concreteMemberDataEc2 != null && concreteMemberDataEc2.ReductionData != null)
        {
          if (concreteMemberDataEc2.MemberType == MemberType.Beam ||
              concreteMemberDataEc2.MemberType == MemberType.Slab)
          {
            return concreteMemberDataEc2.ReductionData.MomentRedistribution
                   || concreteMemberDataEc2.ReductionData.MomentReduction
                   || concreteMemberDataEc2.ReductionData.ShearForceReduction;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Opens the effective shear cross-section editor for the real reinforced section; on OK the
    /// chosen data is stored in the section's EC2 data at the section's position in the zone.
    /// </summary>
    public override void CreateEffShearCss(IUnityContainer container)
    {
      ReinfCreatorEffShearCssEC2 creator = new ReinfCreatorEffShearCssEC2();
      var reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
      creator.SetReinfSection(reinfSection, Project.ConcreteSetup);
      PropEditDialog window = new PropEditDialog(Project.ContainerStorage, container, creator, false,
        ViewModel.LimitValueProvider)
      {
        Owner = Application.Current.MainWindow
      };
      var res = window.ShowDialog();
      if (res.HasValue && res.Value)
      {
        IReinfSectionDataEc2 data = SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataEc2>();
        if (data == null)
        {
          // EC2 section data missing from the section is created and attached to the real
          // reinforced section.
          data = new ReinfSectionDataEc2();
          reinfSection.AddAttribute(data);
        }

        var position = SelectedSingleCheckSection.GetPositionSectionInZone();
        data.SetAlternativeShearCss(creator.ShearCssData, position);
        // After the data changes, the generated reinforced sections and the results of sections
        // with an identical reinforced section are removed and the view is refreshed, so no result
        // from the old data remains shown.
        SelectedSingleCheckSection.ReinfSection.DeleteAllGeneratedReinfSection();
        ViewModel.DeleteResultsIdenticalReinfSection(SelectedSingleCheckSection.ReinfSection);
        ViewModel.UpdateView(null);
      }
    }

    /// <summary>
    /// Same flow as CreateEffShearCss, for the stirrups used in torsion; the editor gets the view
    /// rotation and the default reinforcement material.
    /// </summary>
    public override void CreateEffStirrupTorsion(IUnityContainer container)
    {
      ReinfCreatorEffStirrupForTorsionEC2 creator = new ReinfCreatorEffStirrupForTorsionEC2(ViewModel.SelectedSingleCheckSectionLcsRotation());
      var reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
      creator.SetReinfSection(reinfSection, Project.ConcreteSetup, Project.ProjectDataConcrete.DefaultReinforcementMaterial);
      PropEditDialog window = new PropEditDialog(Project.ContainerStorage, container, creator, false,
        ViewModel.LimitValueProvider)
      {
        Owner = Application.Current.MainWindow
      };
      var res = window.ShowDialog();
      if (res.HasValue && res.Value)
      {
        IReinfSectionDataEc2 data = SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataEc2>();
        if (data == null)
        {
          data = new ReinfSectionDataEc2();
          reinfSection.AddAttribute(data);
        }
        
        var position = SelectedSingleCheckSection.GetPositionSectionInZone();
        data.SetAlternativeTorsionCss(creator.TorsionCssMethos, creator.TorsionCssData, creator.Vertexes, position);
        SelectedSingleCheckSection.ReinfSection.DeleteAllGeneratedReinfSection();
        ViewModel.DeleteResultsIdenticalReinfSection(SelectedSingleCheckSection.ReinfSection);
        ViewModel.UpdateView(null);
      }
    }

    /// <summary>
    /// A missing entry or a value of at least 1 gives true; a present value of 0 gives false. The
    /// value must be a uint, or the cast throws.
    /// </summary>
    public override bool Protection1D()
    {
      object protection;
      DE.Instance.Data.TryGetValue(1001, out protection);
      if (protection != null && (uint) protection < 1)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Same rule as Protection1D, on another entry.
    /// </summary>
    public override bool Protection2D()
    {
      object protection;
      DE.Instance.Data.TryGetValue(1002, out protection);
      if (protection != null && (uint)protection < 1)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Same rule as Protection1D, on another entry.
    /// </summary>
    public override bool ProtectionStage()
    {
      object protection;
      DE.Instance.Data.TryGetValue(1003, out protection);
      if (protection != null && (uint)protection < 1)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Null when the concrete setup is not the ECEN form.
    /// </summary>
    public override double? MinStirrupDiameterOfMandrel(double stirrupDiameter)
    {
      IConcSetupECEN concSetupECEN = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      return concSetupECEN?.NA_8_3_2_MinDiameterOfMandrel(stirrupDiameter);
    }

    /// <summary>
    /// Columns use only the bar diameter; other members use the effective height and the stirrup
    /// angle; a setup that is not the ECEN form gives null.
    /// </summary>
    public override double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight, double stirrupAngle, MemberType memberType)
    {
      IConcSetupECEN concSetupECEN = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      if (concSetupECEN != null)
      {
        if (memberType == MemberType.Column)
        {
          return (ViewModel.Project.ConcreteSetup as IConcSetupECEN).NA_9_5_3_3_MaxShearReinfDistColumn(reinfDiameter);
        }
        return (ViewModel.Project.ConcreteSetup as IConcSetupECEN).NA_9_2_2_6_MaxShearReinfDistBeam(effHeight, stirrupAngle);
      }
      return null;
    }

    /// <summary>
    /// Needs an ECEN concrete material for its stone diameter; otherwise, or without an ECEN setup,
    /// null is returned.
    /// </summary>
    public override double? MinLongReinfDist(double diameter, IMaterial concrete, int numLayers)
    {
      IConcSetupECEN concSetupECEN = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      if (concSetupECEN != null)
      {
        IMatConcreteECEN matConcrete = concrete as IMatConcreteECEN;
        if (matConcrete != null)
        {
          return concSetupECEN.NA_8_2_2_MinLongReinfDist(diameter, matConcrete.StoneDiameter, numLayers);
        }
      }
      return null;
    }

    public override double? MinAnchorageLengthShearReinf(double diameter)
    {
      IConcSetupECEN concSetupECEN = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      if (concSetupECEN != null)
      {
        Setup3Values<bool, double, double> minAnchLenShear =
          concSetupECEN.MinAnchLenShear;
        if (minAnchLenShear != null)
        {
          // The minimum is the larger of a multiple of the diameter and a fixed length. Example:
          // Value2 10, Value3 0.05 and diameter 0.008 give max(0.08, 0.05) = 0.08.
          return Math.Max(minAnchLenShear.Value2 * diameter, minAnchLenShear.Value3);
        }
      }
      return null;
    }

    /// <summary>
    /// The extremes table is set up from the project: annex ENNA_2005, the fatigue check and the
    /// fire check switch their columns on; the extremes are created only when the dialog returns
    /// true.
    /// </summary>
    internal override void CreateStandardSectionExtremesFromTable(IUnityContainer container)
    {
      var projectDataEc = Project.ProjectData.CodeDependentData as IProjectDataEc;
      bool isEC2NA = projectDataEc != null && projectDataEc.AnnexCode == NationalAnnexCode.ENNA_2005;

      bool isFatigueCheck = projectDataEc != null && projectDataEc.FatigueCheck;
      bool isFireCheck = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;

      var viewModel = new StandardSectionExtremesFromTableVM(true, true, isEC2NA, true, isFatigueCheck, isFireCheck, SelectedCheckSection.Description);
      FillDataToExtremeTable(viewModel);

      PropEditDialog window = new PropEditDialog(Project?.ContainerStorage, container, viewModel, false,
        ViewModel.LimitValueProvider)
      {
        Owner = Application.Current.MainWindow
      };

      bool sucOpenDialogWindow = window.ShowDialog().GetValueOrDefault();
      if (sucOpenDialogWindow)
      {
        CreateStandardSectionExtremesFromTable(viewModel);
      }
    }

    /// <summary>
    /// Same flow for two-way slab extremes, with the EN country code.
    /// </summary>
    internal override void CreateStandardSlabExtremesFromTable(IUnityContainer container)
    {
      var projectDataEc = Project.ProjectData.CodeDependentData as IProjectDataEc;
      bool isEC2NA = projectDataEc != null && projectDataEc.AnnexCode == NationalAnnexCode.ENNA_2005;

      bool isFatigueCheck = projectDataEc != null && projectDataEc.FatigueCheck;
      bool isFireCheck = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;

      var viewModel = new TwoWaySlabSectionExtremesFromTableVM(CountryCode.EN_Country, isEC2NA, isFatigueCheck, isFireCheck, SelectedCheckSection.Description);
      FillDataToExtremeTable(viewModel);

      PropEditDialog window = new PropEditDialog(Project?.ContainerStorage, container, viewModel, false,
        ViewModel.LimitValueProvider)
      {
        Owner = Application.Current.MainWindow
      };

      bool sucOpenDialogWindow = window.ShowDialog().GetValueOrDefault();
      if (sucOpenDialogWindow)
      {
        CreateTwoWaySlabSectionExtremesFromTable(viewModel);
      }
    }

    /// <summary>
    /// Only an ECEN setup is changed. The step is multiplied by 1000 (0.5 gives 500), and MN_N
    /// export uses exact reinforcement points while other planes use thin layers.
    /// </summary>
    internal override void SetPropertiesForIDExport(
      GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter presentSetup)
    {
      if (ViewModel.Project.ConcreteSetup is IConcSetupECEN setup)
      {
        setup.InteractionDiagramDivision = presentSetup.NormalForceExportStep * 1000;
        setup.InteractionDiagramExportType = presentSetup.TypeExportDiagram ==  DiagramPlaneType.MN_N ? IntDiagCheckMethod.ReinfPointsExact : 
                                            IntDiagCheckMethod.ReinfThinLayer;
      }
    }

    /// <summary>
    /// Each call returns a new EC2 interaction-diagram points calculator built on the current model
    /// factory.
    /// </summary>
    internal override GALVENO.Services.Concrete.ServicePoint.Calculations.ICheck GetInteractionDiagramPointsCalculator()
    {
      return new CalculateDiagramPointsEC2(Project.ConcreteSetup as IConcSetupECEN,
        Project.ProjectDataConcrete as IProjectDataConcreteEc2,
        ViewModel.Project.ProjectData, ViewModel.ModelFactory);
    }

    /// <summary>
    /// Returns the dialog result, with a closed dialog that gives null counting as false.
    /// </summary>
    internal override bool PresentConcreteSetup(IUnityContainer container)
    {
      CodeValuesPresenterEC2VM viewModel = new CodeValuesPresenterEC2VM(Project.ConcreteSetup, Project.RcsModeler);

      PropEditDialog window = new PropEditDialog(Project.ContainerStorage, container, viewModel,
        false, ViewModel.LimitValueProvider)
      { Owner = Application.Current.MainWindow };
      return window.ShowDialog().GetValueOrDefault();
    }

    /// <summary>
    /// Draws the total shrinkage graph and marks the value at the interval's time T as the sum of
    /// Epscd and Epsca; a missing graph or interval gives an empty scene.
    /// </summary>
    private static Scene2D DrawGraphEpscs(CI.Mathematics.Graph graph, ResShrinkageEC2 resShrinkageEC2)
    {
      Scene2D scene = new Scene2D();
      if (resShrinkageEC2 != null && graph != null)
      {
        GraphSetup setup = new GraphSetup();
        setup.Header = Properties.Resources.GraphHeaderShrinkageSIA + " " + char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.ConvertorY = new StraightConverter();
        setup.ConvertXValuesToDay = true;
        setup.AxisXLabel = "t[d]";
        setup.AxisYLabel = char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.CurvesSetting.Add(new CurveSetting(0, 0, string.Empty));
        // The cast and pattern only give a name to the non-null interval, which is already known
        // to be a ResShrinkageEC2.
        if ((resShrinkageEC2 as ResCreepAndShrinkageOneTimeInterval) is ResShrinkageEC2 shrinkage)
        {
          double time = shrinkage.T;
          double developmentCoefficient = shrinkage.Epscd + shrinkage.Epsca;
          Point ax = graph.GetPoint_X_axis(time);
          Point ay = graph.GetPoint_Y_axis(developmentCoefficient);
          setup.UserValues.Add(new UserValueInGraph(ax, ay));
        }
        PresentGraphs.PresentGraph(scene, graph, setup);
      }
      return scene;
    }

    /// <summary>
    /// Like DrawGraphEpscs, but the marked value is Epsca alone.
    /// </summary>
    private static Scene2D DrawGraphEpsca(CI.Mathematics.Graph graph, ResShrinkageEC2 resShrinkageEC2)
    {
      Scene2D scene = new Scene2D();
      if (resShrinkageEC2 != null && graph != null)
      {
        GraphSetup setup = new GraphSetup();
        setup.Header = Properties.Resources.GraphHeaderShrinkageSIA + " " + char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.ConvertorY = new StraightConverter();
        setup.ConvertXValuesToDay = true;
        setup.AxisXLabel = "t[d]";
        setup.AxisYLabel = char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.CurvesSetting.Add(new CurveSetting(0, 0, string.Empty));
        if ((resShrinkageEC2 as ResCreepAndShrinkageOneTimeInterval) is ResShrinkageEC2 shrinkage)
        {
          double time = shrinkage.T;
          double developmentCoefficient = shrinkage.Epsca;
          Point ax = graph.GetPoint_X_axis(time);
          Point ay = graph.GetPoint_Y_axis(developmentCoefficient);
          setup.UserValues.Add(new UserValueInGraph(ax, ay));
        }
        PresentGraphs.PresentGraph(scene, graph, setup);
      }
      return scene;
    }

    /// <summary>
    /// Like DrawGraphEpscs, but the marked value is Epscd alone.
    /// </summary>
    private static Scene2D DrawGraphEpscd(CI.Mathematics.Graph graph, ResShrinkageEC2 resShrinkageEC2)
    {
      Scene2D scene = new Scene2D();
      if (resShrinkageEC2 != null && graph != null)
      {
        GraphSetup setup = new GraphSetup();
        setup.Header = Properties.Resources.GraphHeaderShrinkageSIA + " " + char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.ConvertorY = new StraightConverter();
        setup.ConvertXValuesToDay = true;
        setup.AxisXLabel = "t[d]";
        setup.AxisYLabel = char.ConvertFromUtf32(949) + "ca(t)[-]";
        setup.CurvesSetting.Add(new CurveSetting(0, 0, string.Empty));
        if ((resShrinkageEC2 as ResCreepAndShrinkageOneTimeInterval) is ResShrinkageEC2 shrinkage)
        {
          double time = shrinkage.T;
          double developmentCoefficient = shrinkage.Epscd;
          Point ax = graph.GetPoint_X_axis(time);
          Point ay = graph.GetPoint_Y_axis(developmentCoefficient);
          setup.UserValues.Add(new UserValueInGraph(ax, ay));
        }
        PresentGraphs.PresentGraph(scene, graph, setup);
      }
      return scene;
    }

    /// <summary>
    /// Lists the elastic-loss time intervals as Id and a "begin - end" text in days; without a
    /// long-term losses result the list is empty.
    /// </summary>
    public override List<ValueDescriptionPair> LongTermLossesTimeInterval(ISingleCheckSection section, IResultInSectionProvider results)
    {
      List<ValueDescriptionPair> timeIntervals = new List<ValueDescriptionPair>();

      ResLongthermLosses longthermLosses = (GetLongTermLossesResult(section, results) as ResActionStagesInSectionEC2)?.ResLongthermLosses as ResLongthermLosses;
      if (longthermLosses != null)
      {
        foreach (var combiResult in longthermLosses.TimeIntervalsElasticLosses.CombiResults)
        {
          // Example: an interval from 28 to 365 days gives the text "28 - 365".
          string s = $"{(combiResult as ResTimeIntervalElasticLosses).Time.BegTime.SystemToDays()} - {(combiResult as ResTimeIntervalElasticLosses).Time.EndTime.SystemToDays()}";
          ValueDescriptionPair value = new ValueDescriptionPair(combiResult.Id, s);
          timeIntervals.Add(value);
        }
      }
      return timeIntervals;
    }

    /// <summary>
    /// Lists the Id and ExtremeName of each combination; results that are not a ResListChecks give
    /// an empty list.
    /// </summary>
    public override List<ValueDescriptionPair> CombinationList(ISingleCheckSection section, IResultCheckBase results)
    {
      List<ValueDescriptionPair> combiList = new List<ValueDescriptionPair>();
      
      if (results is ResListChecks resultChecks && resultChecks.CombiResults != null)
      {
        foreach (IResOneCombiBase combiResult in resultChecks.CombiResults)
        {
          ValueDescriptionPair value = new ValueDescriptionPair(combiResult.Id, combiResult.ExtremeName);
          combiList.Add(value);
        }
      }
      return combiList;
    }

    /// <summary>
    /// Fatigue results are narrowed with a null angle to the extreme combination: the strain mode
    /// takes ULSFatigue_EN1992_2 responses, the stress mode ULSFatigue_EC responses, any other mode
    /// the fatigue combinations. A ULS response item in strain or stress mode is returned as it is;
    /// everything else goes to the base.
    /// </summary>
    public override IResOneCombiBase GetResOneCombiBaseForScene(IResultCheckBase resultBase, ISingleCheckSection selectedCheckSection,
      ActualResultCombi actualResultCombi = ActualResultCombi.OnlySelectedUlsCombination, TypePresentResult typePresentResult = TypePresentResult.Document)
    {
      if (resultBase != null)
      {
        if (resultBase is IResFatigueEC2 fatigueResult)
        {
          if (fatigueResult?.CombiResults == null)
          {
            return null;
          }
          
          ResListChecks fatigueCombi;
          if (actualResultCombi == ActualResultCombi.OnlySelectedStrainCombination)
          {
            fatigueCombi = fatigueResult.GetCombiAccAngle(null,
              CalculationType.StressesTotal,
              CombinationType.ULSFatigue_EN1992_2, combiFilter: CombiFilterResponse) as ResListChecks;
          }
          else if (actualResultCombi == ActualResultCombi.OnlySelectedStressCombination)
          {
            fatigueCombi = fatigueResult.GetCombiAccAngle(null,
              CalculationType.StressesTotal,
              CombinationType.ULSFatigue_EC, combiFilter: CombiFilterResponse) as ResListChecks;
          }
          else
          {
            fatigueCombi = fatigueResult.GetCombiAccAngle(null,
                CalculationType.LoadingDispersionULSFatigue,
                CombinationType.ULSFatigue_EC,
                combiFilter: CombiFilter) as
              ResListChecks;
          }
          
          if (fatigueCombi == null)
          {
            return null;
          }
          return fatigueCombi.ExtremeCombi;
        }
        else
        {
          if (resultBase is ResULSResponseOneCombiEC2)
          {
            if (actualResultCombi == ActualResultCombi.OnlySelectedStrainCombination ||
            actualResultCombi == ActualResultCombi.OnlySelectedStressCombination)
            {
              return resultBase as IResOneCombiBase;
            }
          }
        }
      }
      return base.GetResOneCombiBaseForScene(resultBase, selectedCheckSection, actualResultCombi, typePresentResult);
    }

    /// <summary>
    /// Builds a new fatigue result holding up to three extremes: the fatigue combination at the
    /// given angle, then the ULSFatigue_EC and ULSFatigue_EN1992_2 responses at that extreme's
    /// angle. Null when there is no fatigue extreme.
    /// </summary>
    private ResFatigueEC2 GetFatigueResultForSlab(IResultCheckBase resultBase, double? checkAngle)
    {
      if (resultBase != null)
      {
        if (resultBase is IResFatigueEC2 resultFatigue)
        {
          ResListChecks fatigueCombi = resultFatigue.GetCombiAccAngle(checkAngle,
            CalculationType.LoadingDispersionULSFatigue,
            CombinationType.ULSFatigue_EC,
            combiFilter: CombiFilter) as ResListChecks;
          
          if (fatigueCombi == null || fatigueCombi.ExtremeCombi == null)
            return null;

          // The left side is always null, so the responses are taken at the angle of the fatigue
          // extreme, not at the requested one.
          double? checkAngle2 = (null as double?) ?? fatigueCombi.ExtremeCombi.CheckAngle;
          List<IResOneCombiBase> combinations = new List<IResOneCombiBase>();
          if (fatigueCombi != null && fatigueCombi.ExtremeCombi != null)
          {
            combinations.Add(fatigueCombi.ExtremeCombi);
          }
          ResListChecks fatigueCombiUls = resultFatigue.GetCombiAccAngle(checkAngle2,
            CalculationType.StressesTotal,
            CombinationType.ULSFatigue_EC,
            combiFilter: CombiFilterResponse) as ResListChecks;
          if (fatigueCombiUls != null && fatigueCombiUls.ExtremeCombi != null)
          {
            combinations.Add(fatigueCombiUls.ExtremeCombi);
          }
          ResListChecks fatigueCombiEn1992 = resultFatigue.GetCombiAccAngle(checkAngle2,
            CalculationType.StressesTotal,
            CombinationType.ULSFatigue_EN1992_2,
            combiFilter: CombiFilterResponse) as ResListChecks;
          if (fatigueCombiEn1992 != null && fatigueCombiEn1992.ExtremeCombi != null)
          {
            combinations.Add(fatigueCombiEn1992.ExtremeCombi);
          }
          if (combinations.Count > 0)
          {
            // The new result is labelled with the GUID of the CheckFatigueEC2 type and the annex
            // of the source result.
            ResFatigueEC2 result = new ResFatigueEC2(
              typeof(GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.CheckFatigueEC2).GUID,
              (resultBase as IResFatigueEC2).AnnexCode, (resultBase as IResFatigueEC2).AnnexNN);
            result.AddCombiResults(combinations);
            return result;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Length derived from the strut angle: the code's theta, replaced by the section's own strut
    /// angle when set, clamped to ThetaMax and then ThetaMin, gives 0.8 · height · (cot θ + cot
    /// 45°).
    /// </summary>
    internal override double GetDefaultBentUpDistance(IReinforcedSection reinfSection)
    {
      IConcSetupECEN concSetup = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      double theta = concSetup.Theta;
      var reinfSectionDataEc2 = reinfSection.GetAttribute<IReinfSectionDataEc2>();
      if (reinfSectionDataEc2 != null)
      {
        double val = 0;
        if (reinfSectionDataEc2.GetStrutAngle(out val))
        {
          theta = val;
        }
      }
      theta = Math.Min(theta, concSetup.ThetaMax);
      theta = Math.Max(theta, concSetup.NA_6_2_3_2_ThetaMin());
      // Example: height 0.5 and θ = 45° give 0.8 · 0.5 · (1 + 1) = 0.8; θ with cot 2.5 gives 0.4 ·
      // 3.5 = 1.4.
      return 0.8 * reinfSection.CrossSection.Bounds.Height * (1 / Math.Tan(theta) + 1 / Math.Tan(Math.PI / 4));
    }

    internal override void SetDesignReinforcement(bool design)
    {
      (ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteEc2).DesignReinforcement = design;
    }
    internal override bool GetDesignReinforcement()
    {
      return (ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteEc2).DesignReinforcement;
    }

    internal override bool GetCodeStrutAngleOptimalization()
    {
      // False when the setup is not the ECEN form.
      return (ViewModel.Project.ConcreteSetup as IConcSetupECEN)?.StrutAngleOptimalization.Value1 ?? false;
    }

    /// <summary>
    /// Returns true only when the value actually changes.
    /// </summary>
    internal override bool SetCodeStrutAngleOptimalization(bool value)
    {
      IConcSetupECEN concSetup = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      if (concSetup != null && concSetup.StrutAngleOptimalization.Value1 != value)
      {
        concSetup.StrutAngleOptimalization.Value1 = value;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Falls back to π/4 when the setup is not the ECEN form.
    /// </summary>
    internal override double GetCodeTheta()
    {
      IConcSetupECEN concSetup = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      if (concSetup == null)
      {
        return Math.PI / 4;
      }
      return concSetup.Theta;
    }

    internal override bool SetCodeTheta(double value)
    {
      IConcSetupECEN concSetup = ViewModel.Project.ConcreteSetup as IConcSetupECEN;
      // The comparison uses IsEqual, so a value equal within its tolerance leaves theta as it is
      // and returns false.
      if (concSetup != null && !concSetup.Theta.IsEqual(value))
      {
        concSetup.Theta = value;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Builds the calculation manager for all sections that share the selected reinforced section;
    /// design is enabled only when the section allows it and none of those sections is staged, and
    /// the sections are updated before the manager is made.
    /// </summary>
    internal override ConcreteCalcManager GetConcreteCalcManager()
    {
      //get list of selected sections
      ISectionSelection selectedSections = GetSectionWithReinfSection(SelectedSingleCheckSection.ReinfSection);
      IReinforcedSectModelFactory modelFactory = ViewModel.GetModelFactory(SelectedSingleCheckSection);

      var concreteParameters = ViewModel.GetMatDiagramConcreteParam(SelectedSingleCheckSection, modelFactory, null);
      bool designCalcAvailable = IsDesignAvailable(SelectedSingleCheckSection) &&
                                 !selectedSections.SelectedSections.Any(s => s is IStagedSection);
      //calc to update results in database
      SectionUpdater.UpdateSections(Project, selectedSections, null);
      return new ConcreteCalcManagerEC2(Project.ConcreteSetup, modelFactory, concreteParameters,
        selectedSections, Project.ProjectResults, Project.ProjectData, Project.ProjectDataConcrete,
        ViewModel.ModelCache, designCalcAvailable, AreChecksInGrcsAvailable(selectedSections.SelectedSections),
        ViewModel.NecessaryRebuildProject(), ViewModel.RebuildRibbonButtonEnabled);
    }
    /// <summary>
    /// The limitation check is enabled only when the member's EC2 reduction data exists and has
    /// ShearCheckLimit set.
    /// </summary>
    public override bool EnableLimitationCheck()
    {
      var concreteMemberDataEc2 =
        (ViewModel.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as
          IConcreteMemberDataEc2);
      return concreteMemberDataEc2 != null && concreteMemberDataEc2.ReductionData != null &&
             concreteMemberDataEc2.ReductionData.ShearCheckLimit;
    }
  }
}
