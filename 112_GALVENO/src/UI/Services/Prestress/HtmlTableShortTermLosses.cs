/*
 * Builds the short-term losses table for a tendon, one row per IShortTermLosses entry. Table
 * defines eight columns whose headers are symbols with subscripts written by
 * ProtocolHelpersCs.WriteSubscriptValue, each with a translated description and a converter. It
 * returns null for an empty list and otherwise a SimpleTable with alternating row backgrounds.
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
	public class HtmlTableShortTermLosses : HtmlTable
	{
		/// <summary>
		/// Must not be null: Table reads Count without a null check, so a null list throws
		/// NullReferenceException.
		/// </summary>
		private IList<IShortTermLosses> shortTermLosses;

		public HtmlTableShortTermLosses(ResourceDictionary resources, IList<IShortTermLosses> shortTermLosses) : base(resources)
		{
			this.shortTermLosses = shortTermLosses;
		}

		public override SimpleTable Table()
		{
			// The path "Point.Position" is nested: it reads Position from each row's Point. The
			// header is d with subscript x.
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Point.Position", ProtocolHelpersCs.WriteSubscriptValue("d", "x"), new GLConverter(), "", true);
			// This table has a friction column, which the pretensioned variant in
			// HtmlTableShortTermLossesPreten does not have.
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("Friction", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pμ"), new StressConverter(), Resources.DictionaryTendonDesigner_Friction, true);
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("AnchorageSet", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pw"), new StressConverter(), Resources.DictionaryTendonDesigner_AnchorageSet, true);
			TableColumnDefinition tableColumnDefinition4 = new TableColumnDefinition("SigmaAfterRelaxation", ProtocolHelpersCs.WriteSubscriptValue("σ", "pr,cor"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaAfterRelaxation, true);
			// Sequential loss and the stress at transfer use MyStressConverter. A
			// negative-infinity value therefore prints as ?, and a null or string value yields
			// null instead of a number.
			TableColumnDefinition tableColumnDefinition5 = new TableColumnDefinition("Sequential", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pep"), new MyStressConverter(), Resources.DictionaryTendonDesigner_SequentialLoss, true);
			TableColumnDefinition tableColumnDefinition6 = new TableColumnDefinition("SigmaTransfer", ProtocolHelpersCs.WriteSubscriptValue("σ", "pa"), new MyStressConverter(), Resources.DictionaryTendonDesigner_SigmaTransfer, true);
			TableColumnDefinition tableColumnDefinition7 = new TableColumnDefinition("SigmaRelaxationPassed", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pr,occur"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaRelaxationPassed, true);
			TableColumnDefinition tableColumnDefinition8 = new TableColumnDefinition("SigmaRelaxationToBePassed", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "pr,cap"), new StressConverter(), Resources.DictionaryTendonDesigner_SigmaRelaxationToBePassed, true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3,
				tableColumnDefinition4,
				tableColumnDefinition5,
				tableColumnDefinition6,
				tableColumnDefinition7,
				tableColumnDefinition8
			};
			// The columns are built before this check, but an empty list still returns null rather
			// than a table with only headers.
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
