/*
 * Defines a table that holds only column definitions for the symbols in the brief tendon result
 * table, with no data rows. Each of its twelve columns pairs one header symbol with the same
 * description text the brief table puts in that header's title: Ap, Length, Ls, Larc, Rmin, θ, σa,
 * σmin, σmax, eba, eaa and Lset. The name, material and strands columns are left out. The
 * constructor only hands the resources to the base class.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonResultBriefExplanation : HtmlTable
	{
		public HtmlTableTendonResultBriefExplanation(ResourceDictionary resources)
			: base(resources)
		{
		}
		public override SimpleTable Table()
		{
			// Every column has an empty property name and a null converter, because no row value
			// is ever read. The columns are right-aligned and marked OnlyForExplanations. The
			// symbols are built with the same WriteSubscriptValue calls as the brief table, so a
			// symbol changed in one file must be changed in the other to keep them matching.
			List<TableColumnDefinition> cols = new List<TableColumnDefinition>
			{
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("A", "p"), null,PrideZa.Translation.Resources.DictionaryTendonDesigner_TendonArea){HorizontalAlignment=HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", PrideZa.Translation.Resources.DictionaryTendonDesigner_Length,         null ,PrideZa.Translation.Resources.DictionaryTendonDesigner_TotalLength){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("L", "s"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_StraightLength){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("L", "arc"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_ArcLength){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("R", "min"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_Rmin){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", "θ",null,PrideZa.Translation.Resources.DictionaryTendonDesigner_AngleTurn){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("σ", "a"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_AnchoringStress){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("σ", "min"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_SumMinStress){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("σ", "max"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_SumMaxStress){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("e", "ba"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationBeforeAnch){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("e", "aa"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationAfterAnch){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true },
				new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("L","set"),null,PrideZa.Translation.Resources.DictionaryTendonDesigner_Lset){ HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations=true }
			};

			// The data source is null, so the table carries only its column definitions; unlike
			// the other tables, Table here never returns null.
			SimpleTable table = new SimpleTable(null, cols);
			table.UseAlternatingRowBackground = true;
			return table;
		}

	}
}
