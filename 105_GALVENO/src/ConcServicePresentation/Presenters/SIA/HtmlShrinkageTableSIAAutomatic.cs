/*
 * Builds the eleven-column protocol table for automatically assessed shrinkage results, one row
 * per result in the order the sequence yields them. After the assessment-way column come the times
 * t and ts, the humidity RH and β(t−ts), then h0, Ac and u, and finally the three strains εcd,inf,
 * εca and εcs0. The sequence passed to the constructor is only enumerated inside Table. If it
 * yields no rows, Table returns null.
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
	public class HtmlShrinkageTableSIAAutomatic : HtmlTable
	{
		public HtmlShrinkageTableSIAAutomatic(IEnumerable<IResShrinkage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition column = new TableColumnDefinition("Automatic", PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor(), null, null);
			// Both time columns share TimeConverter, and RH has its own RelativeHumidityConverter.
			TableColumnDefinition column2 = new TableColumnDefinition("T", "t", new TimeConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation, true);
			TableColumnDefinition column3 = new TableColumnDefinition("Ts", ProtocolHelpersCs.WriteSubscriptValue("t", "s"), new TimeConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepCoefficientT0Explanation, true);
			TableColumnDefinition column4 = new TableColumnDefinition("Rh", ProtocolHelpersCs.WriteSubscriptValue("R", "H"), new RelativeHumidityConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientRhExplanation, true);
			TableColumnDefinition column5 = new TableColumnDefinition("Betatts", ProtocolHelpersCs.WriteSubscriptValue("β(t-t", "s") + ")", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShrinkageBetattsExplanation, true);
			TableColumnDefinition column6 = new TableColumnDefinition("H0", ProtocolHelpersCs.WriteSubscriptValue("h", "0"), new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageH0, true);
			// Ac is formatted by PLLConverter, while h0 and u both use PLConverter.
			TableColumnDefinition column7 = new TableColumnDefinition("Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageAc, true);
			TableColumnDefinition column8 = new TableColumnDefinition("U", "u", new PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageU, true);
			// All three strain columns share StrainConverter and the same explanation text, and
			// they differ only in key and subscript.
			TableColumnDefinition column9 = new TableColumnDefinition("EpscdInf", ProtocolHelpersCs.WriteSubscriptValue("ε", "cd,inf"), new StrainConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);
			TableColumnDefinition column10 = new TableColumnDefinition("Epsca", ProtocolHelpersCs.WriteSubscriptValue("ε", "ca"), new StrainConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);
			TableColumnDefinition column11 = new TableColumnDefinition("ShrinkageCoefficient", ProtocolHelpersCs.WriteSubscriptValue("ε", "cs0"), new StrainConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				column,
				column2,
				column3,
				column4,
				column5,
				column6,
				column7,
				column8,
				column9,
				column10,
				column11
			};
			List<object> list = new List<object>();
			// No Distinct is applied here, so each yielded result becomes its own row, duplicates
			// included.
			list.AddRange(from r in this.actResult
			select r);
			// Zero results give null rather than a table with only a header.
			if (list.Count == 0)
			{
				return null;
			}
			return new SimpleTable(list, columnDefinitions);
		}

		private IEnumerable<IResShrinkage> actResult;
	}
}
