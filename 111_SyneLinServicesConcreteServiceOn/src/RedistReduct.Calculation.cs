/*
 * Runs the redistribution calculation for a compound check member by building and computing a
 * single-check project for each redistribution result class type. CalculateRedistributions first
 * moves the supports to the last construction stage and then to the first stage for
 * redistribution. It then calls BuildSingleCheckProject, which gathers support sections and, when
 * construction stages are used, narrows the supports and load combinations to the stages in range.
 * CalculateSingleCheckProject computes the project's sections, after which the results are
 * prepared and the section containers are re-selected. Cancellation is checked before and after
 * the calculation step.
 */
using GALVENO;
using CI.Common.CheckMember;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SyneLin.Services.Concrete.ServiceOne
{
  public abstract partial class RedistReduct : GALVENO.Concrete.SingleCheckProject.Builder.IRedistReduct
  {
    /// <summary>
    /// Returns null when creating the redistributed model throws; the sections collected for that
    /// model are returned through the out parameter either way.
    /// </summary>
    private CI.DataModel.IModel BuildSingleCheckProject(GALVENO.StructModel.Structure.ICompoundCheckMember1D checkMember, RedistReduct.DesignMemberSupportsDictionary supports, IResultClass resultClass, IServiceInputParam serviceInputParam, out RcsSectionBuilder.SectionsInSupportCollection sections)
    {
      // Without construction stages, the caller's result class is used unchanged and no position
      // filter applies.
      IResultClass baseResultClass = resultClass;
      List<IPointSupportNode> supportsInStage = null;
      bool considerStages = false;
      if (serviceInputParam.GetIPStore().UseConstructionStages(ref considerStages))
      {
        List<IConstructionStage> source = serviceInputParam.GetIPStore().GetConstructionStages().ToList();
        // The reference stage is the last one whose Id is -1; if none exists, no stage filtering
        // takes place.
        IConstructionStage lastConstructionStage = source.LastOrDefault(s => s.Id == -1);
        if (lastConstructionStage != null)
        {
          // Keeps every other stage whose Age is not later than the reference stage, so stages
          // equal in age are included.
          IEnumerable<IConstructionStage> stages = source.Where(cs => cs != null && cs.Id != -1 && cs.Age <= lastConstructionStage.Age);
          if (stages != null && stages.Any())
          {
            supportsInStage = new List<IPointSupportNode>();
            foreach (IConstructionStage stage in stages)
            {
              List<IPointSupportNode> supportNodeList = serviceInputParam.GetIPStore().GetItemInConstructionStageIdo(stage).OfType<IPointSupportNode>().ToList();
              supportsInStage.AddRange(supportNodeList);
            }
            // A support node listed in several stages would otherwise be added more than once.
            supportsInStage = supportsInStage.Distinct().ToList();
            // A separate result class is built so that the caller's class keeps all its selection
            // items. The copy shares the name, extremes and force provider, but its CombiCount is
            // set to -1.
            baseResultClass = serviceInputParam.GetIPStore().GetResultClassFactory().CreateResultClass();
            baseResultClass.Name = resultClass.Name;
            baseResultClass.SetValuesOfExtremes(resultClass.GetValuesOfExtremes());
            baseResultClass.InternalForceExtremeProvider = resultClass.InternalForceExtremeProvider;
            baseResultClass.CombiCount = -1;
            // An item is kept only if its input is a combination valid for at least one selected
            // stage; items whose input is not an ICombiInput are dropped.
            foreach (ISelectionItemForResults current in resultClass.SelectionItems)
            {
              ICombiInput combi = current.InputItem as ICombiInput;
              if (combi != null && stages.Any(s => combi.ConstructionStageValidityStore.IsValidFor(s.Id)))
                baseResultClass.SelectionItems.Add(current);
            }
          }
        }
      }
      sections = new RcsSectionBuilder.SectionsInSupportCollection(4);
      foreach (KeyValuePair<IDesignMember, RedistReduct.DesignMemberSupports> memberSupports in supports)
      {
        // Sections are taken only from the Ds3 supports of each design member.
        foreach (RedistReduct.Support dmSupport in memberSupports.Value.Ds3)
        {
          // A support without its own section is still used when its linked support has one; with
          // no link, or a link without a section, it is skipped.
          if (!dmSupport.HasSection)
          {
            if (dmSupport.LinkedSupport == null)
              continue;
            if (!dmSupport.LinkedSupport.HasSection)
              continue;
          }
          if (supportsInStage != null)
          {
            // When stages are in use, a support is kept only if its position matches a support
            // node present in one of the selected stages.
            if (!supportsInStage.Any(s => dmSupport.IsSamePosition(s)))
              continue;
          }
          RcsSectionBuilder.SectionsInSupport inSupport = new RcsSectionBuilder.SectionsInSupport();
          inSupport.CheckMember = memberSupports.Key;
          inSupport.Section = dmSupport.Section;
          inSupport.Support = dmSupport.SupportNode;
          inSupport.BirthStageNumber = dmSupport.BirthStageNumber;
          inSupport.ExistingSection = dmSupport.ExistingSection;
          inSupport.ExistingBarSection = dmSupport.ExistingBarSection;
          RcsSectionBuilder.SectionsInSupport sectionsInSupport = inSupport;
          sections.Add(sectionsInSupport);
        }
      }
      try
      {
        // If an exception occurs, the caller gets null, which CalculateSingleCheckProject reports
        // as a failure.
        return RcsSectionBuilder.CreateRedistributedModel(checkMember, sections, baseResultClass, serviceInputParam);
      }
      catch
      {
        return null;
      }
    }

    private void CalculateRedistributions(GALVENO.StructModel.Structure.ICompoundCheckMember1D checkMember, IResultClassProviderDictionary resultClasses, IDictionary<TypeResultsClass, RedistReduct.DesignMemberCombinations> combinations, RedistReduct.DesignMemberSupportsDictionary supports, IServiceInputParam serviceInputParam)
    {
      // Cancellation is checked here and again around the single-check calculation, so a request
      // stops the work between steps.
      CancellationToken cancelToken = this.calculationStatus.CalculationControl.GetCancellationToken();
      if (cancelToken.IsCancellationRequested)
        cancelToken.ThrowIfCancellationRequested();
      RedistReduct.ideaLogger.Info(DiagnosticsMessages.GetMsg(6567), null);
      // The supports are moved to the final stage first and then back to the first stage for
      // redistribution; this order must be kept.
      this.UpdateSupportsToFinalStage(supports, serviceInputParam);
      supports.UpdateNodeToFirstStageForRedistribution();
      foreach (TypeResultsClass key in RedistributionResultClassTypes)
      {
        IResultClass resultClass;
        if (resultClasses.ResultClasses.TryGetValue(key, out resultClass))
        {
          RedistReduct.DesignMemberCombinations memberCombinations = null;
          if (combinations.TryGetValue(key, out memberCombinations))
          {
            memberCombinations.UpdateCombiDescriptions();
            // A result class type is processed only if it has both a result class and a non-empty
            // set of member combinations.
            if (memberCombinations.Any())
            {
              KeyValuePair<IDesignMember, IList<CombiDescription>> keyValuePair = memberCombinations.First();
              CombiDescription combination = keyValuePair.Value.FirstOrDefault();
              // Existing results are looked up only for the first design member and its first
              // combination, which may be null if that member's list is empty. If results are
              // found, the whole type is skipped.
              if (!this.RedistributionResultsExist(RedistributionResultsGuid, keyValuePair.Key, combination, serviceInputParam.GetIPRedistribution()))
              {
                RcsSectionBuilder.SectionsInSupportCollection inSupports;
                // The as cast yields null when building failed or the model has another type.
                GALVENO.Concrete.SingleCheckProject.SingleCheckProject singleCheckProject = this.BuildSingleCheckProject(checkMember, supports, resultClass, serviceInputParam, out inSupports) as GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
                if (cancelToken.IsCancellationRequested)
                  cancelToken.ThrowIfCancellationRequested();
                if (!this.CalculateSingleCheckProject(singleCheckProject))
                {
                  RedistReduct.ideaLogger.Info(string.Format(DiagnosticsMessages.GetMsg(6626), checkMember.Name, checkMember.CheckMemberId), null);
                  // A failed calculation stops the loop, so the remaining result class types are
                  // not processed.
                  break;
                }
                if (cancelToken.IsCancellationRequested)
                  cancelToken.ThrowIfCancellationRequested();
                this.PrepareRedistributionResults(checkMember, singleCheckProject, inSupports, supports, serviceInputParam);
                // After the results are prepared, both section containers are selected and their
                // IsSelectedSectionUpdated flag is cleared.
                IContainer<ISingleCheckSection> container = singleCheckProject.Model.GetContainer<ISingleCheckSection>();
                container.Select();
                container.IsSelectedSectionUpdated = false;
                IContainer<IReinforcedSection> container1 = singleCheckProject.Model.GetContainer<IReinforcedSection>();
                // Each reinforced section proxy refreshes its serialized contour before its
                // container is selected.
                foreach (ReinfSectionProxy reinfSectionProxy in container1.Source.Items.OfType<ReinfSectionProxy>())
                  reinfSectionProxy.UpdateSerializedContourForm();
                container1.Select();
                container1.IsSelectedSectionUpdated = false;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns without changes when the store has no construction stage container or the container
    /// is empty.
    /// </summary>
    private void UpdateSupportsToFinalStage(
      RedistReduct.DesignMemberSupportsDictionary supports,
      IServiceInputParam serviceInputParam)
    {
      IContainer<IConstructionStage> container;
      if (!serviceInputParam.GetIPStore().GetStore().TryGetContainer<IConstructionStage>(out container) || !container.Any())
        return;
      // The final stage is the one with the greatest Age.
      IConstructionStage constructionStage = container.MaxBy<IConstructionStage, double>(s => s.Age);
      if (constructionStage == null)
        return;
      IEnumerable<IModelItem> itemsInStage = serviceInputParam.GetIPStore().GetItemInConstructionStageIdo(constructionStage);
      List<IPointSupportNode> supportsInStage = itemsInStage.OfType<IPointSupportNode>().ToList();
      // The same stage's support nodes are applied to the Ds1, Ds2 and Ds3 collections of every
      // design member.
      Action<RedistReduct.SupportCollection> action = dm => UpdateSupportsToEndOfCalculation(dm, supportsInStage);
      foreach (RedistReduct.DesignMemberSupports designMemberSupports in supports.Values)
      {
        action(designMemberSupports.Ds1);
        action(designMemberSupports.Ds2);
        action(designMemberSupports.Ds3);
      }
    }

    /// <summary>
    /// Returns false only for a null project. Otherwise it returns true once the section service
    /// has run, whatever that calculation produced.
    /// </summary>
    private bool CalculateSingleCheckProject(GALVENO.Concrete.SingleCheckProject.SingleCheckProject rcsProject)
    {
      if (rcsProject == null)
      {
        RedistReduct.ideaLogger.Error(DiagnosticsMessages.GetMsg(6739), null);
        return false;
      }
      // Each call starts with a new section model cache, so no cached section models carry over
      // between projects.
      GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache cache = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache();
      GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelFactory sectionFactory = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelFactory(this.CreateSectionAccessProvider(rcsProject.Session), cache);
      GALVENO.Concrete.Calculations.CalculatorManager calculator = new GALVENO.Concrete.Calculations.CalculatorManager(rcsProject.Session, rcsProject.ResultFactory, rcsProject.Datasets, sectionFactory);
      // The selection covers the project's whole single-check section container.
      GALVENO.Concrete.SingleCheckProject.SectionSelection section = new GALVENO.Concrete.SingleCheckProject.SectionSelection(rcsProject.Model.GetContainer<ISingleCheckSection>(), null);
      this.GetSingleCheckServiceFactory().CreateSingleCheckSectionService(this.calculationStatus, calculator, section, rcsProject.ResultSettings).CalculateSingleCheckSections();
      return true;
    }
  }
}
