/*
 * Turns a sequence of automatically assessed creep results into a SimpleTable for the HTML
 * protocol, with one row per result. The table has seven columns: the assessment-way column, then
 * φRH, β(t0), β(t−t0), βfc, h0 and the final creep coefficient φ(t,t0). The sequence is stored by
 * the constructor and is only enumerated when Table runs, so it is read at that moment and not
 * earlier. When the sequence yields nothing, Table returns null instead of an empty table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlCreepTableSIAAutomatic : HtmlTable
	{
		public HtmlCreepTableSIAAutomatic(IEnumerable<IResCreep> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// The assessment-way column passes null for both trailing arguments, while each value
			// column gives an explanation text and true.
			TableColumnDefinition column = new TableColumnDefinition("Automatic", PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor(), null, null);
			TableColumnDefinition column2 = new TableColumnDefinition("PhiRH", ProtocolHelpersCs.WriteSubscriptValue("φ", "RH"), new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_CreepCoefficientPhiRHExplanation, true);
			TableColumnDefinition column3 = new TableColumnDefinition("Betat0", ProtocolHelpersCs.WriteSubscriptValue("β(t", "0") + ")", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_CreepCoefficientBetat0Explanation, true);
			TableColumnDefinition column4 = new TableColumnDefinition("Betatt0", ProtocolHelpersCs.WriteSubscriptValue("β(t-t", "0") + ")", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_CreepCoefficientBetatt0Explanation, true);
			TableColumnDefinition column5 = new TableColumnDefinition("Betafc", ProtocolHelpersCs.WriteSubscriptValue("β", "fc"), new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_CreepCoefficientBetafcExplanation, true);
			// h0 is formatted by PLConverter instead of the CoeffConverter used by the coefficient
			// columns.
			TableColumnDefinition column6 = new TableColumnDefinition("H0", ProtocolHelpersCs.WriteSubscriptValue("h", "0"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageH0, true);
			TableColumnDefinition column7 = new TableColumnDefinition("CreepCoefficient", ProtocolHelpersCs.WriteSubscriptValue("φ(t,t", "0") + ")", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepCoefficientValueExplanation, true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				column,
				column2,
				column3,
				column4,
				column5,
				column6,
				column7
			};
			List<object> list = new List<object>();
			// Every result is added as an object row with no filtering, so duplicates stay, unlike
			// the user-input creep table; a null sequence makes the LINQ query throw
			// ArgumentNullException.
			list.AddRange(from r in this.actResult
			select r);
			// An empty sequence yields null, so callers must cope with a missing table.
			if (list.Count == 0)
			{
				return null;
			}
			return new SimpleTable(list, columnDefinitions);
		}

		private IEnumerable<IResCreep> actResult;
	}
}
