/*
 * Exposes one combination record in the property grid. The getters read the CombinationDataCmdProp
 * held in the DataRec and turn its rule into text of load-case names joined by " + ", with
 * coefficients where they differ from 1. A second form of that text is shortened to at most 30
 * characters. The editor view model is resolved from the Unity container on every use, so the text
 * stays empty and editing does nothing while no IDRDEditorVM is registered. The edit command opens
 * a combinations window built from all combinations and load cases. Setting CombinationRule stores
 * the wrapper, raises notifications for the rule and both texts, and then calls the onChanged
 * callback.
 */
using SyneLin.WsLib;
using System.ComponentModel;
using System;
using System.Windows.Input;
using Prism.Commands;
using SyneLin.Common;
using System.Xml.Linq;
using SyneLin.WsBase;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using System.Collections.Generic;
using SyneLin.Controls.PropertyGrid;
using System.Linq;
using CI.Common.UnitConverters;
using Unity;
using Unity.Lifetime;
using DRDModeler;
using DRDModeler.Data;
using SyneLin.CoreWs;

namespace DRDModeler.DRDPlugIn
{
    public class CombinationDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        /// <summary>
        /// May be null; every use checks for null before resolving from it.
        /// </summary>
        IUnityContainer myContainer;
        /// <summary>
        /// Formats coefficients for CombinationRuleString and is created once per instance.
        /// </summary>
        CoeffConverter coeffConv = new CoeffConverter();

        #region Public Constructor(s), Destructor
        public CombinationDataPropertyVM(DefineRec def, DataRec data, String category, IDictionary<Int32, IUnitData> units, IUnityContainer container, Action<DataRec> onChanged)
            : base(def, data, category, units, onChanged)
        {
            myContainer = container;
            // The command runs OnEditCombinationCmd, which hands the work to UIActivator.
            EditCombinationCmd = new DelegateCommand(OnEditCombinationCmd);
        }

        /// <summary>
        /// Both texts are rebuilt on each get, so raising their notifications is enough to refresh
        /// them; CombinationRule itself is not announced here.
        /// </summary>
        public override void Refresh()
        {
            RaisePropertyChanged("CombinationRuleString");
            RaisePropertyChanged("CombinationRuleShortString");
        }
        #endregion

        #region Public Properties

        public ICommand EditCombinationCmd { get; set; }

        /// <summary>
        /// OperationId and CommandId read the wrapped value again on each access, and nothing is
        /// cached.
        /// </summary>
        public Int32 OperationId { get { return myData.GetFromAnyType<CombinationDataCmdProp>().Value.Operation; } }

        public Guid CommandId { get { return myData.GetFromAnyType<CombinationDataCmdProp>().Value.CommandId; } }

        public string CombinationRuleString
        {
            get
            {
                DataWrapper<CombinationDataCmdProp> wrapper = myData.GetFromAnyType<CombinationDataCmdProp>();

                String ret = string.Empty;

                if(myContainer != null)
                {
                    if (myContainer.IsRegistered<IDRDEditorVM>())
                    {
                        IDRDEditorVM vm = myContainer.Resolve<IDRDEditorVM>();

                        if (vm != null)
                        {
                            // Only calc cases created by the load-case command are kept. A rule
                            // item whose LoadCase matches a combination or any other calc case
                            // finds no entry and is skipped below.
                            var loadCases = vm.GetDisk().GetInteractionObjects<CalcCaseDataVM>()
                                                        .Where(l => l.Data.CommandGuid.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0)
                                                        .ToList();



                            foreach (var item in wrapper.Value.CombinationRule.GetItems())
                            {
                                var lc = loadCases.Find(l => l.Id == item.LoadCase);

                                // 1.0 - nothing
                                // X - coefX
                                String s = string.Empty;
                                // An item whose load case is not found adds nothing, not even a "
                                // + ", because s stays empty.
                                if (lc is not null)
                                {
                                    // The separator goes only before the second and later visible
                                    // items.
                                    if (ret.Length > 0)
                                    {
                                        ret += " + ";
                                    }

                                    // Coefficients within 0.001 of 1 are left out. Example: items
                                    // (LC1, 1.0) and (LC2, 1.35) give "LC1 + ", then the
                                    // converter's text for 1.35, then the resource separator and
                                    // "LC2".
                                    if(Math.Abs(item.Coefficient - 1d) > 0.001)
                                    {
                                        // When the converter returns null, the null-conditional
                                        // yields null, which concatenates as empty and leaves only
                                        // the separator.
                                        s += coeffConv.ConvertTo(item.Coefficient, typeof(double), null, null)?.ToString() + SyneLin.DRDesign.Properties.Resources.CombiRuleCoeffSeparator;
                                    }

                                    s += lc.Name;
                                }
                                ret += s;
                            }
                        }
                    }
                }

                return ret;
            }
        }

