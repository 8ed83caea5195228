/*
 * Builds the HTML protocol tables that list the quantities behind the s r,max value for one
 * crack-width load combination. Each of the four HtmlTable subclasses keeps the combination result
 * passed to its constructor. When Table() is called, each defines a fixed list of columns and
 * wraps that result in one view model as the only row. The three 7_11 classes split one set of
 * quantities across three narrower tables, all backed by CrackWidthSrMax_7_11VM. The 7_14 class
 * shows a shorter mixed set backed by CrackWidthSrMax_7_14VM. No values are computed here; they
 * come from the view models and are formatted by each column's converter.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableCrackWidthSrMax_7_11_1st : HtmlTable
	{
		/// <summary>
		/// Set once in the constructor and read on every Table() call, so each call builds a new
		/// view model from the same combination result.
		/// </summary>
		ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
		public HtmlTableCrackWidthSrMax_7_11_1st(ResourceDictionary resources,
			ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
		}

		/// <summary>
		/// First 7_11 table, covering compression zone depth, effective height and depth, effective
		/// areas and the ratio; the columns reach SimpleTable in the order they are added below.
		/// </summary>
		public override SimpleTable Table()
		{

			// Lengths use PLConverter, areas use PLLConverter and the ratio uses CoeffConverter,
			// so each column is formatted by the kind of quantity it holds.
			var xu = new TableColumnDefinition("Xu", "x", new PLConverter(),
				Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone, true);

			var hc_eff = new TableColumnDefinition("Hceff", ProtocolHelpersCs.WriteSubscriptValue("h", "c,eff"),
				new PLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthHceffExplanation, true);

			var d = new TableColumnDefinition("D", "d", new PLConverter(),
				Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth, true);

			var Ac_eff = new TableColumnDefinition("Aceff", ProtocolHelpersCs.WriteSubscriptValue("A", "c,eff"),
				new PLLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthAceffExplanation, true);

			var As_eff = new TableColumnDefinition("Aseff", ProtocolHelpersCs.WriteSubscriptValue("A", "s,eff"),
				new PLLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthAseffExplanation, true);

			// This explanation comes from the ServicePoint Properties resources rather than the
			// unqualified Resources used for every other column in this file.
			var Ap_eff = new TableColumnDefinition("Apeff", ProtocolHelpersCs.WriteSubscriptValue("A", "p,eff"),
				new PLLConverter(),
				GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthApeffExplanation, true);

			var Ro_p_eff = new TableColumnDefinition("Ros_eff", ProtocolHelpersCs.WriteSubscriptValue("ρ", "p,eff"),
				new CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthRopEffExplanation, true);

			var columns = new List<TableColumnDefinition>();
			columns.Add(xu);
			columns.Add(hc_eff);
			columns.Add(d);
			columns.Add(Ac_eff);
			columns.Add(As_eff);
			columns.Add(Ap_eff);
			columns.Add(Ro_p_eff);

			// Exactly one row, the view model wrapping the stored combination result; the other
			// two 7_11 tables build the same kind of row from the same result.
			var items = new List<object>();
			items.Add(new CrackWidthSrMax_7_11VM(resSLSCrackWidthOneCombiEC2));

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);

		}
	}
	public class HtmlTableCrackWidthSrMax_7_11_2nd : HtmlTable
	{
		ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
		public HtmlTableCrackWidthSrMax_7_11_2nd(ResourceDictionary resources,
			ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
		}

		/// <summary>
		/// Second 7_11 table, holding the k factors and the strain difference, shown on a row of
		/// its own beside the first table.
		/// </summary>
		public override SimpleTable Table()
		{
			var kt = new TableColumnDefinition("Kt", ProtocolHelpersCs.WriteSubscriptValue("k", "t"),
				new CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthKtExplanation, true);

			// The header joins two subscripted symbols with a minus sign. Like k3 and k4, this
			// column passes an empty explanation string instead of a resource text.
			var eps_sm_minus_eps_cm = new TableColumnDefinition("EpssmMinusEpscm",
				ProtocolHelpersCs.WriteSubscriptValue("ε", "sm") + "-" + ProtocolHelpersCs.WriteSubscriptValue("ε", "cm"),
				new StrainConverter(),
				"", true);

			var k1 = new TableColumnDefinition("K1", ProtocolHelpersCs.WriteSubscriptValue("k", "1"),
				new CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthK1Explanation, true);

			var k2 = new TableColumnDefinition("K2", ProtocolHelpersCs.WriteSubscriptValue("k", "2"),
				new CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthK2Explanation, true);

			var k3 = new TableColumnDefinition("K3", ProtocolHelpersCs.WriteSubscriptValue("k", "3"),
				new CoeffConverter(),
				"", true);

			var k4 = new TableColumnDefinition("K4", ProtocolHelpersCs.WriteSubscriptValue("k", "4"),
				new CoeffConverter(),
				"", true);

			var columns = new List<TableColumnDefinition>();
			columns.Add(kt);
			columns.Add(eps_sm_minus_eps_cm);
			columns.Add(k1);
			columns.Add(k2);
			columns.Add(k3);
			columns.Add(k4);

			var items = new List<object>();
			items.Add(new CrackWidthSrMax_7_11VM(resSLSCrackWidthOneCombiEC2));

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);

		}
	}
	public class HtmlTableCrackWidthSrMax_7_11_3rd : HtmlTable
	{
		ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
		public HtmlTableCrackWidthSrMax_7_11_3rd(ResourceDictionary resources,
			ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
		}

		/// <summary>
		/// Third 7_11 table, holding cover, the two strains, s r,max, the diameter and the steel
		/// stress.
		/// </summary>
		public override SimpleTable Table()
		{
			var c = new TableColumnDefinition("C", "c", new PLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthCoverExplanation, true);

			var eps_1 = new TableColumnDefinition("Eps1", ProtocolHelpersCs.WriteSubscriptValue("ε", "1"),
				new StrainConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthEps1Explanation, true);

			var eps_2 = new TableColumnDefinition("Eps2", ProtocolHelpersCs.WriteSubscriptValue("ε", "2"),
				new StrainConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthEps2Explanation, true);

			var sr_max = new TableColumnDefinition("Sr_max", ProtocolHelpersCs.WriteSubscriptValue("s", "r,max"),
				new PLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthSrmaxExplanation, true);

			// The header is the plain Φ symbol, not built with WriteSubscriptValue as most other
			// headers are.
			var fi = new TableColumnDefinition("Fi", "Φ", new PLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthProfileExplanation, true);

			var sigma_s_max = new TableColumnDefinition("Sigmas_max", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"),
				new StressConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthSigmasCrackedExplanation, true);

			var columns = new List<TableColumnDefinition>();
			columns.Add(c);
			columns.Add(eps_1);
			columns.Add(eps_2);
			columns.Add(sr_max);
			columns.Add(fi);
			columns.Add(sigma_s_max);

			var items = new List<object>();
			items.Add(new CrackWidthSrMax_7_11VM(resSLSCrackWidthOneCombiEC2));

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);

		}
	}
	/// <summary>
	/// The 7_14 table repeats six columns used in the 7_11 tables (kt, x, d, strain difference, s
	/// r,max and σs) under the same keys, but binds them to CrackWidthSrMax_7_14VM.
	/// </summary>
	public class HtmlTableCrackWidthSrMax_7_14 : HtmlTable
	{
		ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
		public HtmlTableCrackWidthSrMax_7_14(ResourceDictionary resources,
			ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
		{
			this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
		}

		public override SimpleTable Table()
		{

			var kt = new TableColumnDefinition("Kt", ProtocolHelpersCs.WriteSubscriptValue("k", "t"),
				new CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthKtExplanation, true);

			var xu = new TableColumnDefinition("Xu", "x", new PLConverter(),
				Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone, true);

			var d = new TableColumnDefinition("D", "d", new PLConverter(),
				Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth, true);

			var eps_sm_minus_eps_cm = new TableColumnDefinition("EpssmMinusEpscm",
				ProtocolHelpersCs.WriteSubscriptValue("ε", "sm") + "-" + ProtocolHelpersCs.WriteSubscriptValue("ε", "cm"),
				new StrainConverter(),
				"", true);

			var sr_max = new TableColumnDefinition("Sr_max", ProtocolHelpersCs.WriteSubscriptValue("s", "r,max"),
				new PLConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthSrmaxExplanation, true);

			var sigma_s_max = new TableColumnDefinition("Sigmas_max", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"),
				new StressConverter(),
				Resources.DictionaryConcreteResultsString_CrackWidthSigmasCrackedExplanation, true);

			var columns = new List<TableColumnDefinition>();
			columns.Add(kt);
			columns.Add(xu);
			columns.Add(d);
			columns.Add(eps_sm_minus_eps_cm);
			columns.Add(sr_max);
			columns.Add(sigma_s_max);

			var items = new List<object>();
			// The only place in this file that uses the 7_14 view model; the keys above must match
			// what that view model supplies.
			items.Add(new CrackWidthSrMax_7_14VM(resSLSCrackWidthOneCombiEC2));

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);

		}
	}
}
