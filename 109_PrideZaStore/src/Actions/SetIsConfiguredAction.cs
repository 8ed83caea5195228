/*
 * Sets or clears the configured flag on model items. The service returns the updated storage at
 * construction, and the action also keeps the items and the flag it was given.
 */
using System.Collections.Generic;
using GALVENO;
using CI.DataModel;
using SyneLin.OpenModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	public sealed class SetIsConfiguredAction : SetStorageAction
	{
		/// <summary>
		/// Single-item form: AsArray turns the item into a sequence, and the other constructor does
		/// the work.
		/// </summary>
		public SetIsConfiguredAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IModelItem item, bool isConfigured, ProjectLocationInfo location)
			: this(service, currentStorage, item.AsArray(), isConfigured, location)
		{
		}

		public SetIsConfiguredAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> items, bool isConfigured, ProjectLocationInfo location)
		{
			Storage = service.SetIsConfigured(currentStorage, items, isConfigured, location);
			IsConfigured = isConfigured;
			Items = items;
		}

		internal IEnumerable<IModelItem> Items { get; }

		internal bool IsConfigured { get; }
	}
}
