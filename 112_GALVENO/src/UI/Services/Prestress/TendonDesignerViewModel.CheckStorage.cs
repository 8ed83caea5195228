/*
 * Builds design-ratio check results for design members from the project's section results, stores
 * them in the project's check result storage, and refreshes the check results view if it is on
 * screen. SaveResultToCheckStorage takes each item in checkPositionMap that is a design member
 * listed in the request. It first confirms that every extreme of every section at every position
 * has a usable overall result. Only then does it replace the member's stored 1D result with one
 * envelope per stage id plus an overall envelope for each point position. The two private helpers
 * supply the section rotation and the material diagram parameters that the section model factory
 * needs, and storage is committed once at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using GALVENO.Analysis;
using CI.Common;
using CI.Common.CheckMember;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProjectUI.Viewer;
using GALVENO.Concrete.SingleCheckProjectUI.Viewer.ViewModels;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Infrastructure.Renderer.UI.Viewer;
using GALVENO.Infrastructure.Renderer.UI.Viewer.ViewModels;
using GALVENO.LibrariesPresentation;
using GALVENO.Loading;
using GALVENO.Prestress.Calculation.Loads;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.ProjectUI;
using GALVENO.RcsModule;
using GALVENO.RcsModule.Views.Tasks.Models;
using GALVENO.Reporting;
using GALVENO.Reporting.Common;
using GALVENO.Results;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.Common;
using GALVENO.ServiceTypes.Concrete;
using GALVENO.Services;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServiceOne.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Controls;
using GALVENO.Services.Concrete.ServiceOne.Results.Controls;
using GALVENO.Services.Concrete.ServiceOne.SingleCheckReport.Configuration;
using GALVENO.Services.Concrete.ServiceOne.SingleCheckReport.Configuration.Template;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.Model3D.ResultToDrw;
using GALVENO.Services.NodalState;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Presenter;
using GALVENO.StructModel.Calculation.FESection.WorkingResult;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructureData;
using GALVENO.UI.Common;
using MemberDesignGroupTools = StructuralModelTools.MemberDesignGroupTools;
using GALVENO.Services.Concrete.ServiceOne.SingleCheckReport.Configuration.Controls;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
        /// <summary>
        /// The create request supplies the section model factory and the set of design members to
        /// process. The checkPositionMap, Project and RcsProject members must already be populated,
        /// because positions, sections and results are all read from them.
        /// </summary>
        private void SaveResultToCheckStorage(RcsCalculationCreate create)
    {
      SingleCheckResultStorageSimpleModel modelCache = create.ModelCache;
      IReinforcedSectModelFactory reinforcedSectModelFactory = create.ModelFactory;
      bool anyStored = false;
      // This fixed GUID is the key for both the lookup at the Remove step and the creation of the
      // new 1D result, so each call replaces the entry that the previous call stored for the same
      // member and result class.
      Guid empty = new Guid("{DBE6C0A2-705C-47D1-8646-62F5327AC750}");
      // The result class dictionary is rebuilt from the structural model on every call, and only
      // its DesignRatio class is used as the result class of the stored results.
      IResultClassProviderDictionary providerDictionary = new ResultClassProviderData(Project.StructuralModel).GetResultClassProviderDictionary();
      IResultClass rcDesignRatio = (IResultClass) null;
      providerDictionary.DictResultClass.TryGetValue(TypeResultsClass.DesignRatio, out rcDesignRatio);
      // If the model has no DesignRatio class, no member is stored and nothing is committed, but
      // the view refresh check at the end still runs.
      if (rcDesignRatio != null)
      {
        // Items that are not design members, and design members missing from create.DesignMembers,
        // are skipped and keep any result already stored for them.
        foreach (IModelItem key1 in checkPositionMap.Items)
        {
          if (key1 is IDesignMember)
          {
            if (create.DesignMembers.Contains(key1))
            {
              // The positions are copied into a list because they are walked twice: once by the
              // availability pass below and once by the result-building pass.
              List<object> list = checkPositionMap.GetPositions(key1).ToList();
              // In the first pass, one missing result provider or one overall result with no
              // available combination clears this flag. The breaks then leave all three loops, and
              // the member is left untouched in storage.
              bool allResultsAvailable = true;
              for (int index = 0; index < list.Count; ++index)
              {
                foreach (SingleCheckSectionPosition section in checkPositionMap.GetSections(key1, list[index]))
                {
                  foreach (ISectionExtremeBase sectionExtremeBase in (section.Section as ISectionBase).SectionExtremes)
                  {
                    IResultInSectionProvider resultsInSection = RcsProject.ProjectResults.GetResultsInSection((IModelItem) sectionExtremeBase, false);
                    if (resultsInSection == null)
                    {
                      allResultsAvailable = false;
                      break;
                    }
                    IConcreteMemberData attribute = ((IMemberAttributes) sectionExtremeBase.CheckMember).GetAttribute<IConcreteMemberData>();
                    // The settings depend on the member's calculation setup and member type,
                    // whether the section is staged, and whether the extreme's reinforcement
                    // section contains a tendon. The same settings are rebuilt the same way in the
                    // second pass.
                    ResultProviderSettings rsSettings = new ResultProviderSettings(attribute.GetCalculationSetup(), RcsProject.ProjectData, RcsProject.ProjectDataConcrete, attribute.MemberType, section.Section is GALVENO.Services.Concrete.ServicePoint.IStagedSection, sectionExtremeBase.ReinfSection.ExistTendon());
                    // The pattern test fails both when the overall result is null and when it is
                    // not a ResOverallCheck, so either case counts as unavailable.
                    if (!(resultsInSection.GetOverallResult(rsSettings, true) is ResOverallCheck resOverallCheck) || !resOverallCheck.AllAvailableResult.Any<IResOneCombiBase>())
                    {
                      allResultsAvailable = false;
                      break;
                    }
                  }
                  // This break and the next one pass the failure out of the section loop and then
                  // the position loop, after the inner break has left the extreme loop.
                  if (!allResultsAvailable)
                    break;
                }
                if (!allResultsAvailable)
                  break;
              }
              if (allResultsAvailable)
              {
                // The old result for this member, result class and key is removed before the new
                // one is created, so storage holds at most one such entry per member after Add.
                ICheckResult1DKey result1D = Project.CheckResultStorage.GetResult1D(empty, key1, (IModelItem) rcDesignRatio);
                if (result1D != null)
                  Project.CheckResultStorage.Remove(result1D);
                ICheckResult1D checkResult = CheckResultStorageFactory.CreateResult1D(key1, (IModelItem) rcDesignRatio, empty);
                new DesignMemberWrapper(key1 as IDesignMember);
                // The first import issue whose model item id matches the check member's id is
                // passed into every ResultOverallCheck built for this member. When no issue
                // matches, null is passed.
                CheckMemberBase checkMemberBase = MemberDesignGroupTools.GetCheckMember(Project.StructuralModel, key1);
                INonConformityIssues nonConformityIssue = RcsProject.ImportIssues.FirstOrDefault<INonConformityIssues>((Func<INonConformityIssues, bool>) (st => st.ModelItem.Id == checkMemberBase.Id));
                // Second pass: it builds the results, and it runs only once every extreme has
                // passed the availability check.
                for (int index = 0; index < list.Count; ++index)
                {
                  foreach (SingleCheckSectionPosition section in checkPositionMap.GetSections(key1, list[index]))
                  {
                    // Only point positions produce results. Sections of other position types add
                    // nothing, although the member's 1D result is still stored at the end.
                    if (section is SingleCheckSectionPointPosition sectionPointPosition)
                    {
                      IReinforcedSectModelFactory factory = reinforcedSectModelFactory;
                      double relativePos = sectionPointPosition.RelativePos;
                      double absolutePos = sectionPointPosition.AbsolutePos;
                      SectionLocation location = sectionPointPosition.Location;
                      // These three accumulators gather data across all stages of this section and
                      // feed the overall envelope built after the stage loop. The per-stage ones
                      // declared inside the loop feed only that stage's envelope.
                      IList<IResultCheckBase> combiResults1 = (IList<IResultCheckBase>) new List<IResultCheckBase>();
                      IDictionary<IResultCheckBase, object> collectionCheckTags = (IDictionary<IResultCheckBase, object>) new Dictionary<IResultCheckBase, object>();
                      IDictionary<IResultCheckBase, int> combiDescription = (IDictionary<IResultCheckBase, int>) new Dictionary<IResultCheckBase, int>();
                      // Without combination descriptions the stage loop does not run, and the
                      // accumulators stay empty when the overall envelope is built.
                      if (section.CombiDescriptions != null)
                      {
                        // Stage ids come from the second item of each description, gathered over
                        // all extremes and then deduplicated. For example, extreme A listing
                        // stages 1 and 2 and extreme B listing stages 2 and 3 give the loop the
                        // ids 1, 2 and 3.
                        List<int> source = new List<int>();
                        foreach (Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>> combiDescription1 in section.CombiDescriptions)
                          source.AddRange(combiDescription1.Item2.Select<Tuple<CombinationType, int, IModelItem>, int>((Func<Tuple<CombinationType, int, IModelItem>, int>) (st => st.Item2)));
                        using (IEnumerator<int> enumerator = source.Distinct<int>().GetEnumerator())
                        {
                          while (enumerator.MoveNext())
                          {
                            int idStage = enumerator.Current;
                            IList<IResultCheckBase> combiResults2 = (IList<IResultCheckBase>) new List<IResultCheckBase>();
                            IDictionary<IResultCheckBase, object> collectionCheckTags1 = (IDictionary<IResultCheckBase, object>) new Dictionary<IResultCheckBase, object>();
                            IDictionary<IResultCheckBase, int> combiDescription2 = (IDictionary<IResultCheckBase, int>) new Dictionary<IResultCheckBase, int>();
                            foreach (ISectionExtremeBase extr in (section.Section as ISectionBase).SectionExtremes)
                            {
                              // An extreme takes part in a stage only if its own description list
                              // contains that stage id. In the example above, stage 1 uses extreme
                              // A only, stage 2 uses both, and stage 3 uses B only.
                              Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>> collectionCheckTag = section.CombiDescriptions.FirstOrDefault<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>>((Func<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>, bool>) (st => st.Item1 == extr));
                              if (collectionCheckTag != null)
                              {
                                if (collectionCheckTag.Item2.FirstOrDefault<Tuple<CombinationType, int, IModelItem>>((Func<Tuple<CombinationType, int, IModelItem>, bool>) (st => st.Item2 == idStage)) != null)
                                {
                                  // The rotation comes from the section's presentation attribute
                                  // and is used only for the EyEz horizontal cut below.
                                  double rotation = SelectedSingleCheckSectionLcsRotation(section.Section);
                                  IConcreteMemberData attribute = ((IMemberAttributes) extr.CheckMember).GetAttribute<IConcreteMemberData>();
                                  ResultProviderSettings rsSettings = new ResultProviderSettings(attribute.GetCalculationSetup(), RcsProject.ProjectData, RcsProject.ProjectDataConcrete, attribute.MemberType, section.Section is GALVENO.Services.Concrete.ServicePoint.IStagedSection, extr.ReinfSection.ExistTendon());
                                  IResOneCombiBase resOneCombiBase = (IResOneCombiBase) null;
                                  // If the extreme has no result provider, or its overall result
                                  // is not an IResOneCombiBase, nothing is added for this extreme.
                                  // The tag and description steps below are skipped as well, since
                                  // both require a result.
                                  IResultInSectionProvider resultsInSection = RcsProject.ProjectResults.GetResultsInSection((IModelItem) extr, false);
                                  if (resultsInSection != null)
                                    resOneCombiBase = resultsInSection.GetOverallResult(rsSettings, true) as IResOneCombiBase;
                                  if (resOneCombiBase != null)
                                  {
                                    // The overall result is read as a ResOverallCheck. Its first
                                    // ULS diagram capacity entry, if present, holds the
                                    // per-combination results that receive interaction diagram
                                    // cuts.
                                    ResULSDiagramCapacity ulsCapacity = (resOneCombiBase as ResOverallCheck).AllAvailableResult.OfType<ResULSDiagramCapacity>().FirstOrDefault<ResULSDiagramCapacity>();
                                    if (ulsCapacity != null)
                                    {
                                      foreach (IResOneCombiBase resOneCombiBase1 in ulsCapacity.CombiResults)
                                      {
                                        // For each combination, a reinforced section model is
                                        // requested for its total model type, using the real
                                        // reinforcement section and that combination's material
                                        // parameters. A null model or a null diagram leaves the
                                        // combination without graph lines.
                                        bool allowFindOnly2D = ((ResultDiagramCapacityOneCombi) resOneCombiBase1).AllowFindOnly2D;
                                        IMatDiagramConcreteParam matDiagramConcreteParam = this.GetMatDiagramConcreteParam(extr, factory, (IResultCheckBase) resOneCombiBase1);
                                        IReinforcedSectModel reinforcedSectModel = factory.GetModel(resOneCombiBase1.ModelTypeTot, extr.GetRealReinfSection(RcsProject.ConcreteSetup), matDiagramConcreteParam, false);
                                        if (reinforcedSectModel != null)
                                        {
                                          InteractionDiagram intDiagram = reinforcedSectModel.InteractionDiagram as InteractionDiagram;
                                          if (reinforcedSectModel.InteractionDiagram != null)
                                          {
                                            // Every cut is taken at the combination's design force
                                            // Fd. The horizontal EyEz cut uses the section
                                            // rotation, and the other four cuts use the
                                            // combination's AllowFindOnly2D flag.
                                            resOneCombiBase1.ExtremeName = extr.ExtremeCombiDescription(resOneCombiBase1.CombiType);
                                            ((ResultDiagramCapacityOneCombi) resOneCombiBase1).GraphLinesHorizontalCutEyEz = intDiagram.GraphLinesHorizontalCutEyEz(resOneCombiBase1.Fd, rotation);
                                            ((ResultDiagramCapacityOneCombi) resOneCombiBase1).GraphLinesHorizontalCutMyMz = intDiagram.GraphLinesHorizontalCutMyMz(resOneCombiBase1.Fd, allowFindOnly2D);
                                            ((ResultDiagramCapacityOneCombi) resOneCombiBase1).GraphLinesVericalCutNM = intDiagram.GraphLinesVericalCutNM(resOneCombiBase1.Fd, allowFindOnly2D);
                                            ((ResultDiagramCapacityOneCombi) resOneCombiBase1).GraphLinesVericalCutNMy = intDiagram.GraphLinesVericalCutNMy(resOneCombiBase1.Fd, allowFindOnly2D);
                                            ((ResultDiagramCapacityOneCombi) resOneCombiBase1).GraphLinesVericalCutNMz = intDiagram.GraphLinesVericalCutNMz(resOneCombiBase1.Fd, allowFindOnly2D);
                                          }
                                        }
                                      }
                                    }
                                    // The same result goes into the stage list and the overall
                                    // list. An extreme that appears in two stages is therefore
                                    // added twice to the overall list, and its interaction
                                    // diagrams are added once per occurrence.
                                    combiResults2.Add((IResultCheckBase) resOneCombiBase);
                                    combiResults1.Add((IResultCheckBase) resOneCombiBase);
                                  }
                                  // Tags are matched first by extreme and then by combination
                                  // type. For each available result, the first tag with the same
                                  // CombiType gives the caption, and a null caption is ignored.
                                  IList<Tuple<CombinationType, object>> tags = (IList<Tuple<CombinationType, object>>) null;
                                  if (section.Tags != null)
                                  {
                                    Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>> tuple = section.Tags.FirstOrDefault<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>>>((Func<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>>, bool>) (st => st.Item1 == extr));
                                    if (tuple != null)
                                      tags = tuple.Item2;
                                    if (tags != null && resOneCombiBase != null)
                                    {
                                      foreach (IResOneCombiBase resOneCombiBase2 in ((ResOverallCheck) resOneCombiBase).AllAvailableResult)
                                      {
                                        Tuple<CombinationType, object> tag = tags.FirstOrDefault<Tuple<CombinationType, object>>((Func<Tuple<CombinationType, object>, bool>) (st => st.Item1 == resOneCombiBase2.CombiType));
                                        object obj = (object) null;
                                        if (tag != null)
                                          obj = tag.Item2;
                                        if (obj != null)
                                        {
                                          // Dictionary.Add throws on a duplicate key within one
                                          // stage. The overall dictionary is set by key, since one
                                          // extreme's result can reach it through more than one
                                          // stage.
                                          collectionCheckTags1.Add((IResultCheckBase) resOneCombiBase2, obj);
                                          collectionCheckTags[(IResultCheckBase) resOneCombiBase2] = obj;
                                        }
                                      }
                                    }
                                  }
                                  // Descriptions are matched the same way, by extreme and then by
                                  // combination type only, not by stage id. The value stored is
                                  // the id of the description's third item.
                                  IList<Tuple<CombinationType, int, IModelItem>> source1 = (IList<Tuple<CombinationType, int, IModelItem>>) null;
                                  if (section.CombiDescriptions != null)
                                  {
                                    Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>> tuple = section.CombiDescriptions.FirstOrDefault<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>>((Func<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>, bool>) (st => st.Item1 == extr));
                                    if (tuple != null)
                                      source1 = tuple.Item2;
                                    if (source1 != null && resOneCombiBase != null)
                                    {
                                      foreach (IResOneCombiBase resOneCombiBase3 in ((ResOverallCheck) resOneCombiBase).AllAvailableResult)
                                      {
                                        Tuple<CombinationType, int, IModelItem> description = source1.FirstOrDefault<Tuple<CombinationType, int, IModelItem>>((Func<Tuple<CombinationType, int, IModelItem>, bool>) (st => st.Item1 == resOneCombiBase3.CombiType));
                                        IModelItem modelItem = (IModelItem) null;
                                        if (description != null)
                                          modelItem = description.Item3;
                                        if (modelItem != null)
                                        {
                                          int num = 0;
                                          if (modelItem != null)
                                            num = modelItem.Id;
                                          combiDescription2.Add((IResultCheckBase) resOneCombiBase3, num);
                                          combiDescription[(IResultCheckBase) resOneCombiBase3] = num;
                                        }
                                      }
                                    }
                                  }
                                }
                              }
                            }
                            // The stage envelope is built from the ResOverallCheck entries
                            // collected for this stage. A null envelope means this stage adds no
                            // entry to the 1D result.
                            IResultCheckBase result = ResOverallCheck.CreateEnvelopeOverallCheck(combiResults2.OfType<ResOverallCheck>());
                            if (result != null)
                            {
                              // The stage id is passed as the last argument. The overall envelope
                              // below passes 0 in the same place.
                              ResultOverallCheck resultOverallCheck = new ResultOverallCheck(absolutePos, result, nonConformityIssue, location, idStage);
                              // Captions are looked up by the per-extreme result objects used as
                              // dictionary keys. CreateColumnResult is called right before each
                              // Add, so it runs only when a caption matched.
                              if (collectionCheckTags1.Any<KeyValuePair<IResultCheckBase, object>>())
                              {
                                foreach (IResOneCombiBase resOneCombiBase in ((ResOverallCheck) result).AllAvailableResult)
                                {
                                  object caption = (object) null;
                                  collectionCheckTags1.TryGetValue((IResultCheckBase) resOneCombiBase, out caption);
                                  if (caption != null)
                                  {
                                    resultOverallCheck.CreateColumnResult();
                                    ((IList<Tuple<IResultCheckBase, object>>) resultOverallCheck.ColumnResult).Add(new Tuple<IResultCheckBase, object>((IResultCheckBase) resOneCombiBase, caption));
                                  }
                                }
                              }
                              // Combination item ids are attached the same way as the captions. An
                              // envelope result with no entry in the stage dictionary gets no
                              // description.
                              if (combiDescription2.Any<KeyValuePair<IResultCheckBase, int>>())
                              {
                                foreach (IResOneCombiBase resOneCombiBase in ((ResOverallCheck) result).AllAvailableResult)
                                {
                                  int num = 0;
                                  if (combiDescription2.TryGetValue((IResultCheckBase) resOneCombiBase, out num))
                                  {
                                    resultOverallCheck.CreateCombiDescriptions();
                                    resultOverallCheck.CombiDescriptions.Add(new Tuple<IResultCheckBase, int>((IResultCheckBase) resOneCombiBase, num));
                                  }
                                }
                              }
                              // Interaction diagrams are collected from the ULS capacity entry of
                              // every result in this stage, not just from those in the envelope.
                              foreach (IResultCheckBase result1 in (IEnumerable<IResultCheckBase>) combiResults2)
                              {
                                ResULSDiagramCapacity diagramCapacity = ((ResOverallCheck) result1).AllAvailableResult.OfType<ResULSDiagramCapacity>().FirstOrDefault<ResULSDiagramCapacity>();
                                if (diagramCapacity != null)
                                {
                                  foreach (IResOneCombiBase resOneCombiBase in diagramCapacity.CombiResults)
                                    resultOverallCheck.AddInteractionDiagram((IResultCheckBase) resOneCombiBase);
                                }
                              }
                              // Each stage entry is added before the section's overall entry, so
                              // the entries for one section appear in stage order followed by the
                              // stage-0 envelope.
                              checkResult.Add((IResultCheckBase) resultOverallCheck);
                            }
                          }
                        }
                      }
                      // The overall envelope covers every result collected over all stages of this
                      // section, with the captions and ids merged by key in the by-key
                      // dictionaries.
                      IResultCheckBase result2 = ResOverallCheck.CreateEnvelopeOverallCheck(combiResults1.OfType<ResOverallCheck>());
                      if (result2 != null)
                      {
                        ResultOverallCheck resultOverallCheck = new ResultOverallCheck(absolutePos, result2, nonConformityIssue, location, 0);
                        if (collectionCheckTags.Any<KeyValuePair<IResultCheckBase, object>>())
                        {
                          foreach (IResOneCombiBase resOneCombiBase in ((ResOverallCheck) result2).AllAvailableResult)
                          {
                            object caption = (object) null;
                            collectionCheckTags.TryGetValue((IResultCheckBase) resOneCombiBase, out caption);
                            if (caption != null)
                            {
                              resultOverallCheck.CreateColumnResult();
                              ((IList<Tuple<IResultCheckBase, object>>) resultOverallCheck.ColumnResult).Add(new Tuple<IResultCheckBase, object>((IResultCheckBase) resOneCombiBase, caption));
                            }
                          }
                        }
                        if (combiDescription.Any<KeyValuePair<IResultCheckBase, int>>())
                        {
                          foreach (IResOneCombiBase resOneCombiBase in ((ResOverallCheck) result2).AllAvailableResult)
                          {
                            int num = 0;
                            if (combiDescription.TryGetValue((IResultCheckBase) resOneCombiBase, out num))
                            {
                              resultOverallCheck.CreateCombiDescriptions();
                              resultOverallCheck.CombiDescriptions.Add(new Tuple<IResultCheckBase, int>((IResultCheckBase) resOneCombiBase, num));
                            }
                          }
                        }
                        foreach (IResultCheckBase result3 in (IEnumerable<IResultCheckBase>) combiResults1)
                        {
                          ResULSDiagramCapacity diagramCapacity = ((ResOverallCheck) result3).AllAvailableResult.OfType<ResULSDiagramCapacity>().FirstOrDefault<ResULSDiagramCapacity>();
                          if (diagramCapacity != null)
                          {
                            foreach (IResOneCombiBase resOneCombiBase in diagramCapacity.CombiResults)
                              resultOverallCheck.AddInteractionDiagram((IResultCheckBase) resOneCombiBase);
                          }
                        }
                        checkResult.Add((IResultCheckBase) resultOverallCheck);
                      }
                    }
                  }
                }
                // The new result is added even when no point position produced an entry, and it
                // replaces the removed one.
                Project.CheckResultStorage.Add((ICheckResult1DKey) checkResult);
                anyStored = true;
              }
            }
          }
        }
      }
      // Commit runs once, and only when at least one member was stored in this call.
      if (anyStored)
        Project.CheckResultStorage.Commit();
      // The view is refreshed only while the main view action is DoCheckResults. Delegate equality
      // compares target and method, so the newly created delegate matches one built from the same
      // method on this instance.
      if (!(actionMainView == new Action<object[]>(DoCheckResults)))
        return;
      // Deactivating before activating makes the check results task rebuild from the storage just
      // committed.
      DeactivateCheckResultsTask();
      ActivateCheckResultsTask();
    }

    /// <summary>
    /// Returns the CssRotation of the section's presentation attribute, or 0.0 when the section has
    /// no such attribute.
    /// </summary>
    private double SelectedSingleCheckSectionLcsRotation(
      GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection selectedCheckSection)
    {
      IPresentationAttribute attribute = ((IMemberAttributes) selectedCheckSection).GetAttribute<IPresentationAttribute>();
      return attribute != null ? attribute.CssRotation : 0.0;
    }

    /// <summary>
    /// Returns null unless the section is a section extreme whose check member has concrete member
    /// data. Callers pass the result straight to the model factory.
    /// </summary>
    private IMatDiagramConcreteParam GetMatDiagramConcreteParam(
      GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
      IReinforcedSectModelFactory modelFactory,
      IResultCheckBase result)
    {
      if (section != null && section is ISectionExtremeBase)
      {
        ISectionExtremeBase isectionExtremeBase = section as ISectionExtremeBase;
        GALVENO.Services.MemberData.Concrete.IConcreteMemberData attribute = ((IMemberAttributes) isectionExtremeBase.CheckMember).GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>();
        if (attribute != null)
        {
          // Staged sections get the extended parameters: the loads object from the calculation's
          // loads factory and a null earliest initial history component. Other sections use the
          // shorter constructor, with the member data, time axis index, time and section.
          if (section is GALVENO.Services.Concrete.ServicePoint.IStagedSection)
          {
            if (result is IResOneCombiBase resOneCombiBase)
            {
              CombinationType combiType = resOneCombiBase.CombiType;
              IModelType modelTypeIni = resOneCombiBase.ModelTypeIni;
            }
            IHistoryComponentInitial earliestHistoryInit = (IHistoryComponentInitial) null;
            // The as-cast passes null when the loads object is not an ILoadsInSection.
            object loadsObject = CalculationControl.LoadsInSectionFactory.GetLoadsObject((ISectionExtremeBase) isectionExtremeBase);
            return (IMatDiagramConcreteParam) new MatDiagramConcreteParam(attribute, isectionExtremeBase.DesignMemberTimeAxisIndex, isectionExtremeBase.Time, isectionExtremeBase.Section as ISectionBase, earliestHistoryInit, loadsObject as ILoadsInSection);
          }
          return (IMatDiagramConcreteParam) new MatDiagramConcreteParam(attribute, isectionExtremeBase.DesignMemberTimeAxisIndex, isectionExtremeBase.Time, isectionExtremeBase.Section as ISectionBase);
        }
      }
      return (IMatDiagramConcreteParam) null;
    }
  }
}
