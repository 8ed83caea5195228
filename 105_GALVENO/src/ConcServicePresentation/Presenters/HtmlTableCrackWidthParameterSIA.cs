/*
 * Provides two single-row report tables that show detailed SIA crack-width parameters of one load
 * combination. Both classes keep the result object passed to their constructor. In Table, each
 * class binds its columns to dotted paths under CrackWidthDetailedSIA of that object. The first
 * table lists x, hc,eff, d, Ac,eff and As,eff, and the second lists c, ε1, ε2, Φ and s.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// First of the pair: x, hc,eff, d and the two effective areas.
	/// </summary>
	public class HtmlTableCrackWidthParameterSIA_1st : HtmlTable
	{
		ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA;
		public HtmlTableCrackWidthParameterSIA_1st(ResourceDictionary resources, ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA) : base(resources)
		{
			this.resSLSCrackWidthOneCombiSIA = resSLSCrackWidthOneCombiSIA;
		}

		public override SimpleTable Table()
		{
			// The binding path is built from two nameof parts, giving "CrackWidthDetailedSIA.Xu".
			// nameof yields only the last member name, so the prefix and dot must be added by
			// hand. Each definition passes the path, the header, a converter and a translated
			// resource text.
			TableColumnDefinition xuSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Xu)}", "x", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone);
			TableColumnDefinition hceffSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Hceff)}", ProtocolHelpersCs.WriteSubscriptValue("h", "c,eff"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthHceffExplanation);
			TableColumnDefinition effectiveDepthSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.D)}", "d", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth);
			// The two area values, Ac,eff and As,eff, use PLLConverter, while x, hc,eff and d use
			// PLConverter.
			TableColumnDefinition beffAceffSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Aceff)}", ProtocolHelpersCs.WriteSubscriptValue("A", "c,eff"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthAceffExplanation);
			TableColumnDefinition beffAseffSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Aseff)}", ProtocolHelpersCs.WriteSubscriptValue("A", "s,eff"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthAseffExplanation);

			List<TableColumnDefinition> tableColumnDefinitions = new List<TableColumnDefinition>();
			tableColumnDefinitions.Add(xuSia);
			tableColumnDefinitions.Add(hceffSia);
			tableColumnDefinitions.Add(effectiveDepthSia);
			tableColumnDefinitions.Add(beffAceffSia);
			tableColumnDefinitions.Add(beffAseffSia);

			// The only row is the result object itself, and every column path reads into its
			// CrackWidthDetailedSIA.
			List<object> rowsSource = new List<object>();
			rowsSource.Add(resSLSCrackWidthOneCombiSIA);

			if (rowsSource.Count == 0)
				return null;

			return new SimpleTable(rowsSource, tableColumnDefinitions);
		}
	}

	/// <summary>
	/// Second of the pair, bound to the same kind of result object: c, ε1, ε2, Φ and s.
	/// </summary>
	public class HtmlTableCrackWidthParameterSIA_2nd : HtmlTable
	{
		ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA;
		public HtmlTableCrackWidthParameterSIA_2nd(ResourceDictionary resources, ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA) : base(resources)
		{
			this.resSLSCrackWidthOneCombiSIA = resSLSCrackWidthOneCombiSIA;
		}

		public override SimpleTable Table()
		{
			// Same path pattern as the first table, so renaming a member of CrackWidthDetailedSIA
			// updates these paths through nameof.
			TableColumnDefinition cCover = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.C)}", "c", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthCoverExplanation);
			// The two strain columns use StrainConverter, with headers ε subscripted 1 and 2.
			TableColumnDefinition eps1Sia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Eps1)}", ProtocolHelpersCs.WriteSubscriptValue("ε", "1"), new StrainConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthEps1Explanation);
			TableColumnDefinition eps2Sia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Eps2)}", ProtocolHelpersCs.WriteSubscriptValue("ε", "2"), new StrainConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthEps2Explanation);
			TableColumnDefinition fiSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Fi)}", "Φ", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CrackWidthProfileExplanation);
			TableColumnDefinition distSia = new TableColumnDefinition($"{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA)}.{nameof(ResSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA.Dist)}", "s", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_CrackWidthDistanceExplanation);

			List<TableColumnDefinition> tableColumnDefinitions = new List<TableColumnDefinition>();
			tableColumnDefinitions.Add(cCover);
			tableColumnDefinitions.Add(eps1Sia);
			tableColumnDefinitions.Add(eps2Sia);
			tableColumnDefinitions.Add(fiSia);
			tableColumnDefinitions.Add(distSia);

			// Single-row source, as in the first table.
			List<object> rowsSource = new List<object>();
			rowsSource.Add(resSLSCrackWidthOneCombiSIA);

			if (rowsSource.Count == 0)
				return null;

			return new SimpleTable(rowsSource, tableColumnDefinitions);
		}
	}
}
