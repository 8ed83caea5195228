/*
 * Groups an analysis table and a plates table built from the same plasticity results; when those
 * results are null, neither table is created.
 */
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class NaViewModel : ResultItemsViewModel
	{
		protected readonly IStore<SMemberState> store;

		internal NaViewModel(IStore<SMemberState> store, PlasticityAnalysisResults naResults, IDictionary<int, string> loadCasesNames)
		{
			this.store = store;
			if (naResults != null)
			{
				Analysis = new AnalysisViewModel(store, naResults.AnalysisResults, loadCasesNames);
				Plates = new PlatesViewModel(store, naResults.PlateResults, loadCasesNames);
			}
		}
		public AnalysisViewModel Analysis { get; }

		public PlatesViewModel Plates { get; }

		internal override void Refresh(object parameter)
		{
			// The null-conditional calls skip tables that were never built.
			Analysis?.Refresh(parameter);
			Plates?.Refresh(parameter);
		}
	}
}
