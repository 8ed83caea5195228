using System;
using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The model storage's container of a type, created when asked for and missing.</summary>
	internal static class EmulatorLayoutImageEventArgs
	{
		public static IContainer ToggleVector(IContainerStorage storage, Type itemType, bool create)
		{
			return create ? storage.GetContainer(itemType) : storage.GetContainer(ContainerStorage.GetContainerId(itemType));
		}
	}
}
