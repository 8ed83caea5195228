namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the model's containers.</summary>
	internal static class Marker09
	{
		internal static CI.DataModel.IContainerStorage Invoke(GALVENO.StructModel.IStructuralModel model)
		{
			return model.ContainerStorage;
		}
	}
}
