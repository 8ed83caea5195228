using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Deletes a load case from its loading. The action carries the new storage, its change log and
	/// the load case that takes the deleted one's place (the next one, or the one before the last).
	/// </summary>
	public sealed class DeleteLoadCaseAction : SetStorageAction
	{
		public DeleteLoadCaseAction(int loadingId, int loadCaseId, ContainerStorageImmutable currentStorage, ISubStructureService service)
		{
			var result = service.DeleteLoadCase(loadingId, loadCaseId, currentStorage);
			Set(result.storage);
			Set(result.changeLogger);
			LoadCaseId = loadCaseId;
			// -1 when no load case remains.
			NextLoadCase = new SelectedItem(result.lastLoadingId, SelectedItemType.LoadCase);
		}

		/// <summary>The load case that the action deletes.</summary>
		public int LoadCaseId { get; }

		/// <summary>The selection of the load case that takes the deleted one's place.</summary>
		public SelectedItem NextLoadCase { get; }
	}
}
