/*
 * Builds the two-column protocol table for creep results whose coefficient is given by the user:
 * the assessment-way column and φ(t,t0). Unlike the automatic variant, duplicate results are
 * removed before the rows are collected. The stored sequence is only enumerated inside Table, and
 * an empty result yields null instead of a table.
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
	public class HtmlCreepTableSIAUser : HtmlTable
	{
		public HtmlCreepTableSIAUser(IEnumerable<IResCreep> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition column = new TableColumnDefinition("Automatic", PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor(), null, null);
			TableColumnDefinition column2 = new TableColumnDefinition("CreepCoefficient", ProtocolHelpersCs.WriteSubscriptValue("φ(t,t", "0") + ")", new CoeffConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_CreepCoefficientValueExplanation, true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				column,
				column2
			};
			List<object> list = new List<object>();
			// Distinct compares with the default equality of the IResCreep implementations, so
			// entries only collapse where their Equals treats them as equal; without an override
			// that is reference equality.
			list.AddRange(from r in this.actResult.Distinct<IResCreep>()
			select r);
			if (list.Count == 0)
			{
				return null;
			}
			return new SimpleTable(list, columnDefinitions);
		}

		private IEnumerable<IResCreep> actResult;
	}
}
