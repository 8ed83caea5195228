using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AnalysisModel;
using CI.Common.Reporters;
using CI.Common.Store.Actions;
using GALVENO.Services.NonConformity;
using SyneLin.Common;
using App.Actions;
using PrideZa.SMemberStore.Nonconformities;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Services;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public static class ExternalCheckActionCreator
	{
		/// <summary>
		/// The check's parameters for the given members of the current substructure (051's member
		/// module hands them to <see cref="RunCalculation"/>): the project, the generated model, the
		/// settings, the FEM results and the storage of the state, each member handed to the check
		/// as the reinforced design member of its design member. 051's ReinforcementTools (kept out)
		/// makes them of another version of the state.
		/// </summary>
		public static IRcsCalculationParameters GetRcsParameters(IStore<SMemberState> store, System.Collections.Generic.IList<GALVENO.StructModel.Structure.IDesignMemberInSubStructure> designMembers, Action<double, string> progress = null)
		{
			SMemberState state = store.GetState();
			InputModel inputModel = state.InputModel;

			RcsCalculationParameters parameters = new RcsCalculationParameters();
			parameters.IdeaProject = state.Project;
			parameters.ServiceInputParam = state.Project?.ProjectData;
			parameters.Model = state.GeneratedModel;
			parameters.AppSettings = state.Settings?.AppSettings;
			parameters.CalculationSettings = inputModel?.CalculationSettings;
			parameters.FemResults = state.Results?.FemResults;
			parameters.Substructure = inputModel?.SubStructure;
			parameters.Storage = state.Storage;
			if (state.Project?.ProjectLocation != null && inputModel != null)
			{
				parameters.WorkingDir = ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(state.Project.ProjectLocation, inputModel.CurrentSubStructureId);
			}

			parameters.DesignMembers = new System.Collections.Generic.List<GALVENO.StructModel.Structure.IReinforcedDesignMember>();
			foreach (GALVENO.StructModel.Structure.IDesignMemberInSubStructure dm in designMembers ?? new System.Collections.Generic.List<GALVENO.StructModel.Structure.IDesignMemberInSubStructure>())
			{
				GALVENO.StructModel.Structure.ReinforcedDesignMember memberDm = new GALVENO.StructModel.Structure.ReinforcedDesignMember();
				memberDm.Id = dm.DesignMember.Id;
				memberDm.DesignMember = dm.DesignMember;
				parameters.DesignMembers.Add(memberDm);
			}

			return parameters;
		}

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
				// The other version's limit state flag is the app state's busy flag here (SetBusyStateAction).
				d(new ActionSequence(new SetBusyStateAction(true)).Then(new ResetRcsResultsAction()));

				SMemberState st = gs();
				try
				{
					progress?.Report(0, string.Empty);
					// Settings are filled in only for this parameter type; other implementations
					// are passed to the check unchanged.
					if (rcsParameters is CalculationParameters nnepsbParameters)
					{
						nnepsbParameters.AnalysisModel = analysisModel;
						nnepsbParameters.AnalysisModelFrame = analysisModelFrame;
						nnepsbParameters.AnalysisModelImported = analysisModelImported;
						nnepsbParameters.AnalysisType = analysisType;
						// The other version's state held the app (ui, version, Application) and project data: here the app state's material, the program's version and name, the input's model.
						nnepsbParameters.TypeOfSMemberApplication = st.AppStateNotPersistent.Material;
						nnepsbParameters.Version = SyneLin.WsCommon.Update.CurrentVersion_MainApplicationVersion;
						nnepsbParameters.Reporter = new JsonReporter(Assembly.GetEntryAssembly()?.GetName().Name, st.InputModel.Name);
						nnepsbParameters.Progress = (IWsCallback)progress;
						nnepsbParameters.ConnectionId = st.InputModel.ConnectionId;
					}
					// The continuation runs on every completion; a fault or cancellation of the
					// check is rethrown from it and surfaces through the await into the catch blocks
					// below.
					await checkService.CalculateCheckAsync(rcsParameters).
					ContinueWith
					(t =>
						{
							var resultsObj = t.GetAwaiter().GetResult();
							// A null result counts as failure, so results are never created from
							// it.
							// 053's NonConformityIssue is abstract: the failed, interrupted and exception non-conformities of the built store stand for it below.
							if (resultsObj == null || resultsObj.CalculationStatus != PrideZa.Structure.Results.SolverStatus.Finished)
							{
								synchronizationContextSendOrPost(dd => d(new ActionSequence(new AddNonConformityAction(new FailCalculationNonConformity())).Then(new SetBusyStateAction(false)).Then(new SetRcsResultsAction { OK = false })), null);
								return;
							}

							// State changes are posted through the supplied synchronization
							// callback because the continuation may run off the interface thread.
							synchronizationContextSendOrPost(dd =>
							{
								d(new ActionSequence(resultsObj.Actions).Then(new SetBusyStateAction(false)).Then(new SetRcsResultsAction { OK = true }));
							}, null);
						},
						TaskContinuationOptions.None)
						.ConfigureAwait(false);
				}
				catch (TaskCanceledException)
				{
					synchronizationContextSendOrPost(dd => d(new ActionSequence(new AddNonConformityAction(new InterruptedCalculationNonConformity())).Then(new SetBusyStateAction(false))), null);
				}
				catch (Exception ex)
				{
					if (progress != null)
					{
						progress.Message(ex.Message, ex.ToString());
					}
					synchronizationContextSendOrPost(dd => d(new ActionSequence(new AddNonConformityAction(new ExceptionNonConformity(ex))).Then(new SetBusyStateAction(false))), null);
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
