namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using SyneLin.OpenModel;

	/// <summary>
	/// Base of a link to an analysis program: the link reads the host's model, and this class hands
	/// it to the application as XML.
	/// </summary>
	public abstract class ApplicationBIM : IApplicationBIM
	{
		protected abstract string ApplicationName { get; }

		public abstract List<BIMItemId> GetActiveSelection();

		public abstract void ActivateInBIM(List<BIMItemId> items);

		protected abstract ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType);

		protected abstract List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items);

		public string GetApplicationName() => ApplicationName;

		public virtual bool IsCAD() => false;

		public Task SelectModelItemsAsync(List<BIMItemId> items) => Task.Run(() => ActivateInBIM(items));

		public virtual string GetActiveSelectionModelXML(CountryCode countryCode, RequestedItemsType requestedType)
		{
			return BimConvert.ToXml(new List<ModelBIM> { ImportActive(countryCode, requestedType) });
		}

		public string GetModelForSelectionXML(CountryCode countryCode, List<BIMItemsGroup> items)
		{
			return BimConvert.ToXml(ImportSelection(countryCode, items));
		}
	}
}
