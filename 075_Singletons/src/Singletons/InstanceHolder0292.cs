namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the model's containers.</summary>
	internal static class InstanceHolder0292
	{
		internal static CI.DataModel.IContainerStorage Run(GALVENO.StructModel.StructuralModel model)
		{
			return model.ContainerStorage;
		}
	}
}
