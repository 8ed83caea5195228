using PrideZa.Store.Model;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state's container storage.</summary>
	internal static class FormResolver
	{
		public static ContainerStorageImmutable ToggleVector(State state)
		{
			return state.Storage;
		}
	}
}
