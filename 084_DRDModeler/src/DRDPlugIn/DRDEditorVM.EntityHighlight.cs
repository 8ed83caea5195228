/*
 * Part of the DRD editor view model that reacts to editor events and prepares result-increment
 * data for the view. A parameter change refreshes the Check child view model. The three entity
 * handlers all pass their info to ShowEntityInfo. SetIncrements builds and caches one list of
 * increment view models per result key. UpdateDisabledItems switches result viewing modes off and
 * then refreshes the scene, model tree and commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Commands;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase.VMized;
using System.Windows.Input;
using DRDModeler.DRDPlugIn.UECommands;
using SyneLin.Common;
using DRDModeler.DRDPlugIn.DataContract;
using SyneLin.Controls;
using SyneLin.Controls.RadDataGrid;
using SyneLin.DRDesign;
using DRDModeler.DRDPlugIn.Main;
using Telerik.Windows.Data;
using SyneLin.DRDesign.Data;
using DRDModeler.EyeshotWindows.Emulation;
using SyneLin.DRDesign.Mesh2D;
using SyneLin.Controls.Commands;

namespace DRDModeler.DRDPlugIn
{
    using DRDModeler.Properties;
    using PrideZa.Diagnostics;
    using Main.Ribbon;
    using System.Windows;
    using UECommands;

    /// <summary>
    /// ViewModel takes care about data for GUI from model, which take care about data from the server
    /// </summary>
    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        /// <summary>
        /// Parameters changed, notify the child view model
        /// </summary>
        void OnParametersChanged(object sender, EventArgs arg)
        {
            this.myChildVM[TaskIdent.Check].Refresh();
        }

        IWrController<DRDDataContract> IDRDEditorVM.Wrapper { get { return this.Wrapper; } }
        DRDDrawingSetupWr IDRDEditorVM.SetupWrapper => this.SetupWrapper;

        /// <summary>
        /// Visualizing, coloring and unhighlighting all end in the same ShowEntityInfo call, so
        /// they currently behave alike.
        /// </summary>
        private void VisualizeEntity(DRDModeler.DRDPlugIn.DataContract.DRDEntityInfo ret)
        {
            this.ShowEntityInfo(ret);
        }

        private void ColorEntity(DRDModeler.DRDPlugIn.DataContract.DRDEntityInfo ret)
        {
            this.ShowEntityInfo(ret);
        }

        private void UnhighlightEntity(DRDModeler.DRDPlugIn.DataContract.DRDEntityInfo ret)
        {
            this.ShowEntityInfo(ret);
        }

        /// <summary>
        /// Unlisted subcase types get an empty caption, not null.
        /// </summary>
        internal static string GetCalcCaseText(SubCaseType type)
        {
            switch (type)
            {
                case SubCaseType.ExtemeElement:
                    return 13646.QuotePlugin();

                case SubCaseType.Extreme:
                    return 35425.QuotePlugin();

                case SubCaseType.Combination:
                    return 35428.QuotePlugin();

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null argument is ignored, and result keys that are already cached are skipped, so
        /// existing lists are never replaced.
        /// </summary>
        private void SetIncrements(Dictionary<int, Dictionary<SubCaseType, List<float>>> increments)
        {
            if (increments != null)
            {
                if (this.allResultsIncrements == null)
                {
                    this.allResultsIncrements = new Dictionary<int, IList<CurrentIncrementVM>>();
                }
                
                foreach (var item in increments)
                {
                    if (!this.allResultsIncrements.Any(c => c.Key == item.Key))
                    {
                        var cases = new List<CurrentIncrementVM>();

                        int i = 0;
                        int maxIncrIndex = 0;
                        // dif starts at the total increment count minus one and counts down, so
                        // each entry also knows its distance from the last increment of the
                        // result.
                        int dif = -1;
                        foreach (KeyValuePair<SubCaseType, List<float>> incrs in item.Value)
                        {
                            maxIncrIndex += incrs.Value.Count();
                        }

                        dif = maxIncrIndex - 1;

                        int newSc = 0;
                        var availableTypes = new List<string>();
                        // Every entry in the first subcase type with values gets false, and
                        // entries in later types get true.
                        bool last = false;
                        foreach (KeyValuePair<SubCaseType, List<float>> incrs in item.Value)
                        {
                            // With a single subcase type the caption is null, so no type text is
                            // shown.
                            string text = (item.Value.Count == 1) ? null : GetCalcCaseText(incrs.Key);
                            if (newSc > 0)
                            {
                                last = true;
                            }
                            foreach (float icr in incrs.Value)
                            {
                                // Trace for Extreme with 2 values and Combination with 1: the
                                // entries get index/dif pairs of 0/2 and 1/1 with last false, then
                                // 2/0 with last true.
                                cases.Add(new CurrentIncrementVM(i++, dif--, icr, text, last, availableTypes));
                            }

                            // Only types that produced entries are counted and added to the shared
                            // availableTypes list. The same list object is passed to every entry
                            // of this result.
                            if (incrs.Value.Count() > 0)
                            {
                                availableTypes.Add(text);
                                newSc++;
                            }
                        }

                        this.allResultsIncrements.Add(item.Key, cases);
                    }
                }
            }
        }

        private void UpdateDisabledItems()
        {
            var childCheckVm = this.GetChild<TaskCheckVM>(16975.QuotePlugin());
            if (childCheckVm != null)
            {
                childCheckVm.IsUpdating = false;
            }

            // Each mode is posted to the wrapper only when its flag is currently set.
            if (this.Wrapper.ResultsStructureKeyword.IsValid == true)
            {
                this.Wrapper.PostMethod(i => i.SetViewport(0, 1f, false, false));
            }

            if (this.Wrapper.ResultsStructureKeyword.AllTimeHistoryMode == true)
            {
                this.Wrapper.PostMethod(i => i.SetAllTimeHistoryMode(false));
            }

            if (this.Wrapper.ResultsStructureKeyword.AllTimeLoadingMode == true)
            {
                this.Wrapper.PostMethod(i => i.SetAllTimeLoadingMode(false));
            }

            // The scene, tree, commands and property notification are refreshed after the mode
            // resets have been posted.
            this.SetupWrapper.UpdateScene(eSceneAction.Update);
            this.UpdateModelTreeVM();
            this.UpdateDisablingCommands();
            this.RaisePropertyChanged(29653.QuotePlugin());
        }

        private void OnFinish(bool finished)
        {
            // When the finish callback reports it did not finish, the setup page is opened again
            // with false.
            if (!finished)
            {
                this.OpenSetupPageA(false);
            }
        }
    }
}
