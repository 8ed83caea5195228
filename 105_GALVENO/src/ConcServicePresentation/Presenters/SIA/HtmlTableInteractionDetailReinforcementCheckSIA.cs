/*
 * Builds the HTML protocol table of the per-bar reinforcement check for the SIA interaction, with
 * one row per result component. Table() defines eleven columns: the bar index, the y/z
 * coordinates, the added, total and limit strain and stress, the utilisation and the verdict. Each
 * component in the supplied list is wrapped in a ReinforcementResultCheckPointVM, and the column
 * keys name that class's members. An empty list gives null instead of a table.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableInteractionDetailReinforcementCheckSIA : HtmlTable
	{
		/// <summary>
		/// Components to list, one row each, in list order.
		/// </summary>
		private List<IResultComponentBase> actResult = null;

		public HtmlTableInteractionDetailReinforcementCheckSIA(List<IResultComponentBase> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// This column has no converter; its ConverterParameter "ReinfBar" is the same tag
			// HtmlTableInteractionAllSIA passes to PointIndexConverter for bar ids.
			TableColumnDefinition columnIndex = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteReinforcementBar, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar);
			columnIndex.ConverterParameter = "ReinfBar";
			TableColumnDefinition columnYi = new TableColumnDefinition("Yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination);
			TableColumnDefinition columnZi = new TableColumnDefinition("Zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination);
			TableColumnDefinition columnAddStrain = new TableColumnDefinition("AddStrain", ProtocolHelpersCs.WriteSubscriptValue("Δε", "Vd+Td"), new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpsExplanation);
			// The added and total strain and stress columns show a hyphen for NaN. The two limit
			// columns do not set this flag.
			columnAddStrain.ConvertValueNaN2Hyphen = true;
			TableColumnDefinition columnStrain = new TableColumnDefinition("Strain", "ε", new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionEpsExplanation);
			columnStrain.ConvertValueNaN2Hyphen = true;
			TableColumnDefinition columnLimStrain = new TableColumnDefinition("LimStrain", ProtocolHelpersCs.WriteSubscriptValue("ε","lim"), new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionEpslimExplanation);
			TableColumnDefinition columnAddStress = new TableColumnDefinition("AddStress", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "Vd+Td"), new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaSigmaExplanation);
			columnAddStress.ConvertValueNaN2Hyphen = true;
			TableColumnDefinition columnStress = new TableColumnDefinition("Stress", "σ", new StressConverter(),Resources.DictionaryConcreteResultsString_InteractionSigmaExplanation);
			columnStress.ConvertValueNaN2Hyphen = true;
			TableColumnDefinition columnLimStress = new TableColumnDefinition("LimStress", ProtocolHelpersCs.WriteSubscriptValue("σ","lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionSigmalimExplanation);
			TableColumnDefinition columnCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition columnResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnIndex,
				columnYi,
				columnZi,
				columnAddStrain,
				columnStrain,
				columnLimStrain,
				columnAddStress,
				columnStress,
				columnLimStress,
				columnCheckValue,
				columnResult
			};

			List<object> results = new List<object>();
			foreach (IResultComponentBase resultComponent in this.actResult)
			{
				// The cast uses `as`, so a component that is not an IResultReinforcementComponent
				// is passed on as null and still adds a row.
				results.Add(new ReinforcementResultCheckPointVM(resultComponent as IResultReinforcementComponent));
			}

			// Callers get null instead of an empty table when the list has no components.
			return results.Count == 0 ? null : new SimpleTable(results, columns);
		}
	}
}
