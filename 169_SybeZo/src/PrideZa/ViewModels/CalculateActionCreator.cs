/*
 * Builds Redux async action creators that run the hidden connection check for one connection point
 * or for a batch of them. For each point, the code fetches its stored data, resets its results,
 * awaits the hidden-calculation service, writes any returned results to an XML file, and then
 * fetches the item data again. Every dispatch that ends a run goes through the supplied
 * synchronization-context poster, and the running flag is cleared on both the success and the
 * failure paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Connection;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using PrideZa.Store;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;

namespace PrideZa.ViewModels
{
	public static partial class CalculateActionCreator
	{
		public static AsyncActionsCreator<State> RunCalculation(
			IModelItem item,
			IModuleService moduleService,
			IConnHiddenCalcService connHiddenCalcService,
			Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (dispatch, getState) =>
			{
				if (item == null)
				{
					return;
				}

				State state = getState();

				// Only connection points are handled, so any other item type returns without
				// dispatching anything or raising the running flag.
				if (item is IConnectionPoint cp)
				{
					if (!IsConnectionPointCalculable(cp))
					{
						return;
					}

					var itemData = moduleService.GetItemData(state.Plugin, cp, false) as ProjItemConnectionData;

					itemData.ResetResults();
					// The running flag is raised before the await, and the continuation below is
					// what lowers it again.
					dispatch(new ActionSequence(new ConnectionActionCreator.ChangeConnState(state.SelectedItem.Id, null, null)).Then(new ProjectActionCreator.SetCalculationRunning(true)));

					await connHiddenCalcService.CheckConHidden(itemData.ConnectionData)
						.ContinueWith(res =>
						{
							// A faulted or cancelled check gives no result, so the running flag is
							// still cleared.
							ConnectionResultsData result = res.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? res.Result : null;
							var actions = new ActionSequence();
							// Only the first entry of ConCheckRes is persisted, by
							// CreateConnectionResults.
							if (result != null && result.ConCheckRes.Count() > 0)
							{
								CreateConnectionResults(itemData, result);
								actions.Add(new ConnectionActionCreator.ChangeConnState(state.SelectedItem.Id, null, null));
							}

							// The return value is discarded; this call with true comes after the
							// results file has been written.
							moduleService.GetItemData(state.Plugin, cp, true);

							// The continuation may run on a thread-pool thread, because of
							// ConfigureAwait(false), so the dispatch is marshalled through the
							// poster.
							synchronizationContextSendOrPost(
								_ =>
								{
									// When no results came back, the sequence is empty and only
									// the running flag is lowered.
									dispatch(actions.Then(new ProjectActionCreator.SetCalculationRunning(false)));
								},
								null);
						})
						.ConfigureAwait(false);
				}
			};
		}

		public static AsyncActionsCreator<State> RunCalculation(
			IEnumerable<IModelItem> items,
			IModuleService moduleService,
			IConnHiddenCalcService connHiddenCalcService,
			Action<SendOrPostCallback, object> synchronizationContextSendOrPost)
		{
			return async (dispatch, getState) =>
			{
				State state = getState();

				// The flag is raised once for the whole batch rather than once per point.
				dispatch(new ProjectActionCreator.SetCalculationRunning(true));
				moduleService.GetModule(ModuleIds.Connection);

				try
				{
				// Points are checked one after another, with each await finishing before the next
				// point is fetched.
				foreach (var cp in items.OfType<IConnectionPoint>().Where(cp => IsConnectionPointCalculable(cp)))
				{
					object data = moduleService.GetItemData(state.Plugin, cp, false);

					var itemData = data as ProjItemConnectionData;
					itemData.ResetResults();

					ConnectionResultsData result = await connHiddenCalcService.CheckConHidden(itemData.ConnectionData);
					if (result != null && result.ConCheckRes.Count() > 0)
					{
						CreateConnectionResults(itemData, result);
					}

					moduleService.GetItemData(state.Plugin, cp, true);
				}
				}
				catch
				{
					// A failure clears the flag and rethrows, so any points after the failing one
					// are left unchecked.
					synchronizationContextSendOrPost(_ => dispatch(new ProjectActionCreator.SetCalculationRunning(false)), null);
					throw;
				}

				synchronizationContextSendOrPost(
				   _ =>
				   {
					   // The state was read once before the loop, so this tests the selection as
					   // it was when the batch started.
					   dispatch(new ConditionalAction(
							   () => state.SelectedItem != null,
							   () => new ConnectionActionCreator.ChangeConnState(state.SelectedItem.Id, null, null))
						   .Then(new ProjectActionCreator.SetCalculationRunning(false)));
				   },
				   null);

			};
		}

		/// <summary>
		/// Copies the three parts of the first check result into a fresh container and serializes
		/// it, with FileMode.Create replacing any earlier results file.
		/// </summary>
		private static void CreateConnectionResults(ProjItemConnectionData itemData, ConnectionResultsData res)
		{

			ConnectionCheckRes resultsContainer = new ConnectionCheckRes
			{
				CheckResults = res.ConCheckRes[0].CheckResults,
				DesignModelResults = res.ConCheckRes[0].DesignModelResults,
				CheckInfo = res.ConCheckRes[0].CheckInfo,
			};

			// The directory must exist first, or the FileStream constructor fails.
			if (!Directory.Exists(itemData.AbsolutePath))
			{
				Directory.CreateDirectory(itemData.AbsolutePath);
			}

			using (FileStream fs = new FileStream(itemData.ResultsFilePath, FileMode.Create, FileAccess.Write))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ConnectionCheckRes));

				serializer.Serialize(fs, resultsContainer);
			}
		}

		private static void RemoveResults(ProjItemConnectionData itemData)
		{
			if (Directory.Exists(itemData.AbsolutePath))
			{
				Directory.Delete(itemData.AbsolutePath);
			}
		}
	}
}