        public string CombinationRuleShortString
        {
            get
            {
                // Strings of up to 30 characters are returned as they are.
                Int32 maxLengthWithoutShortening = 30;

                
                String retString = CombinationRuleString;
                
                // Trimming combination rule
                if (retString.Length > maxLengthWithoutShortening)
                {
                    // The cut goes at the last '+' found before index 30. If there is no '+',
                    // IndexOf gives -1 and the fixed length of 26 is used.
                    int cutOfIndex = retString.IndexOf('+');
                    bool searchNext = cutOfIndex > 0 && cutOfIndex < maxLengthWithoutShortening;

                    // Each pass searches from just past the current '+'. It stops when the next
                    // '+' is missing or lies at index 30 or beyond.
                    while(searchNext)
                    {
                        searchNext = false;
                        int nextIndex = retString.IndexOf('+', cutOfIndex + 1);
                        if (nextIndex > 0 && nextIndex < maxLengthWithoutShortening)
                        {
                            cutOfIndex = nextIndex;
                            searchNext = true;
                        }
                    }

                    // Example: "LC1 + LC2 + LC3 + LC4 + LCase5 + LC6" has 36 characters and '+' at
                    // 4, 10, 16, 22 and 31. The last '+' below 30 is at 22, so the first 22
                    // characters are kept and "..." follows, giving "LC1 + LC2 + LC3 + LC4 ...".
                    int substringLength = maxLengthWithoutShortening - 4;
                    if (cutOfIndex > 0)
                    {
                        substringLength = Math.Min(cutOfIndex, substringLength);
                    }
                    retString = retString.Substring(0, substringLength);

                    // When the last '+' lies at index 27 to 29, the text is cut at 26 and "+..."
                    // is appended, so the result never exceeds 30 characters.
                    retString += cutOfIndex <= maxLengthWithoutShortening - 4 ? "..." : "+...";

                }
                return retString;
            }
        }

        public CombinationRule CombinationRule
        {
            get
            {
                return myData.GetFromAnyType<CombinationDataCmdProp>().Value.CombinationRule;
            }

            set
            {
                DataWrapper<CombinationDataCmdProp> cdcp = myData.GetFromAnyType<CombinationDataCmdProp>();
                // The values are compared with ==, and an equal rule returns early with no store,
                // notifications or callback.
                if (cdcp.Value.CombinationRule == value)
                {
                    return;
                }
                cdcp.Value.CombinationRule = value;
                // Store runs before the notifications, so handlers that react to them see the
                // wrapper after it has been stored.
                cdcp.Store();
                RaisePropertyChanged("CombinationRule");
                RaisePropertyChanged("CombinationRuleString");
                RaisePropertyChanged("CombinationRuleShortString");
                // The callback is optional and receives the same DataRec that this item wraps.
                if (myOnChangedData != null)
                {
                    myOnChangedData(myData);
                }
            }
        }
        #endregion

        #region Private Methods

        private void OnEditCombinationCmd()
        {
            // UIActivator.UIAction supplies the IWsPipe that OpenEditCmb receives, and OpenEditCmb
            // returns at once when it is null.
            UIActivator.UIAction(OpenEditCmb);            
        }

