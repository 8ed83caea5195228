using CI.DataModel;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Creates the library repository of a project.</summary>
	internal static class PartitionImageEventArgs
	{
		public static ILibEntityRepository ToggleVector(ILibEntityReposFactory factory, string libraryPath, GALVENO.CountryCode countryCode)
		{
			return factory.Create(libraryPath, countryCode);
		}
	}
}
