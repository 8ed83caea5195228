/*
 * Compares the load cases and load combinations of the current structural model with those of the
 * first imported BIM model, collecting issues into one result. Two gate checks on counts and ids
 * each stop the run with a single warning issue. Once both pass, every current id is known to
 * exist in the import. Each load case's load group and each combination's items and quotients are
 * then compared, adding error issues.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel.Loading;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Validators;
using PrideZa.Validators;
using GALVENO.StructModel;
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.States;

namespace PrideZa.Validators
{
	/// <summary>
	/// Class defines load sync validation.
	/// </summary>
	internal sealed class BimLoadSyncValidator : IBimLoadSyncValidator
	{
		private static readonly IIdeaLogger ideaLogger = IdeaLoggerFactory.Create<BimLoadSyncValidator>();
		/// <summary>
		/// Validates whether load cases and combinations of the current model match the imported BIM model
		/// </summary>
		public IBimEntitySyncValidatorResult Validate(IList<SelectedItem> items2sync, IList<ModelBIM> newBimModels, IStructuralModel currentStructuralModel)
		{
			ideaLogger.Info("User started Load sync validation");
			BimLoadSyncValidatorResult bimLoadSyncValidatorResult = new BimLoadSyncValidatorResult();
			// With no imported model the result is returned empty; only the first model is ever
			// compared, and any others are ignored.
			if(newBimModels.Count == 0)
				return bimLoadSyncValidatorResult;

			IContainerStorage loading = currentStructuralModel.GetStorage();
			ModelBIM newBimModel = newBimModels[0];

			IContainer<ILoadCase> loadCaseContainer = loading.GetContainer<ILoadCase>();
			var newBimLoadGroups = newBimModel.Model.LoadCase;
			// Fails when the counts differ or a current id is absent from the import. For example,
			// current ids {1,2} against imported {1,3} have equal counts, but Except leaves {2},
			// so the warning is added.
			if (loadCaseContainer.Count() != newBimLoadGroups.Count() ||
				loadCaseContainer.Select(lc => lc.GetId()).Except(newBimLoadGroups.Select(lc => lc.Id)).Any())
			{
				ideaLogger.Info("Load case ids are not equal, validation will skip rest");
				bimLoadSyncValidatorResult.Add(new BimLoadSyncDifferentLoadCaseCount());

				return bimLoadSyncValidatorResult;
			}

			IContainer<ICombiInput> loadCombinationContainer = loading.GetContainer<ICombiInput>();
			var newBimLoadCombinNew = newBimModel.Model.CombiInput;
			// This is the same gate for combinations; it runs only after the load cases have
			// passed, so at most one warning issue is ever added.
			if (loadCombinationContainer.Count() != newBimLoadCombinNew.Count ||
					loadCombinationContainer.Select(lc => lc.GetId()).Except(newBimLoadCombinNew.Select(lc => lc.Id)).Any())
			{
				ideaLogger.Info("Load case combination ids are not equal, validation will skip rest");
				bimLoadSyncValidatorResult.Add(new BimLoadSyncDifferentCombinationCount());
				return bimLoadSyncValidatorResult;
			}

			// Check if load cases are equal
			foreach (ILoadCase loadCase in loadCaseContainer)
			{
				// First can't throw here or in the combination loop, because each gate above
				// guarantees every current id is present in the import.
				var newBimLoadCase = newBimLoadGroups.First(lc => lc.Id == loadCase.GetId());
				if (loadCase.GetLoadGroup().GetId() != newBimLoadCase.LoadGroup.Id)
				{
					string message = $"Load case {loadCase.GetName()} has different load group ({loadCase.GetLoadGroup().GetId()}) then in imported BIM model ({newBimLoadCase.LoadGroup.Id})";
					ideaLogger.Info(message);
					bimLoadSyncValidatorResult.Add(new BimLoadSyncDifferentLoadGroup(loadCase));
				}
			}

			// Check if combinations are equal
			foreach (ICombiInput loadCombination in loadCombinationContainer)
			{
				var newBimLoadCombin = newBimLoadCombinNew.First(lc => lc.Id == loadCombination.GetId());
				// A count mismatch skips the per-item comparison, so each combination contributes
				// at most one issue.
				if(loadCombination.GetCombiItems().Count != newBimLoadCombin.LoadCombinationItems.Count)
				{
					string message = $"Load case combination {loadCombination.GetName()} has different combi items count then in imported BIM model";
					ideaLogger.Info(message);
					bimLoadSyncValidatorResult.Add(new BimLoadSyncDifferentCombiItemCount(loadCombination));
				}
				else
				{
					foreach (var combiItem in loadCombination.GetCombiItems())
					{
						CombiItem combiItemBim = null;
						// Items are matched by the id of the referenced load case or combination,
						// according to the item's type; an item of another type, or one with a
						// null reference, leaves the match null.
						if (combiItem.GetCombiItemType() == CombiItemType.LoadCase && combiItem.GetLoadCase() != null)
							combiItemBim = newBimLoadCombin.LoadCombinationItems.Find(i => i.LoadCase?.Id == combiItem.GetLoadCase().GetId());
						else if (combiItem.GetCombiItemType() == CombiItemType.Combination && combiItem.GetCombi() != null)
						{
							combiItemBim = newBimLoadCombin.LoadCombinationItems.Find(i => i.Combination?.Id == combiItem.GetCombi().GetId());
						}

						if (combiItemBim == null)
						{
							string caseCombi = combiItem.GetCombiItemType() == CombiItemType.LoadCase ? combiItem.GetLoadCase()?.GetName() : combiItem.GetCombi()?.GetName();
							string message = $"Combi item ({caseCombi}) for load case combination {newBimLoadCombin.Name} not exists in imported BIM model";
							ideaLogger.Info(message);
							bimLoadSyncValidatorResult.Add(new BimLoadSyncCombiItemNotExists(loadCombination));
							// Stopping at the first missing or differing item keeps the issue
							// count per combination at one.
							break;
						}
						else if (!NumericHelpers.AreEqual(combiItem.GetQuotient(), combiItemBim.Quotient, 1e-10))
						{
							ideaLogger.Info($"Combi item for load case combination {newBimLoadCombin.Name} has different quotient then imported BIM model");
							ideaLogger.Info($"Values are combiItem {combiItem.GetQuotient()} ({combiItem.GetLoadCase()?.GetId() ?? combiItem.GetCombi()?.GetId()})");
							ideaLogger.Info($"Values are combiItemBim {combiItemBim.Quotient} ({combiItemBim.LoadCase?.Id ?? combiItemBim.Combination?.Id})");
							bimLoadSyncValidatorResult.Add(new BimLoadSyncDifferentCombiItem(loadCombination));
							break;
						}
					}
				}
			}

			return bimLoadSyncValidatorResult;
		}
	}
}
