using CI.DataModel;
using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The container storage of a structural model.</summary>
	internal static class BuilderTable
	{
		public static IContainerStorage ToggleVector(IStructuralModel model)
		{
			return model.ContainerStorage;
		}
	}
}
