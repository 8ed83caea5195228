/*
 * Extends the plain result view with editable imperfection rows. The analysis and plate tables
 * come from the NaViewModel base. ItemsView is replaced by one ImperfectionCombinationViewModel
 * per imperfection of every load case and filtered to the selected load case. Editing a cell calls
 * OnImperfectionValueChanged, which rebuilds that imperfection and dispatches it to the store.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.DataModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using Redux;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class GmniaViewModel : NaViewModel
	{
		private int selectedLoadCaseId;

		public GmniaViewModel(IStore<SMemberState> store, PlasticityAnalysisResults gmniaResults, StabilityAnalysisResults lbaResults, IDictionary<int, string> loadCasesNames) :
			base(store, gmniaResults, loadCasesNames)
		{
            SMemberState state = store.GetState();
            IList<IStructureLoadCase> lcs = state.Input.StructModel.Loading.LoadCases;
			selectedLoadCaseId = state.View.ResultsDrawingSetup.LoadCaseId;

			// The index given to each row is the imperfection's position within its own load case,
			// not across all load cases.
			var orderedItems = lcs.SelectMany(lc => lc.GetImperfections()
				.Select((item, index) => new ImperfectionCombinationViewModel(lc.GetLoadCaseNr(), index, item, OnImperfectionValueChanged)));

			ItemsView = CollectionViewSource.GetDefaultView(orderedItems);

			ItemsView.Filter = item => (item as ImperfectionRowViewModel).LoadCaseId == selectedLoadCaseId;
		}

		internal override void Refresh(object parameter)
		{
			// The base call refreshes the Analysis and Plates tables before this view's own filter
			// is re-run.
			base.Refresh(parameter);

			int loadCaseId = (int)parameter;
			if (selectedLoadCaseId != loadCaseId)
			{
				selectedLoadCaseId = loadCaseId;
				ItemsView.Refresh();
				RaisePropertyChanged(nameof(ItemsView));
			}
		}

		private void OnImperfectionValueChanged(ImperfectionCombinationViewModel imperfection)
		{
            SMemberState state = store.GetState();
			ILoadingItemFactory loadingFactory = state.Calculation.Model.Loading.Factory;
			IImperfection imp = ModelItemHelper.CreateShallowCopy(imperfection.Model);
			// Every value of the row is rebuilt with the calculation model's loading factory, so
			// the whole list replaces the copy's values, not only the edited entry.
			imp.SetValues(imperfection.Values.Select(v =>
			{
				IImperfectionValue value = loadingFactory.CreateImperfectionValue();
				value.Val = v.Value;
				return value;
			}).ToList());
			store.Dispatch(new UpdateImperfectionAction(imp, imperfection.LoadCaseId));
		}
	}
}
