/*
 * Builds a two-column shrinkage table for the SIA presenters: the assessment method through
 * CreepCoefficientInputConvertor and εcs through StrainConverter, with one row per IResShrinkage
 * in the stored sequence.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlShrinkageTableSIAUser : HtmlTable
	{
		private IEnumerable<IResShrinkage> actResult;

		public HtmlShrinkageTableSIAUser(IEnumerable<IResShrinkage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor());
			//-- -- output
			var columnShrCoef = new TableColumnDefinition("ShrinkageCoefficient", "ε".WriteSubscriptValue("cs"),
				new CI.Common.UnitConverters.StrainConverter(), Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>
			{
				columnAutomatic, columnShrCoef
			};

			// ToList enumerates actResult on every Table() call, throws ArgumentNullException if
			// actResult is null, and the check below returns null when there are no results.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}
}
