/*
 * Adapts the base class for direct, in-process use. The constructor passes the dispatcher and
 * false to the base. The two overrides turn the library's cross-section and material tuples into
 * LibraryItem lists, mapping Item1 to Name, Item2 to Group and Item3 to Identifier.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using PrideZa.Plugin;

namespace PrideZa.AdvanceSteel
{
	public class AdvanceSteelPrideZaDirect : AdvanceSteelPrideZa
	{
		public AdvanceSteelPrideZaDirect(System.Windows.Threading.Dispatcher dispatcher) : base(dispatcher, false)
		{
		}

		public override System.Collections.Generic.List<PrideZa.Plugin.LibraryItem> GetCrossectionList(SyneLin.OpenModel.CountryCode countryCode)
		{
			// Each source tuple yields exactly one item, so an empty source gives an empty list
			// rather than null.
			return SyneLin.MprlManager.Tools.GetAllMprlCrossections(countryCode)
				.Select(t => new PrideZa.Plugin.LibraryItem
				{
					Identifier = t.Item3,
					Name = t.Item1,
					Group = t.Item2
				})
				.ToList();
		}

		public override System.Collections.Generic.List<PrideZa.Plugin.LibraryItem> GetMaterialList(SyneLin.OpenModel.CountryCode countryCode)
		{
			return SyneLin.MprlManager.Tools.GetAllMprlMaterials(countryCode)
				.Select(t => new PrideZa.Plugin.LibraryItem
				{
					Identifier = t.Item3,
					Name = t.Item1,
					Group = t.Item2
				})
				.ToList();
		}
	}
}
