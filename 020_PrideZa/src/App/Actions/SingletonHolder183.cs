using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The drawing setup that the action sets.
	/// </summary>
	internal static class SingletonHolder183
	{
		internal static DrawingSetup Invoke(SetDrawingSetupAction action) => action.DrawingSetup;
	}
}
