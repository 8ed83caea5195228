using System;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Runs the model commands that the storage actions carry out before they are dispatched.
	/// </summary>
	internal static class CdgActionHelper
	{
		/// <summary>
		/// Creates a load case in the loading, new or copied from the source load case, and returns
		/// its id with the new storage and the changes made.
		/// </summary>
		internal static Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateLoadCase(ISubStructureService service, int loadingId, int? sourceLoadCaseId, ContainerStorageImmutable currentStorage)
		{
			return service.CreateLoadCase(loadingId, sourceLoadCaseId, currentStorage);
		}
	}
}
