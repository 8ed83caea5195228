using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Empties a container of the model storage.</summary>
	internal static class ActivatorTreeImageEventArgs
	{
		public static void ToggleVector(IContainer container)
		{
			container.Clear();
		}
	}
}
