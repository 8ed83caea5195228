namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using SyneLin.OpenModel;

	/// <summary>
	/// Base of a link to an analysis program: the link reads the host's model, and this class hands
	/// it to the application as XML. Where a link can't read the host's selection, it gives none
	/// (null), and the application asks it for the model of its active selection.
	/// </summary>
	public abstract class ApplicationBIM : IApplicationBIM
	{
		/// <summary>
		/// The application that the link is connected to; the hosting sets it.
		/// </summary>
		public IPrideZaApp PrideZaApp { get; set; }

		protected abstract string ApplicationName { get; }

		public virtual List<BIMItemId> GetActiveSelection() => null;

		public abstract void ActivateInBIM(List<BIMItemId> items);

		protected abstract ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType);

		protected abstract List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items);

		public string GetApplicationName() => ApplicationName;

		/// <summary>
		/// The cross-sections of the application's library that the host's items can be converted
		/// to; a link that reads the library itself gives them in place of the application.
		/// </summary>
		public virtual List<LibraryItem> GetCrossectionList(CountryCode countryCode) => PrideZaApp?.GetCssInMPRL(countryCode) ?? new List<LibraryItem>();

		/// <summary>
		/// The materials of the application's library that the host's items can be converted to.
		/// </summary>
		public virtual List<LibraryItem> GetMaterialList(CountryCode countryCode) => PrideZaApp?.GetMaterialsInMPRL(countryCode) ?? new List<LibraryItem>();

		public virtual bool IsCAD() => false;

		public Task SelectModelItemsAsync(List<BIMItemId> items) => Task.Run(() => ActivateInBIM(items));

		public string GetActiveSelectionModelXML(CountryCode countryCode, RequestedItemsType requestedType)
		{
			return BimConvert.ToXml(new List<ModelBIM> { ImportActive(countryCode, requestedType) });
		}

		public string GetModelForSelectionXML(CountryCode countryCode, List<BIMItemsGroup> items)
		{
			return BimConvert.ToXml(ImportSelection(countryCode, items));
		}
	}
}
