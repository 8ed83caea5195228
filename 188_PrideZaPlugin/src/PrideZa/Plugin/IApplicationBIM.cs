namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using SyneLin.OpenModel;

	/// <summary>
	/// The link to an analysis or CAD program as the application sees it: it names the program,
	/// hands over its selection and model, and selects items in it.
	/// </summary>
	public interface IApplicationBIM
	{
		string GetApplicationName();

		bool IsCAD();

		List<BIMItemId> GetActiveSelection();

		Task SelectModelItemsAsync(List<BIMItemId> items);

		string GetActiveSelectionModelXML(CountryCode countryCode, RequestedItemsType requestedType);

		string GetModelForSelectionXML(CountryCode countryCode, List<BIMItemsGroup> items);
	}
}
