namespace PrideZa.Plugin
{
	using System.ServiceModel;
	using System.Collections.Generic;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Connection;

	/// <summary>
	/// The application as a link sees it: the link asks it for the materials and cross-sections of
	/// its project and library, so that the host's items convert to the ones already there.
	/// </summary>
	[ServiceContract]
	public interface IPrideZaApp
	{
		[OperationContract]
		List<LibraryItem> GetCssInMPRL(CountryCode countryCode);

		[OperationContract]
		List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode);

		[OperationContract]
		List<ProjectItem> GetCssInProject();

		[OperationContract]
		List<CrossSectionProjectItem> GetCssInProjectV2();

		[OperationContract]
		List<ProjectItem> GetMaterialsInProject();

		[OperationContract]
		ConnectionData GetConnectionModel(int connectionId);

		[OperationContract]
		string GetAllConnectionData(int connectionId);
	}
}
