namespace PrideZa.Plugin
{
	using System.ServiceModel;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using SyneLin.OpenModel;

	/// <summary>
	/// The link to an analysis or CAD program as the application sees it: it names the program,
	/// hands over its selection and model, and selects items in it.
	/// </summary>
	[ServiceContract]
	public interface IApplicationBIM
	{
		[OperationContract]
		string GetApplicationName();

		[OperationContract]
		bool IsCAD();

		[OperationContract]
		List<BIMItemId> GetActiveSelection();

		[OperationContract]
		Task SelectModelItemsAsync(List<BIMItemId> items);

		[OperationContract]
		string GetActiveSelectionModelXML(CountryCode countryCode, RequestedItemsType requestedType);

		[OperationContract]
		string GetModelForSelectionXML(CountryCode countryCode, List<BIMItemsGroup> items);
	}
}
