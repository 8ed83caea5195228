using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The selection that an action supplies.
	/// </summary>
	internal static class SingletonHolder0222
	{
		internal static SelectedItem Invoke(ISelectedItemProvider provider) => provider.SelectedItem;
	}
}
