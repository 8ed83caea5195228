/*
 * Builds the list for a project information panel from the Redux store state: nonconformity issues
 * held in the state, then issues from the active steel model's geometry, then summary entries for
 * the current results. The store subscription runs OnStateChanged only when results, issues, model
 * issues or analysis type change, and each run replaces Items with a new default collection view
 * and raises a property change. For concrete models the analysis type chooses between linear
 * entries and nonlinear entries, which GetConcreteNLASummaryResults builds using
 * GetConcreteResultInfoValues and GetAppliedLoadPercentageData. Other model types take ULS,
 * buckling and SLS entries from SummaryResultsBuilder.
 */
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Data;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Structure;
using PrideZa.Structure;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using PrideZa.SMember.Properties;
using PrideZa.SMemberStore.States;
using GALVENO;
using GALVENO.StructModel.Loading.Types;
using GALVENO.Results.Checks;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using AnalysisModel;
using GALVENO.Services.NonConformity;
using System.Windows.Input;
using GALVENO.StructModel.Loading;


namespace PrideZa.SMember.ViewModels
{
    public partial class ProjectInfoViewModel : ReduxViewModelBase
    {
        public ProjectInfoViewModel(IStore<SMemberState> store) : base(store, null)
        {
           // The subscription ties OnStateChanged to the store, and Items stays null until
           // OnStateChanged first runs.
           SubsribeStoreChanges();
        }

        /// <summary>
        /// A new view is assigned on every handled state change rather than the old one being
        /// updated, so bindings only see new content through the property change raised at the end
        /// of OnStateChanged.
        /// </summary>
        public ICollectionView Items { get; private set; }

        protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
        {
              // The anonymous projection is compared member by member with each member's default
              // Equals, so a state change that leaves results, both issue collections and the
              // analysis type equal is ignored.
              return ObservableExtensions.Subscribe(Observable.DistinctUntilChanged(store, s => new
              {
                  s.Results,
                  s.NonConformityIssues,
                  ModelNonConformityIssues = (s.ActiveModel as ISteelStructureModel)?.GeometricalModel?.NonConformityIssues,
                  AnalysisType = s.AppStateNotPersistent?.ResultsDrawingSetup?.SetupAnalysisType.AnalysisType
              }), new Action<SMemberState>(OnStateChanged));
        }

