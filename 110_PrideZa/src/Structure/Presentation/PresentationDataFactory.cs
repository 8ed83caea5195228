using PrideZa.SMemberStore.States;

namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// The presentation data of the member app's state: what the report, the picture export and the
	/// scene read of the project, its input model, results and view (051's SMemberModule).
	/// </summary>
	public static class PresentationDataFactory
	{
		public static IPresentationData Create(SMemberState state)
		{
			InputModel input = state.InputModel;
			AppStateNotPersistent view = state.AppStateNotPersistent;
			var data = new PresentationData
			{
				Project = state.Project,
				Storage = state.Storage,
				Results = state.Results,
				GeneratedModel = state.GeneratedModel,
				Nonconformities = state.Nonconformities,
			};

			if (input != null)
			{
				data.CalculationSettings = input.CalculationSettings;
				data.ReportSetup = input.ReportSetup;
				data.CurrentSubStructureId = input.CurrentSubStructureId;
				data.SubStructure = input.SubStructure;
			}

			if (view != null)
			{
				data.AppViewProfile = view.AppViewProfile;
				data.SelectedView = view.SelectedView;
				data.ResultsDrawingSetup = view.ResultsDrawingSetup;
				data.SelectedDesignItem = view.SelectedDesignItem;
			}

			return data;
		}
	}
}
