/*
 * Supplies cross-section and material lists for a country code. It maps tuples returned by static
 * library service classes into new LibraryItem lists on each call.
 */
using SyneLin.IdeaMessageLink;
using SyneLin.WsLibCssService;
using PrideZa.Plugin;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Class for direct comunication with PrideZa library.
	/// </summary>
	public class AdvanceSteelPrideZaDirect : AdvanceSteelPrideZa
	{
		public AdvanceSteelPrideZaDirect(Dispatcher dispatcher): base(dispatcher, false)
		{
			
		}


		public override List<LibraryItem> GetCrossectionList(SyneLin.OpenModel.CountryCode countryCode)
		{
			// Cross-section tuples fill Name, Description and Standard from their first, second
			// and fourth items, so the third item is not carried into the result.
			return PrideZa.AdvanceSteel.WsLibCssService.CrossectionsAp.GetCrossectionList(countryCode).Select(c => new LibraryItem()
			{
				Name = c.Item1,
				Description = c.Item2,
				Standard = c.Item4
			}).ToList();
		}

		public override List<LibraryItem> GetMaterialList(SyneLin.OpenModel.CountryCode countryCode)
		{
			// Material tuples take Standard from their third item rather than the fourth.
			return PrideZa.AdvanceSteel.WsLibCssService.MaterialAp.GetMaterialSteelList(countryCode).Select(c => new LibraryItem()
			{
				Name = c.Item1,
				Description = c.Item2,
				Standard = c.Item3,
			}).ToList();
		}
	}
}
