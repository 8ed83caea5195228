using PrideZa.SMemberStore.Actions;

namespace App.Actions
{
	/// <summary>
	/// The buckling shape that the action makes current.
	/// </summary>
	internal static class InstanceHolder0922
	{
		internal static int Invoke(SetCurrentStabilityShape action) => action.BucklingShapeId;
	}
}
