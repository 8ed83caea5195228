using System;
using System.Threading;
using System.Threading.Tasks;
using AnalysisModel;
using CI.Common.Reporters;
using CI.Common.Store.Actions;
using GALVENO.Services.NonConformity;
using SyneLin.Common;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Services;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public static class ExternalCheckActionCreator
	{
		public static AsyncActionsCreator<SMemberState> RunCalculation(IExternalCheckService checkService, SolverAnalysisType analysisType, IAnalysisModel analysisModel,
			IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelImported, ICalculationProgress progress, IRcsCalculationParameters rcsParameters, Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (d, gs) =>
			{
				// Only the default analysis type runs; any other type returns before any action is
				// dispatched.
				if (analysisType != default(SolverAnalysisType))
				{
					return;
				}

				// start calculation
				d(new ActionSequence(new SolveLimitStateAction(true)).Then(new ResetRcsResultsAction()));

				SMemberState st = gs();
				try
				{
					progress?.Report(0);
					// Settings are filled in only for this parameter type; other implementations
					// are passed to the check unchanged.
					if (rcsParameters is CalculationParameters nnepsbParameters)
					{
						nnepsbParameters.AnalysisModel = analysisModel;
						nnepsbParameters.AnalysisModelMF = analysisModelFrame;
						nnepsbParameters.AnalysisModelExpImp = analysisModelImported;
						nnepsbParameters.AnalysisType = analysisType;
						nnepsbParameters.TypeOfSMemberApplication = st.ui.TypeOfSMemberApplication;
						nnepsbParameters.Version = st.version;
						nnepsbParameters.Reporter = new JsonReporter(st.Application.Name, st.ui.ProjectName);
						nnepsbParameters.Progress = progress;
						nnepsbParameters.ConnectionId = st.projectData.ConnectionId;
					}
					// The continuation runs only when the check completes normally; a fault or
					// cancellation skips it and surfaces through the await into the catch blocks
					// below.
					await checkService.CheckAsync(rcsParameters).
					ContinueWith
					(t =>
						{
							var resultsObj = t.Result;
							// A null result counts as failure, so results are never created from
							// it.
							if (resultsObj == null || resultsObj.AreErrorsFound)
							{
								synchronizationContextSendOrPost(dd => d(new ActionSequence(new SetNonConformityAction(new NonConformityIssue())).Then(new SolveLimitStateAction(false)).Then(new SetRcsResultsAction { ResultsOk = false })), null);
								return;
							}

							// State changes are posted through the supplied synchronization
							// callback because the continuation may run off the interface thread.
							synchronizationContextSendOrPost(dd =>
							{
								d(new ActionSequence(resultsObj.CreateResultsAction()).Then(new SolveLimitStateAction(false)).Then(new SetRcsResultsAction { ResultsOk = true }));
							}, null);
						},
						TaskContinuationOptions.OnlyOnRanToCompletion)
						.ConfigureAwait(false);
				}
				catch (TaskCanceledException)
				{
					synchronizationContextSendOrPost(dd => d(new ActionSequence(new SetNonConformityAction(new NonConformityIssue())).Then(new SolveLimitStateAction(false))), null);
				}
				catch (Exception ex)
				{
					if (progress != null)
					{
						progress.Message(ex.Message, ex.ToString());
					}
					synchronizationContextSendOrPost(dd => d(new ActionSequence(new SetNonConformityAction(new NonConformityIssue(ex))).Then(new SolveLimitStateAction(false))), null);
				}
				finally
				{
					// Progress is disposed on every path, including early failure and
					// cancellation.
					progress?.Dispose();
				}
			};
		}
	}
}
