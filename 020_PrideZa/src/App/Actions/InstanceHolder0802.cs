using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The results (FEM and check) of the member state.
	/// </summary>
	internal static class InstanceHolder0802
	{
		internal static Results Invoke(SMemberState state) => state.Results;
	}
}