        /// <summary>
        /// Builds the combination-type choices from the editor's check results, and returns an
        /// empty list when there is no CheckCombinationData.
        /// </summary>
        private System.Collections.Generic.IList<CombiTypeSourceClass> GetCombiTypeSources(IDRDEditorVM vm)
        {
            List<CombiTypeSourceClass> types = new List<CombiTypeSourceClass>();
            CheckCombinationData ccData = (vm.Model as DRDEditorWr).GetCheckResults().GetFromAnyType<CheckCombinationData>().Value;

            var calcModesDRD = (vm as DRDEditorVM)?.GetCalcModes();

            if (ccData != null)
            {
                foreach (OneDefinedTypeCheckCombination chc in ccData.GetCheckResults)
                {
                    // Types with a numeric value below 128 count as VCC and share the VCC status
                    // key; the others use their own status message as key.
                    Boolean isVCC = (Int32)chc.Type < 128;
                    string key = isVCC ? ResultRec.VCCStatusPair.Key : chc.StatusMessage;

                    // When any calc modes exist, only VCC types are offered.
                    if (calcModesDRD.Count > 0 && !isVCC)
                    {
                        continue;
                    }
                    types.Add(new CombiTypeSourceClass(key, (Int32)chc.Type, isVCC));
                }
            }

            return types;
        }

        private void OpenEditCmb(IWsPipe service)
        {
            if (service == null)
            {
                return;
            }

            if (myContainer != null)
            {
                if (myContainer.IsRegistered<IDRDEditorVM>())
                {
                    IDRDEditorVM vm = myContainer.Resolve<IDRDEditorVM>();
                    if (vm != null)
                    {
                        // Uses the same load-case filter as CombinationRuleString. The order of
                        // this list fixes the order of the coefficient lists built below.
                        var loadCases = vm.GetDisk().GetInteractionObjects<CalcCaseDataVM>()
                            .Where(l => l.Data.CommandGuid.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0)
                            .ToList();

                        var combiTypeSources = GetCombiTypeSources(vm);

                        List<CombinationRuleVM> combinationRuleVM = new List<CombinationRuleVM>();

                        IList<SyneLin.DRDesign.Data.CombinationData> combinationDatas = vm.GetCombinations();

                        // If GetCombinations returns null, the window opens with no combinations.
                        if (combinationDatas != null)
                        {
                            foreach (var icom in combinationDatas)
                            {
                                // Holds one coefficient per load case in loadCases order, with NaN
                                // where the combination does not use that load case. Example: load
                                // cases LC1, LC2 and LC3 with a combination using LC1 at 1.35 and
                                // LC3 at 1.5 give [1.35, NaN, 1.5].
                                List<Double> editedCoeffs = new List<Double>();
                                foreach (var lc in loadCases)
                                {
                                    var combiItem = icom.GetCombination().GetItems().Find(c => c.LoadCase == lc.Id);
                                    if (combiItem != null)
                                    {
                                        editedCoeffs.Add(combiItem.Coefficient);
                                    }
                                    else
                                    {
                                        editedCoeffs.Add(Double.NaN);
                                    }
                                }
                                // The combination type is read for each combination id as its
                                // "CombiType" property value.
                                CombinationRuleVM tempVm = new CombinationRuleVM(icom.Id, icom.Name, icom.Description,
                                                                            vm.GetPropertyValue(DRDesignCmdTypes.CreateCombinationCommandGuid, icom.Id, "CombiType"), editedCoeffs, combiTypeSources);

                                combinationRuleVM.Add(tempVm);
                            }
                        }

                        var combinationsVM = new CombinationsDataVM(combinationRuleVM, loadCases, combiTypeSources);
                            
                        var combinationsWindow = new CombinationsWindow(combinationsVM);
                        // Changes are applied only when the window reports ButtonResult true; any
                        // other result applies nothing.
                        combinationsWindow.ResultClick += (sender, e) =>
                        {
                            if(e.ButtonResult == true)
                            {
                                DRDEditorController.ApplyCobinationRulesChanges(vm, combinationsVM);
                            }
                        };
                        combinationsWindow.Show();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The property grid calls this to build the editor. The CombinationDataPropertyEditor gets
        /// the grid item as its EditorService, and ExtendedValueEditor wraps it together with the
        /// label.
        /// </summary>
        SyneLin.Controls.PropertyGrid.ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            var editor = new CombinationDataPropertyEditor
            {
                EditorService = pgItem
            };

            return new ExtendedValueEditor(label, pgItem, editor, 22d, 22d);
        }
    }
}
