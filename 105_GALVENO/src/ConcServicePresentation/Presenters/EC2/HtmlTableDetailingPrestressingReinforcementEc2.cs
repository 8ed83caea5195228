/*
 * Builds a five-column report table of prestressing detailing checks for one combination result,
 * with one row for minimum tendon distance and one for minimum duct distance. Table reads the
 * member type and the distance, limit and ratio values from the stored result and turns each into
 * a row object. Each row holds text from the type, length and result converters plus a raw ratio,
 * which the check column's converter formats. Member types other than beam, slab and beam-slab
 * produce no rows, and the method then returns null instead of a table.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

    public class HtmlTableDetailingPrestressingReinforcementEc2 : HtmlTable
	{
		/// <summary>
		/// Source of every row value; Table reads it afresh on each call, so later changes to the
		/// object show up in the next table built.
		/// </summary>
		private IResULSDetailingOneCombiEC2 actResult;

        public HtmlTableDetailingPrestressingReinforcementEc2(IResULSDetailingOneCombiEC2 actResult, ResourceDictionary resources) 
			: base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// Rows are rebuilt on every call, with fresh converter instances each time, so nothing is
		/// cached between calls.
		/// </summary>
		public override SimpleTable Table()
		{
			TableColumnDefinition typeColumn = new TableColumnDefinition("Type", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingType, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingTypeExplanation);
			TableColumnDefinition valueColumn = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation);
			TableColumnDefinition value2Column = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation);
			TableColumnDefinition check = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioExplanation);
			// The explanation comes from the base class's resource dictionary through an `as
			// string` cast, so a value of another type gives a null explanation instead of an
			// exception.
			TableColumnDefinition resultsColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingCheck, null, this.resources["DetailingCheckExplanation"] as string);

			// The list order is the column order, and each column's first argument matches a
			// DetailingLine property name, so renaming one side alone breaks that match.
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition> 
			{
				typeColumn, 
				valueColumn, 
				value2Column,
				check, 
				resultsColumn 
            };

			CheckDetailingTypeEc2Converter typeConverter = new CheckDetailingTypeEc2Converter();
			CheckDetailingResultEc2Converter resultConverter = new CheckDetailingResultEc2Converter();
			PLConverter lLengthConverter = new PLConverter();

			// Typed as object so SimpleTable receives the private DetailingLine rows without
			// exposing their type.
			List<object> results = new List<object>();
            // Only these three member types get rows, so a column or wall result leaves the list
            // empty.
            if (actResult.MemberType == MemberType.mbBeam || actResult.MemberType == MemberType.mbSlab || actResult.MemberType == MemberType.mbBeamSlab)
            {
				// The key string passed to both converters selects which check the label and
				// verdict describe, and the two lengths go through PLConverter as text, while the
				// ratio stays a double for CheckValueConverter in the CheckValue column.
				results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinTendonDistance", null).ToString(),
				 lLengthConverter.Convert(actResult.MinTendonDistance, null, null, null).ToString(), 
				 lLengthConverter.Convert(actResult.MinTendonDistanceCheck, null, null, null).ToString(),
				 actResult.CalcMinTendonDistanceCheckValue,
				 resultConverter.Convert(actResult, null, "MinTendonDistance", null).ToString()));

				results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinDuctDistance", null).ToString(),
				 lLengthConverter.Convert(actResult.MinDuctDistance, null, null, null).ToString(), 
				 lLengthConverter.Convert(actResult.MinDuctDistanceCheck, null, null, null).ToString(),
				 actResult.CalcMinDuctDistanceCheckValue,
				 resultConverter.Convert(actResult, null, "MinDuctDistance", null).ToString()));
			}
			// Callers must handle null here, because an empty list never becomes a table.
			if (results.Count == 0) 
			{
				return null;
			}

			return new SimpleTable(results, columnDefinitions);
		}

		/// <summary>
		/// Immutable row whose property names line up with the column identifiers; every value is
		/// fixed in the constructor.
		/// </summary>
		private class DetailingLine
		{
			private string type;
			private string valueCalc;
			private string valueLim;
			private double checkValue;
			private string result;

			public DetailingLine(string type, string valueCalc, string valueLim, double checkValue, string result)
			{
				this.type = type;
				this.valueCalc = valueCalc;
				this.valueLim = valueLim;
				this.checkValue = checkValue;
				this.result = result;
			}

			public string Type
			{
				get { return  this.type; }
			}

			public string ValueCalc
			{
				get { return this.valueCalc; }
			}

			public string ValueLim
			{
				get { return this.valueLim; }
			}

			public double CheckValue
			{
				get { return this.checkValue; }
			}

			public string Result
			{
				get { return this.result; }
			}
		}
	}
}
