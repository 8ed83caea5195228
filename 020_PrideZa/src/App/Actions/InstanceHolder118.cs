using PrideZa.SMemberStore.States;
using SyneLin.WsLibCssService;

namespace App.Actions
{
	/// <summary>
	/// The view profile's material (steel or concrete) of the view state.
	/// </summary>
	internal static class InstanceHolder118
	{
		internal static MaterialType Invoke(AppStateNotPersistent state) => state.AppViewProfile;
	}
}
