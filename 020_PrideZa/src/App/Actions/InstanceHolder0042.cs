using PrideZa.SMemberStore.Actions;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The concrete drawing settings that the action sets.
	/// </summary>
	internal static class InstanceHolder0042
	{
		internal static ConcreteDrawingSettings Invoke(SetConcreteDrawingSettingsAction action) => action.ConcreteDrawingSettings;
	}
}
