using CI.DataModel;
using GALVENO.StructModel;

namespace App.Actions
{
	/// <summary>
	/// The container storage of the structural model.
	/// </summary>
	internal static class InstanceHolder0992
	{
		internal static IContainerStorage Invoke(IStructuralModel structuralModel) => structuralModel.ContainerStorage;
	}
}
