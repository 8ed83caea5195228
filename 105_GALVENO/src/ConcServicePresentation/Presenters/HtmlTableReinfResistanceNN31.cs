/*
 * Describes a results table over one reinforcement fatigue point with eight columns: N with an
 * empty superscript, ΔσRsk(N), ΔσS,max(N), the calculated and limiting exploitation values, two
 * check values and the check result. Table creates fresh column definitions each time it is
 * called. It pairs them with a list containing only the constructor's point and returns a new
 * SimpleTable built from both.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters.ResultsPresentations.Converters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using static PrideZa.Translation.Resources;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableReinfResistanceNN31 : HtmlTable
	{
		/// <summary>
		/// Set once by the constructor; it is the only item the table is built from.
		/// </summary>
		private IReinforcementFatiguePoint reinforcementFatiguePoint;

		public HtmlTableReinfResistanceNN31(ResourceDictionary resources, IReinforcementFatiguePoint reinforcementFatiguePoint) : base(resources)
		{
			this.reinforcementFatiguePoint = reinforcementFatiguePoint;
		}

		public override SimpleTable Table()
		{
			// The superscript string passed to WriteSuperscriptValue is empty, and values go
			// through NDashConverter rather than StressConverter.
			TableColumnDefinition column_NDash = new TableColumnDefinition("NDash",
				ProtocolHelpersCs.WriteSuperscriptValue("N",
					""),
				new NDashConverter(),
				DictionaryConcreteResultsEc2.ExplanationNDash);
			TableColumnDefinition column_Delta_SigmaRsk = new TableColumnDefinition("DeltaSigmaRsk",
				ProtocolHelpersCs.WriteSubscriptValue("Δσ",
					"Rsk(N)"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationDeltaSigmaRsk);
			TableColumnDefinition column_Delta_SigmaSmax = new TableColumnDefinition("DeltaSigmaMax",
				ProtocolHelpersCs.WriteSubscriptValue("Δσ",
					"S,max(N)"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationDeltaSigmaSmax);
			// The column is identified by its first argument, not by the variable name:
			// column_Delta_SigmaRkm carries CalculationValue and column_k2 carries
			// LimitationValue. Their headers are the exploitation label with the subscript calc or
			// lim.
			TableColumnDefinition column_Delta_SigmaRkm = new TableColumnDefinition("CalculationValue",
				ProtocolHelpersCs.WriteSubscriptValue(DictionaryConcreteResultsString.ConcreteExploitation,
					"calc"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationFatigueValueCalc);

			TableColumnDefinition column_k2 = new TableColumnDefinition("LimitationValue",
				ProtocolHelpersCs.WriteSubscriptValue(DictionaryConcreteResultsString.ConcreteExploitation,
					"lim"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationFatigueValueLim);

			TableColumnDefinition column_CheckValue = new TableColumnDefinition("CheckValue",
				DictionaryConcreteResultsString.ConcreteExploitation,
				new CheckValueConverter(),
				DictionaryConcreteResultsString.ExplanationConcreteExploitation);

			TableColumnDefinition column_CheckValueLimit = new TableColumnDefinition("LimitCheckValue",
				DictionaryConcreteResultsString.ConcreteLimit,
				new CheckValueConverter(),
				DictionaryConcreteResultsString.ExplanationConcreteLimit);

			// Five-argument form: null is passed fourth and the explanation moves to the fifth
			// argument.
			TableColumnDefinition column_Result = new TableColumnDefinition("Result",
				DictionaryConcreteResultsString.ConcreteCheck,
				new CheckResultConverter(),
				null,
				DictionaryConcreteResultsString.ExplanationConcreteCheck);

			// The order of the Add calls below, NDash through Result, is the column order given to
			// SimpleTable.
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();

			columnDefinitions.Add(column_NDash);
			columnDefinitions.Add(column_Delta_SigmaRsk);
			columnDefinitions.Add(column_Delta_SigmaSmax);
			columnDefinitions.Add(column_Delta_SigmaRkm);
			columnDefinitions.Add(column_k2);
			columnDefinitions.Add(column_CheckValue);
			columnDefinitions.Add(column_CheckValueLimit);
			columnDefinitions.Add(column_Result);

			var items = new List<object>();
			// The list always contains exactly this one entry, even if the stored point is null.
			items.Add(reinforcementFatiguePoint);

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columnDefinitions);
		}

	}
}
