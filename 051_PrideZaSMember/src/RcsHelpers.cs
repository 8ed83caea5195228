using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AnalysisModel;
using CI.Common.Store.Actions;
using GALVENO.StructModel.Structure;
using Redux;
using SyneLin.Common;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Nonconformities;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Services;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member module's reinforced section check (RCS) of the concrete members: its parameters
	/// taken from the state and the creator that runs the external check and stores what it gives.
	/// 020's ExternalCheckActionCreator and 051's ReinforcementTools.GetRcsParameters (kept out)
	/// are these of another version of the state and the check service.
	/// </summary>
	public static class RcsHelpers
	{
		/// <summary>
		/// The check's parameters for the given members of the current substructure. Each member is
		/// handed to the check as a reinforced design member of its design member.
		/// </summary>
		public static IRcsCalculationParameters GetRcsParameters(IStore<SMemberState> store, IList<IDesignMemberInSubStructure> designMembers, Action<double, string> progress = null)
		{
			SMemberState state = store.GetState();
			InputModel inputModel = state.InputModel;

			RcsCalculationParameters parameters = new RcsCalculationParameters();
			parameters.IdeaProject = state.Project;
			parameters.Model = state.GeneratedModel;
			parameters.AppSettings = state.AppStatePersistent?.AppSettings;
			parameters.CalculationSettings = inputModel?.GetCalculationSettings();
			parameters.FemResults = state.Results?.FemResults;
			parameters.Substructure = inputModel?.SubStructure;
			parameters.Storage = state.Storage;
			if (state.Project?.ProjectLocation != null && inputModel != null)
			{
				parameters.WorkingDir = ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(state.Project.ProjectLocation, inputModel.CurrentSubStructureId);
			}

			parameters.DesignMembers = new List<IReinforcedDesignMember>();
			foreach (IDesignMemberInSubStructure dm in designMembers ?? Enumerable.Empty<IDesignMemberInSubStructure>())
			{
				ReinforcedDesignMember memberDm = new ReinforcedDesignMember();
				memberDm.Id = dm.DesignMember.Id;
				memberDm.DesignMember = dm.DesignMember;
				parameters.DesignMembers.Add(memberDm);
			}

			return parameters;
		}

		/// <summary>
		/// Runs the external check on the given analysis models. Its actions and the results flag are
		/// dispatched through the given synchronization call, as the check ends off the interface
		/// thread; a check that gives no result or does not finish stores the flag unset, and a
		/// cancelled or failed one its non-conformity.
		/// </summary>
		public static AsyncActionsCreator<SMemberState> GetRcsSetAction(IExternalCheckService checkService, SolverAnalysisType analysisType, IAnalysisModel analysisModel,
			IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelImported, ICalculationProgress progress, IRcsCalculationParameters rcsParameters, Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (d, gs) =>
			{
				try
				{
					progress?.Report(0d, string.Empty);
					if (rcsParameters is CalculationParameters parameters)
					{
						parameters.AnalysisModel = analysisModel;
						parameters.AnalysisModelFrame = analysisModelFrame;
						parameters.AnalysisModelImported = analysisModelImported;
						parameters.AnalysisType = analysisType;
					}

					IExternalCheckResult result = await checkService.CalculateCheckAsync(rcsParameters).ConfigureAwait(false);
					if (result == null || result.CalculationStatus != PrideZa.Structure.Results.SolverStatus.Finished)
					{
						synchronizationContextSendOrPost(o => d(new SetRcsResultsAction { OK = false }), null);
						return;
					}

					synchronizationContextSendOrPost(o =>
					{
						ActionSequence actions = result.Actions ?? new ActionSequence();
						d(actions.Then(new SetRcsResultsAction { OK = true }));
					}, null);
				}
				catch (TaskCanceledException)
				{
					synchronizationContextSendOrPost(o => d(new AddNonConformityAction(new InterruptedCalculationNonConformity())), null);
				}
				catch (Exception ex)
				{
					synchronizationContextSendOrPost(o => d(new AddNonConformityAction(new ExceptionNonConformity(ex))), null);
				}
				finally
				{
					progress?.Dispose();
				}
			};
		}
	}
}
