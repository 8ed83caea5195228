using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The load case that takes the place of the deleted one.
	/// </summary>
	internal static class InstanceHolder008
	{
		internal static SelectedItem Invoke(DeleteLoadCaseAction action) => action.NextLoadCase;
	}
}
