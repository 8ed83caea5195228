using PrideZa.SMemberStore.States;
using SyneLin.WsLibCssService;

namespace App.Actions
{
	/// <summary>
	/// Stores the view profile's material (steel or concrete) in the view state.
	/// </summary>
	internal static class SingletonHolder0232
	{
		internal static void Invoke(AppStateNotPersistent state, MaterialType material) => state.AppViewProfile = material;
	}
}
