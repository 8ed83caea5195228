using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Ends the transaction of the container storage.</summary>
	internal static class ComponentOptions
	{
		public static void ToggleVector(IContainerStorage storage)
		{
			storage.EndTransaction();
		}
	}
}