        /// <summary>
        /// Items keeps a fixed order: state issues first, then geometry issues of the active model,
        /// then result entries. When there are no check results only the issues are listed.
        /// </summary>
        private void OnStateChanged(SMemberState state)
        {
            var nonConformityIssues = state.NonConformityIssues;
            // Selection is deferred; the ToList calls further down materialize every wrapper at
            // once.
            IEnumerable<object> problems = Enumerable.Select<INonConformityIssue, NonconformityVM>(nonConformityIssues, x => new NonconformityVM(x));
            
            // Null when the active model is not an ISteelStructureModel or has no geometry or
            // issue data; in that case only the state issues are kept.
            IList<INonConformityIssue> nonconformityIssues = 
                (state.ActiveModel is ISteelStructureModel sm) ? sm.GeometricalModel?.NonConformityIssues?.AllNonConformityIssues : null;

            var nonconformities = nonconformityIssues?.Select(x => new NonconformityVM(x));

            if (nonconformities != null)
            {
                problems = problems.Concat(nonconformities);
            }

            var results = state.Results;
            var results2 = results?.CheckResults;
            // Without check results no summary entries can be built, so the view is published from
            // the issues alone and the method returns before touching the drawing setup.
            if (results2 == null)
            {
                Items = CollectionViewSource.GetDefaultView(problems.ToList());
                RaisePropertyChanged(Page.UpdateDirectory(21654));
                return;
            }

            var list = new List<object>();
            var st = state.AppStateNotPersistent.ResultsDrawingSetup;

            // The model type of the results drawing setup, not the type of the active model,
            // chooses which kind of summary is built.
            var setup = st.SetupAnalysisType;
            var setupType = setup.ModelType;
            if (setupType == StructureModelType.Concrete)
            {
                var setupAnalysisType = setup.AnalysisType;

                // Linear concrete analysis lists crack width entries first, then a single linear
                // results entry if the FEM results report results.
                if (setupAnalysisType == SolverAnalysisType.Linear)
                {
                    var concreteCrackWidthCheckResults = state.ConcreteCrackWidthCheckResults;
                    if (concreteCrackWidthCheckResults != null && concreteCrackWidthCheckResults.Count > 0)
                    {
                        IEnumerable<ConcreteInfoViewModel> concreteCrackWidthData = GetConcreteCrackWidthData(state.ProjectData.Project.StructuralModel.CodeSetup, concreteCrackWidthCheckResults);

                        list.AddRange(concreteCrackWidthData);
                    }

                    var femResults = state.Results.FemResults;
                    if (femResults != null && femResults.HasResults)
                    {
                        list.Add(new LinResultsInfoViewModel
                        {
                            Title = Resources.LinearAnalysisResults ?? "",
                            AnalysisItem = new AnalysisItemData { IsCalculated = true }
                        });

                    }
                }
                else
                {
                    // Nonlinear concrete analysis: element results and frame results each produce
                    // up to four entries from GetConcreteNLASummaryResults, followed by an
                    // optional buckling entry.
                    var checkResults = state.Results.CheckResults;
                    if ((checkResults is { ElementResults: not null } check))
                    {
                        if (state.Results.CheckResults.ElementResults is { } results1)
                        {
                            // The full load case list is passed; GetConcreteNLASummaryResults
                            // splits it into ultimate and serviceability groups by check type.
                            List<KeyValuePair<int, IStructureLoadCase>> structureLoadCses = state.StructureModel.Loading.LoadCases.ToList();


                            var concreteCrackWidth = GetConcreteNLASummaryResults(results1, structureLoadCses);
                            // Prefixes the check type text of every element entry with a fixed
                            // string, so element entries and the frame entries below carry
                            // different labels.
                            concreteCrackWidth.ForEach(it => it.ConcreteNLACheckType = String.Concat(Page.UpdateDirectory(54956), it.ConcreteNLACheckType));
                            list.AddRange(concreteCrackWidth);
                        }
                    }

                    var results2Data = state.Results.CheckResults;
                    if (results2Data is { FrameNLAAnalysisResults: not null } results2Data2)
                    {
                        if (state.Results.CheckResults.FrameNLAAnalysisResults is { } results2Data3)
                        {
                            List<KeyValuePair<int, IStructureLoadCase>> structureLoadCsesCrackS = state.StructureModel.Loading.LoadCases.ToList();
                            var concreteCrackWidthS = GetConcreteNLASummaryResults(results2Data3, structureLoadCsesCrackS);
                            // Frame entries get their own prefix string, which keeps their labels
                            // apart from the element entries added above.
                            concreteCrackWidthS.ForEach(it => it.ConcreteNLACheckType = String.Concat(Page.UpdateDirectory(54971),
                                it.ConcreteNLACheckType));
                            list.AddRange(concreteCrackWidthS);
                        }
                    }

                    var resultsData = state.Results.CheckResults;
                    if (resultsData is { StabilityAnalysisResults: not null })
                    {
                        SummaryResults summaryResults = new SummaryResults();
                        summaryResults.BucklingAnalysisDone = true;
                        // Takes the first value of each eigen array, or 0 for an empty array, then
                        // the smallest of these; with no arrays at all DefaultIfEmpty makes the
                        // result 0. Example: first values 3.2 and 1.8 give 1.8.
                        summaryResults.MinCriticalLoadFactor = state.Results.CheckResults.StabilityAnalysisResults.EigenResults.EigenArrays.Select(x => x.Values.FirstOrDefault()).DefaultIfEmpty(0.0).Min();

                        // The buckling entry is added only when SummaryResults reports buckling
                        // results from the values set just above.
                        if (summaryResults.HasBucklingResults)
                        {
                            list.Add(new BucklingInfoViewModel { Title = Resources.Buckling, CriticalLoadFactor = summaryResults.CriticalLoadFactor });

                        }
                    }

                }

                problems = problems.Concat(list);
                Items = CollectionViewSource.GetDefaultView(problems.ToList());

                // Grouping is added only when nonlinear entries could have been built, so a linear
                // concrete list stays ungrouped.
                if (state.Results.CheckResults is { ElementResults: not null } || state.Results.CheckResults is { FrameNLAAnalysisResults: not null })
                {
                    PropertyGroupDescription groupDescription = new PropertyGroupDescription(Page.UpdateDirectory(21665));
                    Items.GroupDescriptions.Add(groupDescription);
                }
            }
            else
            {
                // For non-concrete models the builder derives every summary value from the check
                // results, active model and code settings.
                var summaryResults = SummaryResultsBuilder.Build(state.Results.CheckResults, state.ActiveModel, state.StructureModel.CodeSettings);
                if (summaryResults.HasUlsResults)
                {
                    list.Add(new CheckInfoViewModel { Title = Resources.Uls, Result = summaryResults.UlsCheckResult });
                    // The plates title joins the ULS text, a separator string and the plates text;
                    // the SLS plates title below is built the same way.
                    list.Add(new PlatesInfoViewModel { Title = String.Concat(Resources.Uls, Page.UpdateDirectory(21674), Resources.Plates), Result = summaryResults.UlsPlatesResult });
                }

                if (summaryResults.HasBucklingResults)
                {
                    list.Add(new BucklingInfoViewModel { Title = Resources.Buckling, CriticalLoadFactor = summaryResults.CriticalLoadFactor });
                }

                if (summaryResults.HasSlsResults)
                {
                    list.Add(new CheckInfoViewModel { Title = Resources.Sls, Result = summaryResults.SlsCheckResult });
                    list.Add(new PlatesInfoViewModel { Title = String.Concat(Resources.Sls, Page.UpdateDirectory(21674), Resources.Plates), Result = summaryResults.SlsPlatesResult });
                }

                if (state.Results.FemResults.HasResults)
                {
                    list.Add(new LinResultsInfoViewModel
                    {
                        Title = Resources.LinearAnalysisResults ?? "",
                        AnalysisItem = new AnalysisItemData { IsCalculated = true }
                    });

                }

                problems = problems.Concat(list);
                Items = CollectionViewSource.GetDefaultView(problems.ToList());
            }

            // Bindings to Items pick up the new view only through this notification.
            RaisePropertyChanged(Page.UpdateDirectory(21654));
        }


