/*
 * Builds the short-term losses table for a pretensioned tendon, one row per IShortTermLosses
 * entry. Compared with HtmlTableShortTermLosses, it drops the Friction and Sequential columns. It
 * adds DeforStressingBed, Relaxation, ChangeTemperature and Elastic, giving ten columns. Headers
 * are subscripted symbols from ProtocolHelpersCs.WriteSubscriptValue, with translated descriptions
 * as the fourth argument. An empty list returns null; otherwise Table returns a SimpleTable with
 * alternating row backgrounds.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Prestress;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableShortTermLossesPreten : HtmlTable
	{
		/// <summary>
		/// Must not be null, because Table reads Count directly and a null list throws
		/// NullReferenceException.
		/// </summary>
		private IList<IShortTermLosses> shortTermLosses;

		public HtmlTableShortTermLossesPreten(ResourceDictionary resources, IList<IShortTermLosses> shortTermLosses) : base(resources)
		{
			this.shortTermLosses = shortTermLosses;
		}

		public override SimpleTable Table()
		{
			// Position is read through the nested path Point.Position and formatted with
			// GLConverter, the same as in the tendon losses table.
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Point.Position", ProtocolHelpersCs.WriteSubscriptValue("d", "x"), new GLConverter(), "", true);
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("AnchorageSet", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pw"), new StressConverter(), Resources.DictionaryTendonDesigner_AnchorageSet, true);
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("DeforStressingBed", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pA"), new StressConverter(), Resources.DictionaryTendonDesigner_DeforStressingBed, true);
			TableColumnDefinition tableColumnDefinition4 = new TableColumnDefinition("Relaxation", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pr"), new StressConverter(), Resources.DictionaryTendonDesigner_Relaxation, true);
			TableColumnDefinition tableColumnDefinition5 = new TableColumnDefinition("SigmaAfterRelaxation", ProtocolHelpersCs.WriteSubscriptValue("σ", "pr,cor"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaAfterRelaxation, true);
			TableColumnDefinition tableColumnDefinition6 = new TableColumnDefinition("ChangeTemperature", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pT"), new StressConverter(), Resources.DictionaryTendonDesigner_ChangeTemperature, true);
			// Elastic loss and stress at transfer go through MyStressConverter, which prints ? for
			// negative infinity and null for strings. The other stress columns use StressConverter
			// directly, so such values reach it unchanged.
			TableColumnDefinition tableColumnDefinition7 = new TableColumnDefinition("Elastic", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pe"), new MyStressConverter(), Resources.DictionaryTendonDesigner_ElasticLoss, true);
			TableColumnDefinition tableColumnDefinition8 = new TableColumnDefinition("SigmaTransfer", ProtocolHelpersCs.WriteSubscriptValue("σ", "pa"), new MyStressConverter(), Resources.DictionaryTendonDesigner_SigmaTransfer, true);
			TableColumnDefinition tableColumnDefinition9 = new TableColumnDefinition("SigmaRelaxationPassed", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pr,occur"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaRelaxationPassed, true);
			TableColumnDefinition tableColumnDefinition10 = new TableColumnDefinition("SigmaRelaxationToBePassed", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pr,cap"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaRelaxationToBePassed, true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3,
				tableColumnDefinition4,
				tableColumnDefinition5,
				tableColumnDefinition6,
				tableColumnDefinition7,
				tableColumnDefinition8,
				tableColumnDefinition9,
				tableColumnDefinition10
			};
			// An empty list gives null instead of a table with only headers.
			if (shortTermLosses.Count == 0)
			{
				return null;
			}
			return new SimpleTable(shortTermLosses, columnDefinitions)
			{
				UseAlternatingRowBackground = true
			};
		}
	}
}
