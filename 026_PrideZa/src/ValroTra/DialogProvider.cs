using System.Collections.Immutable;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;

namespace ValroTra
{
	/// <summary>A holder of the project service: The connection points of the storage by id.</summary>
	internal static class DialogProvider
	{
		public static ImmutableDictionary<int, IConnectionPoint> ToggleVector(ContainerStorageImmutable storage)
		{
			return storage.ConnectionPoints;
		}
	}
}
