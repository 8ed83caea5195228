namespace Singletons
{
	/// <summary>Holder of 075's start-up program: writes the model's containers.</summary>
	internal static class InstanceHolder0892
	{
		internal static void Run(CI.DataModel.IContainerStorage storage, System.IO.StreamWriter writer)
		{
			storage.CopyTo(writer.BaseStream);
		}
	}
}
