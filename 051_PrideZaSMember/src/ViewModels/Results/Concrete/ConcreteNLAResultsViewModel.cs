/*
 * Shows the nonlinear concrete results for one load case and keeps the drawing settings'
 * displacement-panel section in step with the selected row. The constructor builds rows from the
 * given results, keeps those of the selected load case and moves the current position to the row
 * whose ClientId matches the selected section. When the selection changes, it dispatches a
 * ConfigChangedAction carrying the new section id.
 */
using GALVENO;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.States;
using Redux;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using PrideZa.Structure.Results;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;


namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    class ConcreteNLAResultsViewModel : ResultItemsViewModel<NLAResultTableData>
    {
        private IStore<SMemberState> store;

        public string Header { get; internal set; }
        public ConcreteNLAResultsViewModel(IStore<SMemberState> store, Dictionary<int, ConcreteResults> concreteResults, IList<IDesignMemberInSubStructure> realMembers,
                                            int selectedSectionId, int selectedLoadCaseId, string header)
            : base()
        {
            this.store = store;
            Header = header;
            // Passes null as the second argument, so it applies no filter of its own; only the
            // load-case filter on the next line narrows the rows.
            var results = concreteResults.GetConcreteNLAResultsCollection(realMembers, null);
            DataCollection = GetDataCollection(results.Where(i => i.LoadCaseId == selectedLoadCaseId));
            var oldLcIndex = DataCollection.SourceCollection.Cast<NLAResultTableData>().ToList().FirstIndexOf(i => i.ClientId == selectedSectionId);
            DataCollection.MoveCurrentToPosition(oldLcIndex);
        }

        /// <summary>
        /// Nothing is dispatched when the selection is cleared, or when the new row's section
        /// already matches the one in the settings.
        /// </summary>
        protected override void OnSelectedItemChanged(NLAResultTableData oldItem, NLAResultTableData newItem)
        {
            var state = store.GetState();
            var editorConfig = state.Config.GetDrawingOptions().ConcreteDrawingSettings;

            if (newItem != null)
            {
                if (editorConfig.DisplacementsPanelSectionId != newItem.ClientId)
                {
                    // Copies the current flags, replaces the section id with the new row's
                    // ClientId and forces ShowResults on.
                    var oldEditorConfig = new ConcreteDrawingSettings
                    {
                        ShowCrackWidths = editorConfig.ShowCrackWidths,
                        DisplacementsPanelSectionId = newItem.ClientId,
                        ShowResults = true,
                        ShowStrains = editorConfig.ShowStrains,
                        ShowStrainNumbers = editorConfig.ShowStrainNumbers,
                        ShowStressLabels = editorConfig.ShowStressLabels
                    };

                    store.Dispatch(new ConfigChangedAction(oldEditorConfig));
                }
            }
        }
    }
}
