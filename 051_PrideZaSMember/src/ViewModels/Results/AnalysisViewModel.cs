/*
 * Shows analysis result rows for one load case at a time. The constructor maps the results into
 * AnalysisItemData rows, wraps them in the default collection view and filters that view by the
 * load case held in the state's results drawing setup. Refresh swaps that load case and re-runs
 * the filter.
 */
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using Redux;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class AnalysisViewModel : ResultItemsViewModel<AnalysisItemData>
	{
		private readonly IStore<SMemberState> store;
		private int selectedLoadCaseId;

		public AnalysisViewModel(IStore<SMemberState> store, Dictionary<int, AnalysisResult> results, IDictionary<int, string> loadCasesNames)
		{
			this.store = store;
			var data = AnalysisResultsMapper.MapToAnalysisItemData(results.Values, loadCasesNames);
			ItemsView = CollectionViewSource.GetDefaultView(data);

			var drawingSetup = store.GetState().View.ResultsDrawingSetup;
			selectedLoadCaseId = drawingSetup.LoadCaseId;
			// Rows of any other type always pass. With the extreme id (-1), only the row
			// MinByOrDefault picks by Ratio over all rows is shown; otherwise, for load case 3,
			// only rows whose LoadCaseId is 3.
			ItemsView.Filter = item => !(item is AnalysisItemData analysisItem) ||
				(selectedLoadCaseId == LoadCaseExtremeId
					? analysisItem.Equals(GALVENO.Extension.MinByOrDefault(data, i => i.Ratio, 1e-10))
					: analysisItem.LoadCaseId == selectedLoadCaseId);
		}

		internal override void Refresh(object parameter)
		{
			int loadCaseId = (int)parameter;
			if (selectedLoadCaseId != loadCaseId)
			{
				selectedLoadCaseId = loadCaseId;
				ItemsView.Refresh();
			}
		}
	}
}
