using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Store.Model;

namespace ValroTra
{
	/// <summary>A holder of the project service: The ids of the containers that changed between two storages.</summary>
	internal static class StubStackImageEventArgs
	{
		public static List<Guid> ToggleVector(ContainerStorageImmutable storage, ContainerStorageImmutable other)
		{
			return storage.GetChangedContainers(other).ToList();
		}
	}
}
