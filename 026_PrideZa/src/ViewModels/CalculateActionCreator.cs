/*
 * Builds asynchronous Redux action creators that recalculate connection items and save their check
 * results as XML in a temporary directory for each item. For each connection point it deletes the
 * old temporary directory, calculates the connection file through the hidden-calculation service,
 * and serializes the first check result when any checks come back. It then fetches the item
 * metadata again with the last argument set to true. An ApplicationThemeAction(true) is dispatched
 * before the work, and ApplicationThemeAction(false) is dispatched afterwards through the supplied
 * send-or-post delegate, along with a selection update.
 */
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel.Connection;
using PrideZa.AppAutomation;
using PrideZa.Checker.Services;
using PrideZa.ConnectionChecks.Extensions;
using PrideZa.Modules;
using PrideZa.Store.Common;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// A functionality creator for calculation
	/// </summary>
	public static class CalculateActionCreator
	{
		/// <summary>
		/// Run calculation on project item
		/// </summary>
		/// <param name="item">Project item</param>
		/// <returns></returns>
		public static AsyncActionsCreator<State> RunCalculation(IModelItem item,
            IModuleService moduleService,
            IConnHiddenCalcService connHiddenCalcService,
			Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (Dispatcher dispatch, Func<State> getState) =>
			{
				// A null item returns without dispatching anything, so the theme is never
				// switched.
				if (item == null)
				{
					return;
				}

				State state = getState();
				// Items that are not connection points of connection type are ignored without any
				// dispatch.
				if (item is IConnectionPoint cp && cp.GetIsConnectionType())
				{
					ProjItemConnectionData itemData = moduleService.GetProjItemMetaData(state.PrideZaProject(), cp, false) as ProjItemConnectionData;
					RemoveResults(itemData);

					dispatch(new ProjectActionNode(new UpdateSelectionAction(state.SelectedItems.FirstOrDefault().Clone(), null, null)).Then(new ApplicationThemeAction(true)));
					// ContinueWith runs whether the calculation succeeded, faulted or was
					// cancelled, so the theme reset below is reached in each case; only a
					// RanToCompletion status yields a result.
					await connHiddenCalcService.CalculateConnectionWithHiddenOutputAsync(itemData.ConnectionFile).ContinueWith(r =>
					{
						ConnectionResultsData res = r.Status == TaskStatus.RanToCompletion ? r.Result : null;
						ActionSequence actions = new ActionSequence();

						if (res != null)
						{
							// Results are written only when at least one check came back;
							// otherwise the directory deleted by RemoveResults stays absent.
							if (res.GetCheckResults().Count > 0)
							{
								CreateConnectionResults(itemData, res);
								actions.Add(new UpdateSelectionAction(state.SelectedItems.FirstOrDefault().Clone(), null, null));
							}
						}

						moduleService.GetProjItemMetaData(state.PrideZaProject(), cp, true);

						// post the selection to the message loop of project view control
						synchronizationContextSendOrPost(o =>
						{
							// The sequence is empty when no results were written, and then only
							// the theme reset is dispatched.
							dispatch(actions.Then(new ApplicationThemeAction(false)));
						}, null);
					}).ConfigureAwait(false);
				}
			};
		}

		/// <summary>
		/// Run calculation on project items
		/// </summary>
		/// <param name="items">Project items</param>
		/// <returns></returns>
		public static AsyncActionsCreator<State> RunCalculation(IEnumerable<IModelItem> items,
            IModuleService moduleService,
            IConnHiddenCalcService connHiddenCalcService,
			Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (Dispatcher dispatch, Func<State> getState) =>
			{
				var state = getState();

				dispatch(new ApplicationThemeAction(true));
				moduleService.SetStatusMessage("");

				// The query is lazy and is evaluated by the foreach below.
				var connectionPoints = items.OfType<IConnectionPoint>().Where(cp => cp.GetIsConnectionType());
				try
				{
				// Items are calculated one at a time, and each calculation is awaited before the
				// next starts.
				foreach (IConnectionPoint cp in connectionPoints)
				{
                    IIdeaProject nextProject = state.PrideZaProject();
					ProjItemConnectionData itemData = moduleService.GetProjItemMetaData(nextProject, cp, false) as ProjItemConnectionData;
					RemoveResults(itemData);

                    ConnectionResultsData res = await connHiddenCalcService.CalculateConnectionWithHiddenOutputAsync(itemData.ConnectionFile);
					if (res != null)
					{
						if (res.GetCheckResults().Count > 0)
						{
							CreateConnectionResults(itemData, res);
						}
					}

					moduleService.GetProjItemMetaData(state.PrideZaProject(), cp, true);
                }
				}
				catch
				{
					// On any exception the theme is reset through the posting delegate and the
					// exception is rethrown, so the remaining items are skipped and no selection
					// update is posted.
					synchronizationContextSendOrPost(o =>
					{
						dispatch(new ApplicationThemeAction(false));
					}, null);
					throw;
				}

                // The selection is cloned from the state captured before the loop, not from the
                // state at this point.
                ImmutableList<SelectedItem> selList = null;
                if (state.SelectedItems != null)
				{
					selList = state.SelectedItems.Select(i => i.Clone()).ToImmutableList();
				}
				else
				{
					selList = ImmutableList<SelectedItem>.Empty;
				}

				// post the selection to the message loop of project view control
				synchronizationContextSendOrPost(o =>
				{
					// The condition reads the captured state, so the selection is updated only if
					// at least one item was selected when the creator started.
					dispatch(new ConditionalAction(() => state.SelectedItems?.Count > 0, () => new UpdateSelectionAction(selList, null, null))
						.Then(new RefreshItemAction(state.Project.ActiveItem))
						.Then(new ApplicationThemeAction(false)));
				}, null);
			};
		}

		private static void CreateConnectionResults(ProjItemConnectionData itemData, ConnectionResultsData res)
		{
			// Only the first entry of ConnectionCheckRes is copied, so it must hold at least one
			// entry.
			ConnectionCheckRes chRes = new ConnectionCheckRes()
			{
				GlobalRes = res.ConnectionCheckRes[0].GlobalRes,
				JointShape = res.ConnectionCheckRes[0].JointShape,
				CalcapeStatus = res.ConnectionCheckRes[0].CalcapeStatus,
			};

			if (!Directory.Exists(FileDictionary.GetProjItemTempDir(itemData)))
			{
				Directory.CreateDirectory(FileDictionary.GetProjItemTempDir(itemData));
			}

			// RemoveResults deletes the temporary directory before each calculation, so this
			// normally creates a new file.
			using (FileStream fileStream = new FileStream(FileDictionary.GetResultsFilePath(itemData), FileMode.OpenOrCreate, FileAccess.Write))
			{
				new XmlSerializer(typeof(ConnectionCheckRes)).Serialize(fileStream, chRes);
			}
		}

		/// <summary>
		/// Deletes the item's temporary directory, and with it any earlier results file, but only
		/// when the directory exists.
		/// </summary>
		private static void RemoveResults(ProjItemConnectionData itemData)
		{
			if (Directory.Exists(FileDictionary.GetProjItemTempDir(itemData)))
			{
				PrideZa.ConnectionChecks.Api.Files.DeleteTempDirectory(FileDictionary.GetProjItemTempDir(itemData));
			}
		}
	}
}
