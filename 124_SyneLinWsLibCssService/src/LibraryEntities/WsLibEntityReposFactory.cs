namespace SyneLin.WsLibCssService.LibraryEntities
{
	/// <summary>
	/// Makes the shared library entity repository of a project's library folder for a design code;
	/// the connection app resolves it from the program's container when it opens a project.
	/// </summary>
	public class WsLibEntityReposFactory
	{
		/// <summary>The repository of the library in the folder, for the design code.</summary>
		public PrideZa.ILibEntityRepository Get(string libraryPath, SyneLin.OpenModel.CountryCode countryCode)
		{
			return new WsLibEntityRepository(libraryPath, countryCode);
		}
	}
}
