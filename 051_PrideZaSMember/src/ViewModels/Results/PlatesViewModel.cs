/*
 * Lists plate results either for one load case or, under the extreme id, as one extreme row per
 * plate. The constructor builds PlatesResultData from the results and the state's result and code
 * settings. It keeps one item list for lookups, shows another through a filtered collection view
 * and also exposes the design data.
 */
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class PlatesViewModel : ResultItemsViewModel<PlateResultData>
	{
		private readonly IStore<SMemberState> store;
		private int selectedLoadCaseId;
		/// <summary>
		/// Used by the extreme filter and by IsMaterialVisible rather than bound to the view.
		/// </summary>
		private readonly IEnumerable<PlateResultData> items;

		public PlatesViewModel(IStore<SMemberState> store, IDictionary<int, PlateResult> results, IDictionary<int, string> loadCasesNames)
		{
			this.store = store;
			SMemberState state = store.GetState();
			PlatesResultData dat = new PlatesResultData(results, loadCasesNames, state.ResultsSettings,
				state.Input.CodeSettings, null, false);
			items = dat.GetResultItemData();

			PrideZa.Structure.Presentation.ResultsDrawingSetup drawingSetup = state.View.ResultsDrawingSetup;
			selectedLoadCaseId = drawingSetup.LoadCaseId;

			ItemsView = CollectionViewSource.GetDefaultView(dat.GetResultItemData());
			ItemsView.Filter = FilterItem;

			DesignData = dat.GetDesignData();
		}

		internal override void Refresh(object parameter)
		{
			var loadCaseId = (int)parameter;
			if (selectedLoadCaseId != loadCaseId)
			{
				selectedLoadCaseId = loadCaseId;
				ItemsView.Refresh();
			}
		}

		public IEnumerable<PlateDesignData> DesignData { get; }
        
		public bool IsMaterialVisible
        {
            get
            {
				// True only when more than one distinct material name appears; rows named A, A and
				// B give two names and so return true.
				IEnumerable<PlateResultData> i = items; return i.Select(item => item.MaterialName).Distinct().Count() > 1;
			}
        }

        protected override void OnSelectedItemChanged(PlateResultData oldItem, PlateResultData newItem)
		{
		}

		private bool FilterItem(object item)
		{
			PlateResultData prd = item as PlateResultData;
			if (prd != null)
			{
				if (selectedLoadCaseId == LoadCaseExtremeId)
				{
					// Among rows that share ResultsId and plate name, such as three load cases of
					// plate P1, only the one GetExtremeItem returns passes.
					PlateResultData extreme = items.Where(i => i.ResultsId == prd.ResultsId && i.PlateName == prd.PlateName).GetExtremeItem();
					return prd.Equals(extreme);
				}

				return prd.LoadCaseId == selectedLoadCaseId;
			}

			return true;
		}
	}
}
