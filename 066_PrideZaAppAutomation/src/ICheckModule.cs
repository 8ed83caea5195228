/*
 * Contract for a module that holds one current item of type T, opens, refreshes, closes, deletes
 * and initialises items, and signals when the current item changes.
 */
using System;
using SyneLin;

namespace PrideZa.AppAutomation
{
	public interface ICheckModule<T>
	{
		event EventHandler CurrentItemChanged;

		T CurrentItem { get; }

		dynamic InitItem(IIdeaProject project, T param, bool forceRefresh);

		void OpenItem(IModuleStartParam<T> requiredItem);

		void CloseCurrentItem();

		void RefreshCurrentItem();

		string GetCurrentItem();

		void DeleteItem(T item);
	}
}