        /// <summary>
        /// Returns up to four entries, two per limit state group: ultimate load cases (Uls and
        /// UlsAccidental) and serviceability load cases (quasi-permanent, frequent and
        /// characteristic). A group with no matching load cases adds nothing, so a list without
        /// such cases yields an empty result.
        /// </summary>
        IEnumerable<ConcreteNLAInfoViewModel> GetConcreteNLASummaryResults(FrameNLAAnalysisResults results, IList<KeyValuePair<int, IStructureLoadCase>> structureLoadCases)
        {
            List<ConcreteNLAInfoViewModel> concreteNLAInfoData = new List<ConcreteNLAInfoViewModel>();

            // GET MAX Values
            CI.Common.UnitConverters.CheckValueConverter valueConverter = new CI.Common.UnitConverters.CheckValueConverter();
            // Only the unit text is wanted here; the value 0.0 just drives the converter.
            string unitsName = (string)valueConverter.Convert(0.0, typeof(string), Page.UpdateDirectory(21677), null);

            IEnumerable<KeyValuePair<int, IStructureLoadCase>> FEMloadCases = structureLoadCases.Where(lc => lc.Value.CheckType == LoadCaseCheckType.Uls || lc.Value.CheckType == LoadCaseCheckType.UlsAccidental);
            if (FEMloadCases.Any())
            {
                var percMax = this.GetConcreteResultInfoValues(results, FEMloadCases);
                var valueMaxPerc = (string)valueConverter.Convert(percMax.Item1, typeof(string), Page.UpdateDirectory(21694), null);
                // When the applied load percentage is below 1 (IsLess with tolerance 0.0001), the
                // formatted percentage and unit text wrapped in fixed strings are appended to the
                // limit state name; at full load the title is the name alone.
                string titleMaxPerc = String.Concat(Resources.UltimateLimitState,
                    percMax.Item1.IsLess(1.0, 0.0001) ? String.Concat(
                                Page.UpdateDirectory(21709), valueMaxPerc, Page.UpdateDirectory(21674), unitsName, Page.UpdateDirectory(21714)) : String.Empty);

                // Both entries of a group share the title and percentage; Item2 is shown under the
                // concrete strain label and Item3 under the reinforcement strain label.
                concreteNLAInfoData.Add(this.CreateConcreteNLAInfoViewModel(titleMaxPerc, percMax.Item1, Resources.ConcreteStrain, percMax.Item2));
                concreteNLAInfoData.Add(this.CreateConcreteNLAInfoViewModel(titleMaxPerc, percMax.Item1, Resources.ReinforcementStrain, percMax.Item3));
            }

            IEnumerable<KeyValuePair<int, IStructureLoadCase>> NLALoadCases = structureLoadCases.Where(lc => lc.Value.CheckType == LoadCaseCheckType.SlsQuasiPermanent || lc.Value.CheckType == LoadCaseCheckType.SlsFrequent || lc.Value.CheckType == LoadCaseCheckType.SlsCharacteristic);
            if (NLALoadCases.Any())
            {
                var percNla = this.GetConcreteResultInfoValues(results, NLALoadCases);
                var valueNlaPerc = (string)valueConverter.Convert(percNla.Item1, typeof(string), Page.UpdateDirectory(21694), null);
                // Serviceability title built the same way as the ultimate one, from the
                // serviceability group's own percentage.
                string titleNlaPerc = String.Concat(Resources.ServiceabilityLimitState,
                    percNla.Item1.IsLess(1.0, 0.0001) ? String.Concat(
                                Page.UpdateDirectory(21709), valueNlaPerc, Page.UpdateDirectory(21674), unitsName, Page.UpdateDirectory(21714)) : String.Empty);

                concreteNLAInfoData.Add(this.CreateConcreteNLAInfoViewModel(titleNlaPerc, percNla.Item1, Resources.ConcreteStrain, percNla.Item2));
                concreteNLAInfoData.Add(this.CreateConcreteNLAInfoViewModel(titleNlaPerc, percNla.Item1, Resources.ReinforcementStrain, percNla.Item3));
            }

            return concreteNLAInfoData;
        }

