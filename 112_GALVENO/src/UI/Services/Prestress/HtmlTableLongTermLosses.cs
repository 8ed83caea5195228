using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Report table of the long-term losses, one row per tendon point that has a long-term stress:
	/// the stress at transfer, the stress after the long-term losses, their difference and ratio.
	/// </summary>
	internal class HtmlTableLongTermLosses : HtmlTable
	{
		private IList<LongTermLossesVM> longTermLosses;

		public HtmlTableLongTermLosses(ResourceDictionary resources, IList<LongTermLossesVM> longTermLosses) : base(resources)
		{
			this.longTermLosses = longTermLosses;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Position", ProtocolHelpersCs.WriteSubscriptValue("d", "x"), new GLConverter(), "", true);
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("SigmaTransfer", ProtocolHelpersCs.WriteSubscriptValue("σ", "pa"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaTransfer, true);
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("SigmaLTL", ProtocolHelpersCs.WriteSubscriptValue("σ", "p,LTL"), new StressConverter(), "", true);
			TableColumnDefinition tableColumnDefinition4 = new TableColumnDefinition("DeltaSigmaLTL", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "p,LTL"), new StressConverter(), "", true);
			TableColumnDefinition tableColumnDefinition5 = new TableColumnDefinition("SigmaLTLDivTransfer", ProtocolHelpersCs.WriteSubscriptValue("σ", "p,LTL") + " / " + ProtocolHelpersCs.WriteSubscriptValue("σ", "pa"), new CoeffConverter(), "", true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3,
				tableColumnDefinition4,
				tableColumnDefinition5
			};
			if (longTermLosses.Count == 0)
			{
				return null;
			}
			return new SimpleTable(longTermLosses, columnDefinitions)
			{
				UseAlternatingRowBackground = true
			};
		}
	}
}
