using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ViewDictionary"/> (declared with its field only), given to it as a static extension member: gives the member store's state.
	/// </summary>
	internal static class ViewDictionaryHolder
	{
		extension(ViewDictionary)
		{
			internal static SMemberState UpdateDirectory(IStore<SMemberState> store)
			{
				return store.GetState();
			}
		}
	}
}
