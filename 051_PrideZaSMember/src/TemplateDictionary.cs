using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the containers of the member store's input.</summary>
	internal static class TemplateDictionary
	{
		internal static ContainerStorageImmutable UpdateDirectory(InputModel input)
		{
			return input.Storage;
		}
	}
}
