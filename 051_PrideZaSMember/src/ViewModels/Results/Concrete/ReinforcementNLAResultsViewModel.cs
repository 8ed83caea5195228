/*
 * Shows the nonlinear-analysis reinforcement rows for one load case and keeps the store's concrete
 * drawing pointed at the selected section. The constructor filters the rows, hands them to the
 * base through Database and makes the row for the chosen section current. After that, each
 * selection change dispatches SetConcreteDrawingSettings with the new section and keeps the other
 * drawing settings.
 */
namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    using GALVENO.StructModel.Structure;
    using PrideZa.SMemberStore.States;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Presentation.ResultsData;
    using PrideZa.Structure.Results;
    using Redux;
    using System.Collections.Generic;
    using System.Linq;

    internal class ReinforcementNLAResultsViewModel : ResultItemsViewModel<NLAResultTableData>
    {
        private IStore<SMemberState> store;

        #region public properties
        public string Header { get; internal set; }

        #endregion

        #region constructor

        public ReinforcementNLAResultsViewModel(IStore<SMemberState> store, Dictionary<int, ConcreteResults> concreteResults, IList<IDesignMemberInSubStructure> realMembers, int selectedSectionId, int selectedLoadCaseId, string header)
        {
            this.store = store;
            this.Header = header;

            // Only rows whose PositionGroup equals selectedLoadCaseId are kept. The two null
            // arguments are passed straight to GetResultTableDatas.
            var resultTableDatas = GetResultTableDatas(concreteResults, realMembers, null, null).Where(i => i.PositionGroup == selectedLoadCaseId);
            Database = new DatabaseFactory(resultTableDatas);

            // The first row whose SectionId matches selectedSectionId becomes the current item of
            // the view over the Database rows.
            var doc = GALVENO.Extension.FirstIndexOf(this.SelectionCollection.SourceCollection.Cast<NLAResultTableData>().ToList(), i => i.SectionId == selectedSectionId);
            this.SelectionCollection.MoveCurrentToPosition(doc);
        }
        #endregion

        protected override void OnSelectedItemChanged(NLAResultTableData oldItem, NLAResultTableData newItem)
        {
            ConcreteDrawingSettings concreteDrawingSettings = this.store.GetState().Results.DrawingsSetup.ConcreteDrawingSettings;

            if (newItem != null)
            {
                // A dispatch happens only when the section actually changes. A null newItem, or
                // reselecting the section already drawn, leaves the store untouched.
                if (concreteDrawingSettings.DocumentProxy != newItem.SectionId)
                {
                    ConcreteDrawingSettings newSettings = new ConcreteDrawingSettings
                    {
                        DrawingSectionType = concreteDrawingSettings.DrawingSectionType,
                        DocumentProxy = newItem.SectionId,
                        IsInitialized = true,
                        Position = concreteDrawingSettings.Position,
                        SelectedLoadCaseId = concreteDrawingSettings.SelectedLoadCaseId,
                        SelectedLoadCombinationId = concreteDrawingSettings.SelectedLoadCombinationId
                    };

                    this.store.Dispatch(new SetConcreteDrawingSettings(newSettings));
                }
            }
        }
    }
}
