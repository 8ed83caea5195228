using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The input model of the member state.
	/// </summary>
	internal static class SingletonHolder115
	{
		internal static InputModel Invoke(SMemberState state) => state.InputModel;
	}
}
