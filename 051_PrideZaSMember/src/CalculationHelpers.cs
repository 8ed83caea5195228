using System.Threading.Tasks;
using AnalysisModel;
using App.Actions;
using GALVENO.Services.NonConformity;
using Redux;
using SyneLin;
using SyneLin.Common;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member module's calculation: the analysis of the current substructure's model through the
	/// calculation service, its FEM results stored in the state and the checks of a finished run.
	/// 020's CalculateActionCreator (kept out) is this creator of another version of the state and
	/// the services.
	/// </summary>
	public static class CalculationHelpers
	{
		/// <summary>
		/// Validates and calculates the state's generated model. Issues of the validation stop it
		/// before the solver. The FEM results go into the state whatever the run gave, so the next
		/// run reads the models that this one built; only a finished run is checked.
		/// </summary>
		public static async Task CalculateAsync(IStore<SMemberState> store, ICalculationService calculationService, ICheckService checkService, ITelemetryService telemetryService, SolverAnalysisType analysisType, IAnalysisModel analysisModel, IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelFrameNLA, IAnalysisModel analysisModelImported, ICalculationProgress progress)
		{
			SMemberState state = store.GetState();

			progress?.Report(0d, string.Empty);

			InputModel inputModel = state.InputModel;
			CalculationParameters parameters = new CalculationParameters();
			parameters.AnalysisModel = analysisModel;
			parameters.AnalysisModelFrame = analysisModelFrame;
			parameters.AnalysisModelFrameNLA = analysisModelFrameNLA;
			parameters.AnalysisModelImported = analysisModelImported;
			parameters.AnalysisType = analysisType;
			parameters.CalculationSettings = inputModel?.GetCalculationSettings();
			parameters.Model = state.GeneratedModel;
			parameters.WorkingDir = ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(state.Project.ProjectLocation, inputModel.CurrentSubStructureId);
			parameters.AppSettings = state.AppStatePersistent?.AppSettings;

			INonConformityIssues issues = await calculationService.ValidateAsync(parameters);
			if (issues != null)
			{
				store.Dispatch(new AddNonConformityAction(issues.NonConformity));
				return;
			}

			FemResults femResults = await calculationService.CalculateAsync(parameters);

			SetFemResultsAction femResultsAction = new SetFemResultsAction();
			femResultsAction.Result = femResults;
			store.Dispatch(femResultsAction);

			// A run that failed gives back only its models, with no results data.
			ISolverStatus status = femResults.SolverStatus;
			if (femResults.ResultsData == null)
			{
				// Only these error codes carry the solver's own message through to the user.
				if (status != null && (status.ErrorCode == 110 || status.ErrorCode == 102 || status.ErrorCode == 13501))
				{
					store.Dispatch(new AddNonConformityAction(new DescribedNonConformity(status.Output)));
				}

				return;
			}

			ResultsAction resultsAction = GetResults(checkService, parameters.Model, analysisType, femResults, parameters.AppSettings);
			if (resultsAction != null)
			{
				store.Dispatch(resultsAction);
			}
		}

		/// <summary>
		/// The check of a finished run, as the action that stores it: each analysis type is checked
		/// on the results of the run that the calculation service makes for it (CHECK the plastic
		/// run, CBFEM_BUCKLING and LBA the buckling runs, CBFEM_GEOM the geometrically nonlinear one,
		/// NLA and GMNIA the frame's nonlinear runs, FRAME the frame's linear one).
		/// </summary>
		private static ResultsAction GetResults(ICheckService checkService, object model, SolverAnalysisType analysisType, FemResults femResults, CI.ProjectData.IAppSettings appSettings)
		{
			switch (analysisType)
			{
				case SolverAnalysisType.CHECK:
					return new SetMnaResultsAction { Results = checkService.EvaluateMna(model, femResults) };
				case SolverAnalysisType.CBFEM_BUCKLING:
				case SolverAnalysisType.LBA:
					return new SetLbaResultsAction { Results = checkService.EvaluateLba(model, femResults) };
				case SolverAnalysisType.CBFEM_GEOM:
					return new SetGmniaResultsAction { Results = checkService.EvaluateGmnia(model, femResults) };
				case SolverAnalysisType.NLA:
					return new SetFrameNlaResultsAction { Results = checkService.EvaluateFrameNla(model, femResults, appSettings) };
				case SolverAnalysisType.GMNIA:
					return new SetFrameGmniaResultsAction { Results = checkService.EvaluateFrameGmnia(model, femResults, appSettings) };
				case SolverAnalysisType.FRAME:
					return new SetFrameLinResultsAction { ImportedLinResults = femResults.ImportedLinResults };
				default:
					return null;
			}
		}
	}
}
