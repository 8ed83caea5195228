/*
 * Exposes the result-check and design view-model state that the editor binds to: which calc cases
 * are listed, which extreme-case, label and design-type option is selected, and which load
 * increment of a calc case is shown. Almost every property reads or writes the DisplayOptions of
 * the child view model stored under TaskIdent.ResCheck (or the DesignOptions under
 * TaskIdent.Calcul), so these options are the shared state. Results are fetched through
 * ProcessOptions and myService callbacks, with locals captured by lambdas carrying values back
 * out. Increment lists are cached per calc case id in allResultsIncrements, with the last picked
 * increment per case kept in allResultsIncrementSelection.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using DRDModeler.DataProviderService;
using SyneLin.Common.OsUtils;
using SyneLin.Common.PlugIn;
using SyneLin.Common.StaticVMResolver;
using SyneLin.DisplayData;
using SyneLin.DisplayDataJson;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter.Interfaces;
using SyneLin.DRDesignPresenter.Settings;
using SyneLin.DRDesignPresenter.ViewModels;
using SyneLin.LinearAnalysis;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2d;
using PrideZa.BasicPluginService;
using PrideZa.BasicPluginService.PluginOutput;
using PrideZa.BasicPluginService.Projects;
using PrideZa.SyneLinClient;
using PrideZa.Localization;
using PrideZa.Plugin;
using PrideZa.Plugin.Utilities;
using InternalUIControllers;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using PubSubEvents;
using RibbonMenus;
using ServiceClientCssWrapper;
using ServiceStubs.AssemblyEditorService;
using Solvers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        /// <summary>
        /// Cases listed for selection. Outside the result-check mode, and for PRE_RESULTS checks,
        /// the list is the loads flagged Active. Other check types keep only the loads whose ids
        /// the result service reports as available for that table type.
        /// </summary>
        public IEnumerable<CalcCaseDataVM> ActiveLoadsCollection
        {
            get
            {
                if (vmInitType == TaskIdent.ResCheck)
                {
                    IList<int> availableCases = null;
                    switch ((myChildVM[TaskIdent.ResCheck] as TaskCheckVM).checkPlugInDefinition.Type)
                    {
                        case CheckSetupData.TypeTable.PRE_RESULTS:
                            return activeLoads.Where((CalcCaseDataVM l) => { return l.Active; });
                        case CheckSetupData.TypeTable.POST_RESULTS:
                        case CheckSetupData.TypeTable.JOINT_RESULTS:
                        case CheckSetupData.TypeTable.UNITY_CHECK_EN_STRUCTURAL:
                        case CheckSetupData.TypeTable.UNITY_CHECK_CUMULATIVE:
                        case CheckSetupData.TypeTable.UNITY_CHECK_COMBINATION:
                            availableCases = GetAvailableCalcCase((myChildVM[TaskIdent.ResCheck] as TaskCheckVM).checkPlugInDefinition.Type);
                            return activeLoads.Where((CalcCaseDataVM l) => { return availableCases.Contains(l.Id); });
                        case CheckSetupData.TypeTable.CCSTEEL:
                            // For CCSTEEL with an envelope-design auxiliary result, NoItem falls
                            // back to the Active filter, Crack passes a crack warning label as the
                            // extra query parameter, and any other reinforcement model throws.
                            string advancedParam = null;
                            if (AuxiliaryResultType == AuxiliaryResultType.EnvelopeDesign)
                            {
                                switch (ReinforcementModelType)
                                {
                                    case ReinforcementModelType.NoItem:
                                        return activeLoads.Where((CalcCaseDataVM l) => { return l.Active; });
                                    case ReinforcementModelType.Crack:
                                        advancedParam = Labels.ActionAvailableInRebarCrackWarning;
                                        break;
                                    default:
                                        throw new NotImplementedException(Labels.OnlyCCST);
                                }
                            }

                            availableCases = GetAvailableCalcCase((myChildVM[TaskIdent.ResCheck] as TaskCheckVM).checkPlugInDefinition.Type, advancedParam);
                            var activeItemsCcSteel = activeLoads.Where((CalcCaseDataVM l) => { return availableCases.Contains(l.Id); });
                            // The getter also fixes the selection: if the available list is
                            // non-empty but lacks the selected case, the first available case
                            // becomes selected. With available ids {2, 5} and case 7 selected,
                            // case 2 is selected.
                            if (activeItemsCcSteel != null && activeItemsCcSteel.Any() && !activeItemsCcSteel.Any((CalcCaseDataVM c) => c.Id == SelectedCalcCase.Id))
                            {
                                SelectedCalcCase = activeItemsCcSteel.FirstOrDefault();
                            }

                            return activeItemsCcSteel;
                        default:
                            throw new NotImplementedException(Labels.OnlyCCST);
                    }

                }

                return activeLoads.Where((CalcCaseDataVM l) => { return l.Active; });
            }
        }

        /// <summary>
        /// Collects the case ids that ProcessOptions passes to its callback. ids stays null unless
        /// the callback ran before ProcessOptions returned; in that case an empty list is returned,
        /// so callers never get null.
        /// </summary>
        private List<int> GetAvailableCalcCase(CheckSetupData.TypeTable table, string advancedParam = null)
        {
            List<int> ids = null;
            ProcessOptions(myService, table, advancedParam, (List<int> availableCases) =>
                {
                    ids = availableCases;
                });

            if (ids != null)
            {
                return ids;
            }

            return new List<int>();
        }

        /// <summary>
        /// Reads the serialized action information stored for the combination with the given id and
        /// parses it into load case ids. An empty string and a failed parse both give an empty
        /// list, so callers cannot tell "no loads" from "unreadable data".
        /// </summary>
        private IList<int> GetLoadCasesInCombi(int combinationId)
        {
            string res = GetSerializedPostprocessingParam<ActionInformationModelData>(DRDesignCmdTypes.CreateCombinationCommandGuid, combinationId, DRDesignConstants.CombiActionResourseName);
            if (String.IsNullOrEmpty(res))
            {
                return new List<int>();
            }

            bool isSucess = true;
            IList<int> localRes = XmlSerializeHelper.GetListFromString<int, ActionInformationModelData>(res, ref isSucess);

            if (!isSucess)
            {
                IList<int> localResFailed = new List<int>();
                return localResFailed;
            }

            return localRes;
        }

        /// <summary>
        /// Lists the loads of the selected combination. The parent command guid is passed by ref to
        /// GetAnotherItemSetup together with the combination command guid; only a return of 0 leads
        /// to the combination's load ids being used to filter activeLoads. No selection or any
        /// other return value gives an empty list.
        /// </summary>
        public IEnumerable<CalcCaseDataVM> LoadCasesInCombiCollection
        {
            get
            {
                if (base.SelectedCalcCase != null)
                {
                    Guid cmdId = base.SelectedCalcCase.ParentGuid.Guid;
                    {
                        if (SetupManager.GetAnotherItemSetup(ref cmdId, DRDesignCmdTypes.CreateCombinationCommandGuid) == 0)
                        {
                            IList<int> ids = GetLoadCasesInCombi(base.SelectedCalcCase.Id);
                            return activeLoads.Where((CalcCaseDataVM l) => { return ids.Contains(l.Id); });
                        }
                    }
                }

                return new List<CalcCaseDataVM>();
            }
        }

        /// <summary>
        /// Case selection is enabled only while the extreme-case option is Selected. The setter
        /// ignores assigned values; the state is derived entirely from CurrentExtremCase.
        /// </summary>
        public bool CalcCaseSelectionEnable
        {
            get
            {
                return (CaseCaseSelectType)CurrentExtremCase.ExtremCaseIndex == CaseCaseSelectType.Selected;
            }
            set
            {

            }
        }

        public IEnumerable CurrentExtremCaseSources
        {
            get
            {
                return currentExtremCaseSources;
            }
        }

        /// <summary>
        /// Maps the stored SelectedExtremCase enum to its source item by numeric index; with no
        /// matching item the getter returns null, and callers that read ExtremCaseIndex from it
        /// would then throw.
        /// </summary>
        public CurrentExtremCaseSource CurrentExtremCase
        {
            get
            {
                int selectedExtremCaseIndex = (int)(myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SelectedExtremCase;
                return currentExtremCaseSources.Where(csis => csis.ExtremCaseIndex == selectedExtremCaseIndex).FirstOrDefault();
            }

            set
            {
                CurrentExtremCaseSource csis = value;
                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SelectedExtremCase = (CaseCaseSelectType)csis.ExtremCaseIndex;
                // Shown results are hidden after the extreme case changes, since they were
                // produced for the previous choice.
                SetShowResults(false);
                RaisePropertyExCallerChanged("SelectedExtremCase");
            }
        }

        public bool DrawSectionResults
        {
            get
            {
                return (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.CrossSectionResults;
            }
            set
            {
                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.CrossSectionResults = value;
                RaisePropertyExCallerChanged("CrossSectionResults");
            }
        }

        public double SectionResultsScale
        {
            get
            {
                return (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SizeOfCrossSectionResults;
            }
            set
            {
                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SizeOfCrossSectionResults = value;
                RaisePropertyExCallerChanged("SizeOfCrossSectionResults");
            }
        }

        /// <summary>
        /// The section result group is visible only when the ShowAllCheckResults setting is on and
        /// check or auxiliary results exist; every other combination collapses it. The setter does
        /// nothing.
        /// </summary>
        public Visibility SectionResultGroupVisible
        {
            get
            {
                bool showAllCheckResults = SettingsProvider.Instance.ViewSettings.ShowAllCheckResults;
                if (!((HasCheckResults || HasAuxiliaryResults) && showAllCheckResults))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            set
            {

            }
        }

        public IEnumerable CurrentTypeLabelSources
        {
            get
            {
                return currentTypeLabelSources;
            }
        }

        /// <summary>
        /// Looks up the label source whose Value equals the stored PresenterResultType as an int;
        /// null when none matches.
        /// </summary>
        public CurrentTypeLabelSource CurrentTypeLabelSectionResults
        {
            get
            {
                int selectedValue = (int)(myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.TypeOfCrossSectionResults;
                return currentTypeLabelSources.Where(csis => csis.Value == selectedValue).FirstOrDefault();
            }
            set
            {
                CurrentTypeLabelSource csis = value;
                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.TypeOfCrossSectionResults = (PresenterResultType)csis.Value;
            }
        }

        /// <summary>
        /// Remembers the increment chosen for the current calc case. The dictionary is created on
        /// first use, and an existing entry for the case is removed before adding, so each case
        /// holds exactly one value: with {5: 2}, calling this with 7 while case 5 is current leaves
        /// {5: 7}.
        /// </summary>
        private void SetCurrentIncrement(int incr)
        {
            int selectedCalcCaseId = CalcCaseId;

            if (allResultsIncrementSelection == null)
            {
                allResultsIncrementSelection = new Dictionary<int, int>();
            }

            if (allResultsIncrementSelection.Any((KeyValuePair<int, int> v) => v.Key == selectedCalcCaseId))
            {
                allResultsIncrementSelection.Remove(selectedCalcCaseId);
            }

            allResultsIncrementSelection.Add(selectedCalcCaseId, incr);
        }

        private void SetCurrentIncrementValue()
        {
            // Clearing the cache makes the next CurrentIncrementSources read rebuild the list for
            // the newly selected case.
            currentIncrementSources = null;

            // -1 is written as the increment; when no source has index -1, ActualIncrement then
            // returns the last increment in the list.
            int increment = -1;
            (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.Increment = increment;
            (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.CalcCase = SelectedCalcCaseId;

            RaisePropertyExCallerChanged("CurrentIncrementSources");
            RaisePropertyExCallerChanged("CurrentIncrement");
            RaisePropertyExCallerChanged("CurrentIncrement_Crosssection");
            RaisePropertyExCallerChanged("CurrentIncrement_Annotation");
            RaisePropertyExCallerChanged("CurrentIncrement_Stresses");
        }

        /// <summary>
        /// Increment settings are shown only when the model is editable, there is more than one
        /// increment or a calc case with a negative id, and the parameter setup reported by
        /// ShowParamsSetup is an arc-length or a 3D force setup. The flag is set inside the
        /// callback, so it is only true if the callback runs before the getter returns.
        /// </summary>
        public bool ShowIncrementSettings
        {
            get
            {
                bool isVsicble = false;
                if (IsEditable)
                {
                    if (NumIncrements > 1 || DataContractWr.ResultData.CalcCases.Any((CalcCaseDataWr c) => { return c.Item.Id < 0; }))
                    {
                        myService.ShowParamsSetup((IDRDSetup setup) =>
                        {
                            if (setup is ArcLengthVM vm)
                            {
                                isVsicble = true;
                            }
                            if (setup is Force3DVM)
                            {
                                isVsicble = true;
                            }
                        });
                    }
                }

                return isVsicble;
            }
        }

        /// <summary>
        /// True when editable and an arc-length setup is reported through the ShowParamsSetup
        /// callback; the increment count is not checked here.
        /// </summary>
        public bool ArcLengtIncSettingVisible
        {
            get
            {
                bool isVsicble = false;
                if (IsEditable)
                {
                    myService.ShowParamsSetup((IDRDSetup setup) =>
                    {
                        if (setup is ArcLengthVM vm)
                        {
                            isVsicble = true;
                        }
                    });
                }

                return isVsicble;
            }
        }

        public ArcLengthIncremetType ArcLengthIncremetType
        {
            get
            {
                return (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.LoadIncrementMethod;
            }
            set
            {
                // Writing only on a real change avoids hiding the shown results when the binding
                // reassigns the same method.
                if ((myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.LoadIncrementMethod != value)
                {
                    (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.LoadIncrementMethod = value;
                    SetShowResults(false);
                }
            }
        }

        /// <summary>
        /// Number of increments taken from the parameter setup: step count for a SetupVM, slice
        /// count for a Force3DVM. If the callback sees both, the one handled last wins; with
        /// neither, 0 is returned.
        /// </summary>
        private int SetupNumberIncrements()
        {
            int incr = 0;
            myService.ShowParamsSetup((IDRDSetup setup) =>
            {
                if (setup is SetupVM vm)
                {
                    incr = vm.GetSteps();
                }

                if (setup is Force3DVM vm3d)
                {
                    incr = vm3d.NoOfSlices;
                }
            });
            return incr;
        }

        /// <summary>
        /// False unless a bond setup is reported and says its model is available.
        /// </summary>
        internal bool IsBondModelAvailable()
        {
            bool available = false;
            myService.ShowParamsSetup((IDRDSetup setup) =>
            {
                if (setup is BondVM vm)
                {
                    available = vm.ModelAvailable;
                }
            });

            return available;
        }

        /// <summary>
        /// Drops both increment caches and resets the selected increment to -1, so increments are
        /// rebuilt and the last one is chosen on the next read.
        /// </summary>
        private void ResetIncrementItems()
        {
            RaisePropertyExCallerChanged("CurrentIncrement_Crosssection");
            allResultsIncrements = null;
            allResultsIncrementSelection = null;
            (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.Increment = -1;
        }

        /// <summary>
        /// The increment shown before the reload is captured first because refilling increments can
        /// change it. Only a positive old increment is put back; 0 or -1 leave whatever the reload
        /// set.
        /// </summary>
        internal void RefreshResultTables(bool resultChanged = false)
        {
            int oldIncrement = 0;
            if (vmInitType == TaskIdent.ResCheck)
            {
                oldIncrement = (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).Increment;
            }

            // When resultChanged is true, ReloadResults is not called at all because of the
            // short-circuit; the increments are refilled either way.
            if (resultChanged || ReloadResults((CaseCaseSelectType)CurrentExtremCase.ExtremCaseIndex, null))
            {
                FillResultsIncrements();
            }

            if (vmInitType == TaskIdent.ResCheck)
            {
                if (oldIncrement > 0)
                {
                    (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).Increment = oldIncrement;
                }

                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).RefreshStoredResults();
            }
        }

        /// <summary>
        /// Built lazily on first read and reused until SetCurrentIncrementValue clears it; an empty
        /// result is cached as well.
        /// </summary>
        public IList<CurrentIncrementVM> CurrentIncrementSources
        {
            get
            {
                if (currentIncrementSources == null)
                {
                    currentIncrementSources = GetCurrentIncrementSources();
                }
                return currentIncrementSources;
            }
        }

        /// <summary>
        /// Returns the source whose Index equals the stored increment, or the last source when none
        /// matches, for example stored -1 with indices 0 to 3 gives index 3. It is null when the
        /// list is empty.
        /// </summary>
        public CurrentIncrementVM ActualIncrement
        {
            get
            {
                int selectedIndex = (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.Increment;

                if (!CurrentIncrementSources.Any((CurrentIncrementVM v) => v.Index == selectedIndex))
                {
                    return CurrentIncrementSources.LastOrDefault();
                }
                else
                {
                    return CurrentIncrementSources.FirstOrDefault((CurrentIncrementVM v) => v.Index == selectedIndex);
                }
            }
            set
            {
                int oldIncrement = (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.Increment;
                // A null value is taken as the last position: with four sources the new increment
                // is 3. A change is written to the options, remembered for the current calc case
                // and hides the shown results.
                int newIncrement = value != null ? value.Index : CurrentIncrementSources.Count - 1;
                if (newIncrement != oldIncrement)
                {
                    (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.Increment = newIncrement;
                    SetCurrentIncrement(newIncrement);
                    SetShowResults(false);
                }
            }
        }

        /// <summary>
        /// Picks the calc case whose increments are shown. Calculation mode and the POST, JOINT and
        /// CCSTEEL checks use ULS combinations, the unity checks use SLS, and PRE_RESULTS uses
        /// actions unless all extreme cases are shown, in which case 0 is returned. Any other mode
        /// returns 0; an unknown check type throws.
        /// </summary>
        private int GetPresentIncrementCalcCaseId()
        {
            if (vmInitType == TaskIdent.Calcul)
            {
                return GetPresentResultCalcCaseId(CombinationType.ULS);
            }
            else if (vmInitType == TaskIdent.ResCheck)
            {
                switch ((myChildVM[TaskIdent.ResCheck] as TaskCheckVM).checkPlugInDefinition.Type)
                {
                    case CheckSetupData.TypeTable.PRE_RESULTS:
                        if ((CaseCaseSelectType)CurrentExtremCase.ExtremCaseIndex != CaseCaseSelectType.All)
                        {
                            return GetPresentResultCalcCaseId(CombinationType.Action);
                        }

                        return 0;
                    case CheckSetupData.TypeTable.POST_RESULTS:
                    case CheckSetupData.TypeTable.JOINT_RESULTS:
                    case CheckSetupData.TypeTable.CCSTEEL:
                        return GetPresentResultCalcCaseId(CombinationType.ULS);
                    case CheckSetupData.TypeTable.UNITY_CHECK_EN_STRUCTURAL:
                    case CheckSetupData.TypeTable.UNITY_CHECK_COMBINATION:
                    case CheckSetupData.TypeTable.UNITY_CHECK_CUMULATIVE:
                        return GetPresentResultCalcCaseId(CombinationType.SLS);
                    default:
                        throw new NotImplementedException(Labels.OnlyCCST);
                }
            }
            else
            {
                return 0;
            }
        }

        private IList<CurrentIncrementVM> GetCurrentIncrementSources()
        {
            int calcCaseId = GetPresentIncrementCalcCaseId();
            // Increments are looked up under the key of the calc case whose results are shown.
            if (allResultsIncrements == null || !allResultsIncrements.Any((KeyValuePair<int, IList<CurrentIncrementVM>> r) => { return r.Key == calcCaseId; }))
            {
                // When no increments are cached for this case, the extreme case is switched to All
                // for the envelope refresh and then restored, so the user's selection is unchanged
                // afterwards.
                CaseCaseSelectType extremCaseOriginal = (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SelectedExtremCase;
                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SelectedExtremCase = CaseCaseSelectType.All;

                RefreshResultExtremCasesForEnvelope();

                (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.SelectedExtremCase = extremCaseOriginal;
            }

            if (allResultsIncrements != null)
            {
                // The increment list returned is the entry whose key is the one just searched
                // for. With no such entry an empty list is returned.
                if (allResultsIncrements.Any(kv => kv.Key == calcCaseId))
                {
                    KeyValuePair<int, IList<CurrentIncrementVM>> incrementsPair = allResultsIncrements.FirstOrDefault(kv => kv.Key == calcCaseId);
                    return incrementsPair.Value;
                }
            }

            return new List<CurrentIncrementVM>();
        }

        /// <summary>
        /// Returns an empty list unless the service callback supplies the prestressing load case
        /// ids.
        /// </summary>
        public IList<int> GetPrestressingLoadCases()
        {
            IList<int> loadCases = new List<int>();
            myService.GetPrestressingLoadCases((IList<int> prestressingLoadCases) =>
            {
                loadCases = prestressingLoadCases;
            });

            return loadCases;
        }

        /// <summary>
        /// Outside the All extreme case the selected case id is returned unchanged. With All, the
        /// selected id is kept if it exists with the requested combination type; otherwise the
        /// first existing case of that type is used, and with none the selected id stays. Example:
        /// selected 3 is not ULS, cases 7 (ULS, existing) and 9 follow, so ULS gives 7.
        /// </summary>
        private int GetPresentResultCalcCaseId(CombinationType combiType = CombinationType.Action)
        {
            int calcCaseId = SelectedCalcCaseId;
            if ((CaseCaseSelectType)CurrentExtremCase.ExtremCaseIndex == CaseCaseSelectType.All)
            {
                ProcessOptions(myService, (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.ProcessInfo, true, (CheckResultsData data) =>
                {
                    IList<CalcCaseDataWr> calcCases = data.CalcCases;

                    if (calcCases.Any((CalcCaseDataWr calcCase) => { return calcCase.Exist == true && calcCase.CombinationData.CombinationType == combiType && calcCase.Item.Id == SelectedCalcCaseId; }))
                    {
                        // This return leaves only the callback; calcCaseId keeps the selected id.
                        return;
                    }

                    calcCaseId = calcCases.FirstOrDefault((CalcCaseDataWr c) => { return c.Exist == true && c.CombinationData.CombinationType == combiType; })?.Item?.Id ?? calcCaseId;
                });
            }

            return calcCaseId;
        }

        /// <summary>
        /// Queries results with a fresh setup for the selected case at increment -1 and the given
        /// extreme case, and reports whether any existing calc case has the requested combination
        /// type. The displayed options are not touched.
        /// </summary>
        internal bool IsAnyResultCombiTypeAvailable(CombinationType combiType, CaseCaseSelectType currentExtremCaseItemData = CaseCaseSelectType.All)
        {
            bool existResCombi = false;
            var setupData = new CheckSetupData();
            setupData.SelectedExtremCase = currentExtremCaseItemData;
            setupData.CalcCase = SelectedCalcCaseId;
            setupData.mainPlugInId = ProjectData.mainPlugInId;
            setupData.Increment = -1;
            var mData = setupData;
            ProcessOptions(myService, mData, true, (CheckResultsData data) =>
            {
                IList<CalcCaseDataWr> calcCases = data.CalcCases;

                if (calcCases.Any((CalcCaseDataWr calcCase) => { return calcCase.Exist == true && calcCase.CombinationData.CombinationType == combiType; }))
                {
                    existResCombi = true;
                    return;
                }
            });

            return existResCombi;
        }

        /// <summary>
        /// The calc case is stored in the process info before the query so SetResultsIncrements
        /// receives increments for the case now selected.
        /// </summary>
        private void FillResultsIncrements()
        {
            (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.ProcessInfo.CalcCase = SelectedCalcCaseId;
            ProcessOptions(myService, (myChildVM[TaskIdent.ResCheck] as TaskCheckVM).DisplayOptions.ProcessInfo, SetResultsIncrements);
        }

        public IEnumerable DesignTypeSources
        {
            get
            {
                return designTypeSources;
            }
        }

        /// <summary>
        /// Maps the stored design type to its source item; if no source has that index, the
        /// Envelope item is returned instead.
        /// </summary>
        public CurrentExtremCaseSource DesignTypeCase
        {
            get
            {
                int designTypeIndex = (int)(myChildVM[TaskIdent.Calcul] as TaskReinforcementVM).DesignOptions.DesignType;
                if (!designTypeSources.Any((CurrentExtremCaseSource s) => s.ExtremCaseIndex == designTypeIndex))
                {
                    return designTypeSources.FirstOrDefault((CurrentExtremCaseSource s) => (CaseCaseSelectType)s.ExtremCaseIndex == CaseCaseSelectType.Envelope);
                }

                return designTypeSources.FirstOrDefault((CurrentExtremCaseSource s) => s.ExtremCaseIndex == designTypeIndex);
            }
            set
            {
                // Writing the design type is followed by a change notification and a refresh of
                // the design results so they match the new type.
                CurrentExtremCaseSource designType = value;
                (myChildVM[TaskIdent.Calcul] as TaskReinforcementVM).DesignOptions.DesignType = (CaseCaseSelectType)designType.ExtremCaseIndex;
                RaisePropertyExCallerChanged("DesignTypeCase");
                RefreshDesignResults();
            }
        }

        /// <summary>
        /// Calc case choice for design is enabled for every design type except Envelope. The setter
        /// ignores values.
        /// </summary>
        public bool DesignCalcCaseEnable
        {
            get
            {
                return !((CaseCaseSelectType)DesignTypeCase.ExtremCaseIndex == CaseCaseSelectType.Envelope);
            }
            set
            {

            }
        }
    }
}
