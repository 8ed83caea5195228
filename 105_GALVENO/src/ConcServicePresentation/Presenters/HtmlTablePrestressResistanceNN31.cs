/*
 * Describes a results table over one reinforcement fatigue point with seven columns: ΔσRsk(N),
 * ΔσS,equ(N), the calculated and limiting exploitation values, two check values and the check
 * result. Table builds fresh column definitions on every call. It pairs them with a list that
 * holds only the point stored by the constructor, and wraps both in a new SimpleTable.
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
	public class HtmlTablePrestressResistanceNN31 : HtmlTable
	{
		/// <summary>
		/// Set by the constructor and not reassigned afterwards; it is the only item the table is
		/// built from.
		/// </summary>
		private IReinforcementFatiguePoint reinforcementFatiguePoint;

		public HtmlTablePrestressResistanceNN31(ResourceDictionary resources, IReinforcementFatiguePoint reinforcementFatiguePoint) : base(resources)
		{
			this.reinforcementFatiguePoint = reinforcementFatiguePoint;
		}

		public override SimpleTable Table()
		{
			// The first argument is the column's key, and it is the key rather than the variable
			// name that identifies the column. Here column_NDash carries DeltaSigmaRsk and
			// column_Delta_SigmaRsk carries DeltaSigmaEqu. The header is Δσ with a subscript.
			TableColumnDefinition column_NDash = new TableColumnDefinition("DeltaSigmaRsk",
				ProtocolHelpersCs.WriteSubscriptValue("Δσ",
					"Rsk(N)"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationDeltaSigmaRsk);
			TableColumnDefinition column_Delta_SigmaRsk = new TableColumnDefinition("DeltaSigmaEqu",
				ProtocolHelpersCs.WriteSubscriptValue("Δσ",
					"S,equ(N)"),
				new StressConverter(),
				DictionaryConcreteResultsEc2.ExplanationDeltaSigmaSequ);
			// The key is CalculationValue, and the header is the exploitation label with the
			// subscript calc. The next column uses LimitationValue with lim.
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

			// Uses the five-argument form with null in fourth place, so the explanation text moves
			// to the fifth argument.
			TableColumnDefinition column_Result = new TableColumnDefinition("Result",
				DictionaryConcreteResultsString.ConcreteCheck,
				new CheckResultConverter(),
				null,
				DictionaryConcreteResultsString.ExplanationConcreteCheck);

			// The order of the Add calls below is the column order handed to SimpleTable.
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();

			columnDefinitions.Add(column_NDash);
			columnDefinitions.Add(column_Delta_SigmaRsk);
			columnDefinitions.Add(column_Delta_SigmaRkm);
			columnDefinitions.Add(column_k2);
			columnDefinitions.Add(column_CheckValue);
			columnDefinitions.Add(column_CheckValueLimit);
			columnDefinitions.Add(column_Result);

			var items = new List<object>();
			// The list always holds exactly this one entry, even when the stored point is null.
			items.Add(reinforcementFatiguePoint);

			if (items.Count == 0)
				return null;

			return new SimpleTable(items, columnDefinitions);
		}
	}
}
