namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.Linq;
	using SyneLin.OpenModel;

	/// <summary>
	/// Base of a link to a CAD program: it imports each group of items on its own, and its
	/// selection is the items of the model it handed over last.
	/// </summary>
	public abstract class CADApplicationBIM : ApplicationBIM
	{
		public abstract string GetProjetPath();

		protected abstract ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup);

		public override bool IsCAD() => true;

		protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
		{
			return items.Select(group => ImportSelection(countryCode, group)).ToList();
		}
	}
}
