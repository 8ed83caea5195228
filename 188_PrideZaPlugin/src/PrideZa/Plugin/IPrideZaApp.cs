namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Connection;

	/// <summary>
	/// The application as a link sees it: the link asks it for the materials and cross-sections of
	/// its project and library, so that the host's items convert to the ones already there.
	/// </summary>
	public interface IPrideZaApp
	{
		List<LibraryItem> GetCssInMPRL(CountryCode countryCode);

		List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode);

		List<ProjectItem> GetCssInProject();

		List<CrossSectionProjectItem> GetCssInProjectV2();

		List<ProjectItem> GetMaterialsInProject();

		ConnectionData GetConnectionModel(int connectionId);

		string GetAllConnectionData(int connectionId);
	}
}
