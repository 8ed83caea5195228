using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets whether only the scenes are refreshed for the concrete drawing settings.
	/// </summary>
	internal static class SingletonHolder1193
	{
		internal static void Call(ref ConcreteDrawingSettings settings, bool refreshOnlyScenes) => settings.RefreshOnlyScenes = refreshOnlyScenes;
	}
}
