using CI.DataModel;
using GALVENO;

namespace PrideZa
{
	/// <summary>
	/// Makes the library entity repositories (materials, sections, bolts) that a project opens
	/// with; the modules get it from the container and hand it on to their stores and services.
	/// </summary>
	public interface ILibEntityReposFactory
	{
		/// <summary>Opens the repository of the library in the folder, for the design code.</summary>
		ILibEntityRepository Create(string libraryPath, CountryCode countryCode);

		/// <summary>A repository bound to the library items that a model's storage holds, for the design code.</summary>
		ILibEntityRepository GetAttached(string libraryPath, IContainerStorage storage, SyneLin.OpenModel.CountryCode countryCode);
	}
}
