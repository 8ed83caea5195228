/*
 * Lays out the shear-reinforcement detailing checks of one SIA ULS combination as a five-column
 * table: check type, calculated value, limit value, ratio and verdict. The rows are not the result
 * object itself. Table formats each check through converters into a private DetailingLine, whose
 * property names equal the column keys. Beams get four rows (minimum reinforcement percentage,
 * longitudinal spacing, transverse spacing and mandrel diameter), columns get two (spacing and
 * mandrel diameter), and any other member type gets none, so Table returns null.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableDetailingShearReinforcementSIA : HtmlTable
	{
		public HtmlTableDetailingShearReinforcementSIA(IResULSDetailingOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// Type, ValueCalc and ValueLim get no converter because DetailingLine already holds
			// them as formatted strings; only CheckValue stays a double for CheckValueConverter.
			TableColumnDefinition column = new TableColumnDefinition("Type", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingType, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingTypeExplanation, true);
			TableColumnDefinition column2 = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation, true);
			TableColumnDefinition column3 = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation, true);
			TableColumnDefinition column4 = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioExplanation, true);
			// The verdict explanation is fetched by key through base.ThisResources rather than
			// from the translation resources, and the as cast yields null when the entry is not a
			// string.
			TableColumnDefinition column5 = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingCheck, null, (base.ThisResources["DetailingCheckExplanation"] as string), true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				column,
				column2,
				column3,
				column4,
				column5
			};
			// These converters are created once per Table call and shared by all rows; each
			// Convert call passes its check key as the third argument and null for the second and
			// fourth.
			CheckDetailingTypeSIAConverter checkDetailingTypeSIAConverter = new CheckDetailingTypeSIAConverter();
			CheckDetailingResultSIAConverter checkDetailingResultSIAConverter = new CheckDetailingResultSIAConverter();
			ReinfRatioConverter reinfRatioConverter = new ReinfRatioConverter();
			PLConverter plconverter = new PLConverter();
			CoeffConverter coeffConverter = new CoeffConverter();
			List<object> list = new List<object>();
			// Member types other than BEAM and COLUMN add no rows, which leaves the list empty.
			switch (this.actResult.MemberType)
			{
			case MemberType.BEAM:
				// The type converter gets the result's type flags with a beam-specific key, while
				// the verdict converter gets the whole result with a key that has no member
				// suffix, so beam and column rows share verdict keys.
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MinShearReinfPercentageBeam", null).ToString(), reinfRatioConverter.Convert(this.actResult.MinShearReinfPercentage, null, null, null).ToString(), reinfRatioConverter.Convert(this.actResult.MinShearReinfPercentageCheck, null, null, null).ToString(), this.actResult.CalcMinShearReinfPercentageCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MinShearReinfPercentage", null).ToString()));
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MaxShearReinfDistanceBeam", null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfDistance, null, null, null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(), this.actResult.CalcMaxShearReinfDistanceCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MaxShearReinfDistance", null).ToString()));
				// The transverse spacing values are written through the length converter, like
				// the longitudinal spacing row.
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MaxShearReinfTransDistanceBeam", null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfTransDistance, null, null, null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfTransDistanceCheck, null, null, null).ToString(), this.actResult.CalcMaxShearReinfTransDistanceCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MaxShearReinfTransDistance", null).ToString()));
				// Mandrel diameter values go through CoeffConverter rather than PLConverter, and
				// this row uses the same type key for beams and columns.
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MinShearReinfMandrelDiameter", null).ToString(), coeffConverter.Convert(this.actResult.MinShearReinfMandrelDiameter, null, null, null).ToString(), coeffConverter.Convert(this.actResult.MinShearReinfMandrelDiameterCheck, null, null, null).ToString(), this.actResult.CalcMinShearReinfMandrelDiameterCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MinShearReinfMandrelDiameter", null).ToString()));
				break;
			case MemberType.COLUMN:
				// Columns read the same spacing fields as beams and differ only in the
				// Column-suffixed type key.
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MaxShearReinfDistanceColumn", null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfDistance, null, null, null).ToString(), plconverter.Convert(this.actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(), this.actResult.CalcMaxShearReinfDistanceCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MaxShearReinfDistance", null).ToString()));
				list.Add(new HtmlTableDetailingShearReinforcementSIA.DetailingLine(checkDetailingTypeSIAConverter.Convert(this.actResult.type, null, "MinShearReinfMandrelDiameter", null).ToString(), coeffConverter.Convert(this.actResult.MinShearReinfMandrelDiameter, null, null, null).ToString(), coeffConverter.Convert(this.actResult.MinShearReinfMandrelDiameterCheck, null, null, null).ToString(), this.actResult.CalcMinShearReinfMandrelDiameterCheckValue, checkDetailingResultSIAConverter.Convert(this.actResult, null, "MinShearReinfMandrelDiameter", null).ToString()));
				break;
			}
			// Null is returned only when the member type matched neither case.
			if (list.Count == 0)
			{
				return null;
			}
			return new SimpleTable(list, columnDefinitions);
		}

		private IResULSDetailingOneCombiSIA actResult;

		/// <summary>
		/// DetailingLine is an immutable row holder filled once through its constructor; its
		/// property names equal the column keys defined in Table.
		/// </summary>
		private class DetailingLine
		{
			public string Type
			{
				get
				{
					return this.type;
				}
			}

			public string ValueCalc
			{
				get
				{
					return this.valueCalc;
				}
			}

			public string ValueLim
			{
				get
				{
					return this.valueLim;
				}
			}

			/// <summary>
			/// CheckValue is the only value kept numeric; the other cells arrive already converted
			/// to text.
			/// </summary>
			public double CheckValue
			{
				get
				{
					return this.checkValue;
				}
			}

			public string Result
			{
				get
				{
					return this.result;
				}
			}

			public DetailingLine(string type, string valueCalc, string valueLim, double checkValue, string result)
			{
				this.type = type;
				this.valueCalc = valueCalc;
				this.valueLim = valueLim;
				this.checkValue = checkValue;
				this.result = result;
			}

			private string type;

			private string valueCalc;

			private string valueLim;

			private double checkValue;

			private string result;
		}
	}
}
