using System;
using CI.DataModel;
using PrideZa.Store.Model;

namespace ValroTra
{
	/// <summary>A holder of the project service: The container of the storage under its id.</summary>
	internal static class TreeNodeStreamImageEventArgs
	{
		public static IContainer ToggleVector(ContainerStorageImmutable storage, Guid containerId)
		{
			return storage.GetContainer(containerId);
		}
	}
}