        /// <summary>
        /// Returns the applied load percentage, the largest section utilization and the largest
        /// crack utilization. When some load case stopped below full load, only that case is
        /// scanned; otherwise every given case is.
        /// </summary>
        Tuple<double, double, double> GetConcreteResultInfoValues(FrameNLAAnalysisResults results, IEnumerable<KeyValuePair<int, IStructureLoadCase>> structureLoadCases)
        {
            bool first = false;
            double maxConcreteResultValueMax = 0.0;
            double maxConcreteResultValueCracks = 0.0;


            var appliedLoadPercentageData = this.GetAppliedLoadPercentageData(results, structureLoadCases);
            // Example: case 3 reached 1.0 and case 5 reached 0.7, so only case 5 is scanned and
            // 0.7 is returned as the percentage. At exactly 1.0 the id from
            // GetAppliedLoadPercentageData is ignored.
            IEnumerable<KeyValuePair<int, IStructureLoadCase>> loadCasesToCheck = (appliedLoadPercentageData.Item2 != 1.0) ? structureLoadCases.Where(lc => lc.Key == appliedLoadPercentageData.Item1).ToDictionary(x => x.Key, y => y.Value) : structureLoadCases;

            foreach (var lc in loadCasesToCheck)
            {
                var loadCaseID = lc.Key;
                // Results are matched to the load case by key with a linear search over the
                // concrete results.
                var concreteResults2 = results.ConcreteResults.FirstOrDefault(concRes => concRes.Key == loadCaseID);
                foreach (var concreteStripData in concreteResults2.Value.ElementResults)
                {
                    // Each strip is fetched with ElementAt by index, and every cross-section
                    // result within it is visited.
                    for (int c = 0; c < concreteStripData.Value.Count; c++) // for each element strip
                    {
                        foreach (var checkValue in concreteStripData.Value.ElementAt(c).CssResults)
                        {
                            // The first flag only turns true once a section carries a crack
                            // result; until then the strain maximum is still compared, so
                            // sections that lack crack values cannot replace a larger strain value.
                            if (!first)
                            {
                                maxConcreteResultValueMax = Math.Max(maxConcreteResultValueMax, checkValue.GetCheckValue(CheckValueType.Utilization, true));
                                ResultValue crackResultValueCheckValue = checkValue.CrackResultValue;
                                if (crackResultValueCheckValue != null)
                                {
                                    // If no utilization is stored, TryGetValue leaves the out
                                    // value at 0, so the crack maximum can start from 0.
                                    crackResultValueCheckValue.Values.TryGetValue(CheckValueType.Utilization, out float resultValue);
                                    maxConcreteResultValueCracks = resultValue;
                                    first = true;
                                }
                            }
                            else
                            {
                                var checkValueValue = checkValue.GetCheckValue(CheckValueType.Utilization, true);
                                // The 1E-10 tolerance means a value equal to the current maximum
                                // does not replace it.
                                if (checkValueValue.IsGreater(maxConcreteResultValueMax, 1E-10))
                                {
                                    maxConcreteResultValueMax = checkValueValue;
                                }

                                ResultValue crackResultValueCheckValue;
                                if ((crackResultValueCheckValue = checkValue.CrackResultValue) != null)
                                {
                                    crackResultValueCheckValue.Values.TryGetValue(CheckValueType.Utilization, out float valueCracks);
                                    // Crack maximum uses the same tolerance rule as the section
                                    // maximum above.
                                    if (((double)valueCracks).IsGreater(maxConcreteResultValueCracks, 1E-10))
                                    {
                                        maxConcreteResultValueCracks = valueCracks;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Item1 of the tuple is the applied percentage and not a utilization;
            // CreateConcreteNLAInfoViewModel uses it to decide between Ok and Fail.
            return Tuple.Create<double, double, double>(appliedLoadPercentageData.Item2, maxConcreteResultValueMax, maxConcreteResultValueCracks);
        }

        /// <summary>
        /// Finds the load case with the lowest applied load percentage below 1.0, within tolerance
        /// 0.0001. A case replaces the current choice only when it is lower, so among equal values
        /// the first wins. Example: percentages 0.9, 0.6, 0.6 select the first 0.6 case. If no case
        /// is below 1.0, the default pair of id 1 and 1.0 is returned.
        /// </summary>
        Tuple<int, double> GetAppliedLoadPercentageData(FrameNLAAnalysisResults results, IEnumerable<KeyValuePair<int, IStructureLoadCase>> structureLoadCases)
        {
            double appliedLoadPercentage = 1.0;
            int loadCaseId = 1;
            foreach (KeyValuePair<int, IStructureLoadCase> lc in structureLoadCases)
            {
                var loadCaseID = lc.Key;
                // Analysis results are looked up by load case key, the same way
                // GetConcreteResultInfoValues looks up concrete results.
                KeyValuePair<int, AnalysisResult> frc = results.AnalysisResults.FirstOrDefault(concRes => concRes.Key == loadCaseID);
                if (frc.Value.AppliedLoadPercentage.IsLess(appliedLoadPercentage, 0.0001))
                {
                    loadCaseId = lc.Key;
                    appliedLoadPercentage = frc.Value.AppliedLoadPercentage;
                }
            }
            return Tuple.Create<int, double>(loadCaseId, appliedLoadPercentage);
        }

        /// <summary>
        /// Wraps one strain value in an entry titled with the check type text. It counts as Ok only
        /// when the value is below 1 and the load was fully applied, both within 0.0001. Example:
        /// 0.8 at full load is Ok, 0.8 at 0.7 load is Fail, and 1.2 at full load is Fail.
        /// </summary>
        ConcreteNLAInfoViewModel CreateConcreteNLAInfoViewModel(string checkType, double appliedLoadPercentage, string name, double value)
        {
            ConcreteNLAInfoViewModel concreteNLAInfoViewModel = new ConcreteNLAInfoViewModel();
       
            concreteNLAInfoViewModel.ConcreteNLACheckType = checkType;

            ConcreteInfoViewModel concreteData = new ConcreteInfoViewModel { ConcreteDescription = name };
            concreteData.ConcreteResultCheckType =
                (value.IsLess(1.0, 0.0001) && appliedLoadPercentage.IsEqual(1.0, 0.0001)) ? CheckResult.Ok : CheckResult.Fail; 

            // The raw value is stored unchanged; only the Ok or Fail state depends on the applied
            // percentage.
            concreteData.ConcreteResultValue = value;

            concreteNLAInfoViewModel.ConcreteInfo = concreteData;
            return concreteNLAInfoViewModel;
        }
    }
}
