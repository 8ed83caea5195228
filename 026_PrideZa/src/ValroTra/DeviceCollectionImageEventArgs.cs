using System;
using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The model storage's container under its id, null when the storage has none.</summary>
	internal static class DeviceCollectionImageEventArgs
	{
		public static IContainer ToggleVector(IContainerStorage storage, Guid containerId)
		{
			return storage.GetContainer(containerId);
		}
	}
}
