/*
 * Builds a five-column report table of shear-reinforcement detailing checks for one combination
 * result, choosing its rows by member type. Beams get five fixed rows plus an optional bent-up bar
 * row, and columns get two fixed rows plus a spacing row that the national annex, concrete
 * strength and available stirrup data can suppress. Slabs, and walls of the WALL or SLAB two-way
 * type, get up to three rows, each enabled by its own bit in the result's type flags. Each row
 * combines converter-formatted labels, values, limits and verdicts with a raw ratio. If no row is
 * added, Table returns null instead of an empty table.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Setup.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

    public class HtmlTableDetailingShearReinforcementEc2 : HtmlTable
	{
		/// <summary>
		/// Holds every value and flag the rows read, and Table consults it afresh on each call.
		/// </summary>
		private IResULSDetailingOneCombiEC2 actResult;

        /// <summary>
        /// Only the column case reads the annex, where the UK setting can drop the spacing row.
        /// </summary>
        private NationalAnnexCode annex;

        public HtmlTableDetailingShearReinforcementEc2(IResULSDetailingOneCombiEC2 actResult, ResourceDictionary resources, NationalAnnexCode annex) 
			: base(resources)
		{
			this.actResult = actResult;
			this.annex = annex;
		}

		/// <summary>
		/// Rows are rebuilt on every call from new converter instances, so repeated calls reflect
		/// the current state of the result.
		/// </summary>
		public override SimpleTable Table()
		{
			TableColumnDefinition typeColumn = new TableColumnDefinition("Type", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingType, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingTypeExplanation );
			TableColumnDefinition valueColumn = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation);
			TableColumnDefinition value2Column = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation );
			TableColumnDefinition check = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioExplanation );
			// An `as string` cast on the resource entry means a value of another type yields a
			// null explanation rather than a thrown cast error.
			TableColumnDefinition resultsColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingCheck, null, this.resources["DetailingCheckExplanation"] as string );

			// The list order is the column order, and each identifier matches a DetailingLine
			// property name, which must stay in step if either side is renamed.
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition> 
			{
				typeColumn,
				valueColumn,
				value2Column,
				check, 
				resultsColumn, 
			};

			CheckDetailingTypeEc2Converter typeConverter = new CheckDetailingTypeEc2Converter();
			CheckDetailingResultEc2Converter resultConverter = new CheckDetailingResultEc2Converter();
			// The converter chosen per row sets the display form: percentage rows use
			// ReinfRatioConverter, distance and bar-diameter rows use PLConverter, and
			// mandrel-diameter rows use CoeffConverter.
			ReinfRatioConverter entFewnessConverter = new ReinfRatioConverter();			
			PLConverter lLengthConverter = new PLConverter();
			CoeffConverter coefConverter = new CoeffConverter();

			List<object> results = new List<object>();
			// The switch has no default, so any other member type, such as the beam-slab type,
			// adds nothing and the method returns null.
			switch (actResult.MemberType)
			{
				// The type converter's key carries a Beam suffix to pick beam wording, while the
				// result converter gets the plain check name, so one verdict lookup serves several
				// member types.
				case MemberType.mbBeam:
					{
						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfPercentageBeam", null).ToString(),
							entFewnessConverter.Convert(actResult.MinShearReinfPercentage, null, null, null).ToString(), 
							entFewnessConverter.Convert(actResult.MinShearReinfPercentageCheck, null, null, null).ToString(),
							actResult.CalcMinShearReinfPercentageCheckValue,
							resultConverter.Convert(actResult, null, "MinShearReinfPercentage", null).ToString()));

						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfDistanceBeam", null).ToString(),
							lLengthConverter.Convert(actResult.MaxShearReinfDistance, null, null, null).ToString(), 
							lLengthConverter.Convert(actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(),
							actResult.CalcMaxShearReinfDistanceCheckValue,
							resultConverter.Convert(actResult, null, "MaxShearReinfDistance", null).ToString()));


						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxSpacingOfTorsionStirrups", null).ToString(),
							lLengthConverter.Convert(actResult.MaxSpacingOfTorsionStirrups, null, null, null).ToString(),
							lLengthConverter.Convert(actResult.MaxSpacingOfTorsionStirrupsCheck, null, null, null).ToString(),
							actResult.CalcMaxSpacingOfTorsionStirrupsCheckValue,
							resultConverter.Convert(actResult, null, "MaxSpacingOfTorsionStirrups", null).ToString()));

						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfTransDistanceBeam", null).ToString(),
							lLengthConverter.Convert(actResult.MaxShearReinfTransDistance, null, null, null).ToString(), 
							lLengthConverter.Convert(actResult.MaxShearReinfTransDistanceCheck, null, null, null).ToString(),
							actResult.CalcMaxShearReinfTransDistanceCheckValue,
							resultConverter.Convert(actResult, null, "MaxShearReinfTransDistance", null).ToString()));

						// The mandrel diameter goes through CoeffConverter rather than the length
						// converter, so it is shown as a coefficient and not as a length.
						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfMandrelDiameter", null).ToString(),
							coefConverter.Convert(actResult.MinShearReinfMandrelDiameter, null, null, null).ToString(), 
							coefConverter.Convert(actResult.MinShearReinfMandrelDiameterCheck, null, null, null).ToString(),
							actResult.CalcMinShearReinfMandrelDiameterCheckValue,
							resultConverter.Convert(actResult, null, "MinShearReinfMandrelDiameter", null).ToString()));
						// The bent-up bar row appears only when its bit is set in the type flags,
						// so a beam shows five or six rows.
						if ((actResult.type & CheckDetailingEc2.cCheckBDBentUpReinfDistMax) != 0)
						{
							results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxBentUpReinfDist", null).ToString(),
								lLengthConverter.Convert(actResult.MaxBentUpReinfDist, null, null, null).ToString(), 
								lLengthConverter.Convert(actResult.MaxBentUpReinfDistCheck, null, null, null).ToString(),
								actResult.CalcMaxBentUpReinfDistCheckValue,
								resultConverter.Convert(actResult, null, "MaxBentUpReinfDist", null).ToString()));
						}
						break;
					}
				case MemberType.mbColumn:
					{
						// The spacing row is dropped only when all three hold: UK annex, fck above
						// the 50e6 threshold under IsLesserOrEqual, and a non-null
						// ColumnStirrupsDistancesBS. For example, UK with fck 60e6 and the stirrup
						// data present omits it, while the same case with fck 40e6 keeps it.
						if (annex != NationalAnnexCode.EC2_UK || actResult.fck.IsLesserOrEqual(50e6) || actResult.ColumnStirrupsDistancesBS == null)
						{
							results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfDistanceColumn", null).ToString(),
								lLengthConverter.Convert(actResult.MaxShearReinfDistance, null, null, null).ToString(), 
								lLengthConverter.Convert(actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(),
								actResult.CalcMaxShearReinfDistanceCheckValue,
								resultConverter.Convert(actResult, null, "MaxShearReinfDistance", null).ToString()));						}

						// Minimum stirrup diameter is formatted as a length, unlike the mandrel
						// row below it, which uses the coefficient converter.
						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfDiameterColumn", null).ToString(),
							lLengthConverter.Convert(actResult.MinShearReinfDiameter, null, null, null).ToString(),
							lLengthConverter.Convert(actResult.MinShearReinfDiameterCheck, null, null, null).ToString(),
							actResult.CalcMinShearReinfDiameterCheckValue,
							resultConverter.Convert(actResult, null, "MinShearReinfDiameter", null).ToString()));

						results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfMandrelDiameter", null).ToString(),
							coefConverter.Convert(actResult.MinShearReinfMandrelDiameter, null, null, null).ToString(), 
							coefConverter.Convert(actResult.MinShearReinfMandrelDiameterCheck, null, null, null).ToString(),
							actResult.CalcMinShearReinfMandrelDiameterCheckValue,
							resultConverter.Convert(actResult, null, "MinShearReinfMandrelDiameter", null).ToString()));

						break;
					}
                // Each slab row depends on its own flag bit, so any subset of the three can
                // appear, and a result with none of those bits set yields no table.
                case MemberType.mbSlab:
                    {
						if ((actResult.type & CheckDetailingEc2.cCheckBDVertReinfPercentageMin) != 0)
						{
							results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfPercentageSlab", null).ToString(),
								entFewnessConverter.Convert(actResult.MinShearReinfPercentage, null, null, null).ToString(), 
								entFewnessConverter.Convert(actResult.MinShearReinfPercentageCheck, null, null, null).ToString(),
								actResult.CalcMinShearReinfPercentageCheckValue,
								resultConverter.Convert(actResult, null, "MinShearReinfPercentage", null).ToString()));
						}
						if ((actResult.type & CheckDetailingEc2.cCheckBDVertReinfDistMax) != 0)
						{
							results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfDistanceSlab", null).ToString(),
								lLengthConverter.Convert(actResult.MaxShearReinfDistance, null, null, null).ToString(), 
								lLengthConverter.Convert(actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(),
								actResult.CalcMaxShearReinfDistanceCheckValue,
								resultConverter.Convert(actResult, null, "MaxShearReinfDistance", null).ToString()));
						}
						if ((actResult.type & CheckDetailingEc2.cCheckBDHorReinfDistMax) != 0)
						{
							results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfTransDistanceSlab", null).ToString(),
								lLengthConverter.Convert(actResult.MaxShearReinfTransDistance, null, null, null).ToString(), 
								lLengthConverter.Convert(actResult.MaxShearReinfTransDistanceCheck, null, null, null).ToString(),
								actResult.CalcMaxShearReinfTransDistanceCheckValue,
								resultConverter.Convert(actResult, null, "MaxShearReinfTransDistance", null).ToString()));
						}
						break;
					}
                // Walls reuse the slab keys and rows, so the labels read as slab checks.
                case MemberType.mbWall:
                    {
						// Walls whose two-way type is neither WALL nor SLAB get no rows at all.
						if (actResult.TwoWaySlabType == TwoWaySlabType.WALL || actResult.TwoWaySlabType == TwoWaySlabType.SLAB)
						{
							if ((actResult.type & CheckDetailingEc2.cCheckBDVertReinfPercentageMin) != 0)
							{
								results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinShearReinfPercentageSlab", null).ToString(),
									entFewnessConverter.Convert(actResult.MinShearReinfPercentage, null, null, null).ToString(),
									entFewnessConverter.Convert(actResult.MinShearReinfPercentageCheck, null, null, null).ToString(),
									actResult.CalcMinShearReinfPercentageCheckValue,
									resultConverter.Convert(actResult, null, "MinShearReinfPercentage", null).ToString()));
							}
							if ((actResult.type & CheckDetailingEc2.cCheckBDVertReinfDistMax) != 0)
							{
								results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfDistanceSlab", null).ToString(),
									lLengthConverter.Convert(actResult.MaxShearReinfDistance, null, null, null).ToString(),
									lLengthConverter.Convert(actResult.MaxShearReinfDistanceCheck, null, null, null).ToString(),
									actResult.CalcMaxShearReinfDistanceCheckValue,
									resultConverter.Convert(actResult, null, "MaxShearReinfDistance", null).ToString()));
							}
							if ((actResult.type & CheckDetailingEc2.cCheckBDHorReinfDistMax) != 0)
							{
								results.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxShearReinfTransDistanceSlab", null).ToString(),
									lLengthConverter.Convert(actResult.MaxShearReinfTransDistance, null, null, null).ToString(),
									lLengthConverter.Convert(actResult.MaxShearReinfTransDistanceCheck, null, null, null).ToString(),
									actResult.CalcMaxShearReinfTransDistanceCheckValue,
									resultConverter.Convert(actResult, null, "MaxShearReinfTransDistance", null).ToString()));
							}
						}
						break;
					}
			}

			// An empty row list, whether from an unmatched member type or from cleared flags,
			// gives null instead of a table, which callers must allow for.
			if (results.Count == 0) 
			{
				return null;
			}

			return new SimpleTable(results, columnDefinitions);
			   			
		}

		/// <summary>
		/// A private row type of its own with the same shape as the prestressing table's row, so a
		/// change to one does not carry over to the other.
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
