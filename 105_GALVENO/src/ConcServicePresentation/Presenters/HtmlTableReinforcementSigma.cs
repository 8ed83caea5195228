/*
 * Builds a summary table of reinforcement stress checks for each crack-width combination whose
 * check type belongs to one group. The constructor stores the whole crack-width result together
 * with the group to show. Table() defines eleven columns, running from the combination type and
 * internal forces through the stress and its limit to the check value, its limit and the result.
 * It then filters the combination results with TypeSLSCrackWidthCheckHelper.Groupe and wraps each
 * match in a SummaryReinforcementSigmaVM row. When no combination falls in the group, the method
 * returns null rather than an empty table.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableReinforcementSigma : HtmlTable
	{
		ResSLSCrackWidthEC2 resSLSCrackWidthEC2;
		/// <summary>
		/// The group that combinations are compared against. An item is shown only when Groupe maps
		/// its own TypeCheck to this value.
		/// </summary>
		TypeSLSCrackWidthCheckGroupe typeSLSCrackWidthCheck;

		public HtmlTableReinforcementSigma(ResourceDictionary resources,
			ResSLSCrackWidthEC2 resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe typeSLSCrackWidthCheck)
			: base(resources)
		{
			this.resSLSCrackWidthEC2 = resSLSCrackWidthEC2;
			this.typeSLSCrackWidthCheck = typeSLSCrackWidthCheck;
		}

		public override SimpleTable Table()
		{
			// The combination and result columns use the overload that takes a null and then the
			// explanation last, without the trailing flag that the other columns pass.
			var colCombiType = new TableColumnDefinition("CombiType", Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);
			var colN = new TableColumnDefinition("N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSNForce, true);
			var colMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment, true);
			var colMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment, true);
			var colFp = new TableColumnDefinition("Fp", ProtocolHelpersCs.WriteSubscriptValue("F", "p"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaFp, true);
			var colAs = new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new PLLConverter(), Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaAs, true);
			var colDeltaSigma = new TableColumnDefinition("DeltaSigma", ProtocolHelpersCs.WriteSubscriptValue("σ", "s"), new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigma, true);
			var colLimDeltaSigma = new TableColumnDefinition("LimDeltaSigma", ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaLim, true);
			var colCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			var colLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
			var colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// Only the N, My and Mz columns set a converter parameter, each using its own key as
			// the value.
			colN.ConverterParameter = "N";
			colMy.ConverterParameter = "My";
			colMz.ConverterParameter = "Mz";

			var columns = new List<TableColumnDefinition>();
			columns.Add(colCombiType);
			columns.Add(colN);
			columns.Add(colMy);
			columns.Add(colMz);
			columns.Add(colFp);
			columns.Add(colAs);
			columns.Add(colDeltaSigma);
			columns.Add(colLimDeltaSigma);
			columns.Add(colCheckValue);
			columns.Add(colLimitCheckValue);
			columns.Add(colResult);

			var items = new List<object>();
			// The query is deferred, so the cast and the group test run during the foreach below
			// against CombiResults as it is then. Every item must be a
			// ResSLSCrackWidthOneCombiEC2, or the as-cast gives null and reading TypeCheck throws.
			// Example: of three combinations, if two map to the requested group, two rows result.
			var combis = from item in this.resSLSCrackWidthEC2.CombiResults
						 where TypeSLSCrackWidthCheckHelper.Groupe((item as ResSLSCrackWidthOneCombiEC2).TypeCheck) == typeSLSCrackWidthCheck
						 select item;

			if (combis == null)
				return null;

			foreach (var item in combis)
			{
				items.Add(new SummaryReinforcementSigmaVM(item as ResSLSCrackWidthOneCombiEC2));
			}

			// Reached with zero rows when no combination matches the group; callers must then
			// handle a null table.
			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columns);

		}
	}


}
