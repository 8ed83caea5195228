/*
 * Builds an HTML protocol table of the denominator values for long-term losses, with one row per
 * time interval whose partial-loss calculation is DuringPretensioning. The constructor keeps the
 * check result. Table() walks its TimeIntervalsDenominator.CombiResults, wraps each matching
 * interval in the nested row class and pairs those rows with ten column definitions. Each row
 * exposes the interval text through Time and the Denominator_5_46 object through Den. Table()
 * returns null when there is nothing to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Results.Containers;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	/// <summary>
	/// Class for Html Results of denominator values in EN 1992_1_1 5.4(6) for standard
	/// </summary>
	public class HtmlDenominatorValues_EN1992_1_1_5_46 : HtmlTable
	{
		#region Fields & Properties

		/// <summary>
		/// Stored as the interface, but Table() casts it to ResLongthermLosses, so the object
		/// passed in must be that concrete type for Table() to work.
		/// </summary>
		private IResLongthermLosses actResult;
		#endregion
		public HtmlDenominatorValues_EN1992_1_1_5_46(Results.Checks.IResultCheckBase actResult, ResourceDictionary resources) : base(resources)
		{
			// The as-cast stores null instead of throwing when the argument does not implement
			// IResLongthermLosses, and the failure then appears in Table().
			this.actResult = actResult as IResLongthermLosses;
		}

		public override SimpleTable Table()
		{
			// Null CombiResults means no table at all, and the caller gets null rather than an
			// empty table.
			if ((actResult as ResLongthermLosses).TimeIntervalsDenominator.CombiResults == null)
				return null;

			var source = new List<HtmlDenominatorValues_EN1992_1_1_5_46VM>();

			foreach (var combiResult in (actResult as ResLongthermLosses).TimeIntervalsDenominator.CombiResults)
			{
				// Each entry is cast to ResTimeIntervalDenominator, and only intervals computed
				// during pretensioning become rows. An entry of another type gives null, and the
				// property access throws.
				if ((combiResult as ResTimeIntervalDenominator).TypeOfPartLossesCalculation == LossesPartCalculation.DuringPretensioning)
					source.Add(new HtmlDenominatorValues_EN1992_1_1_5_46VM(combiResult));
			}

			// Also returns null when no interval passed the filter, so a table is only built with
			// at least one row.
			if (source == null || !source.Any())
				return null;

			// The first argument of each column matches a row member: Time here, and below the
			// dotted Den names for the fields of the Denominator_5_46 object returned by Den.
			var timeInterval = new TableColumnDefinition("Time", Resources.DictionaryConcreteResultsString_TimeInterval, null, new TimeConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesTimeIntervalExplanation);
			var valueDenomiatorEp = new TableColumnDefinition("Den.Ep", ProtocolHelpersCs.WriteSubscriptValue("E", "p"), new StressConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesEpExplanation, true);
			var valueDenominatorEcm = new TableColumnDefinition("Den.Ecm", ProtocolHelpersCs.WriteSubscriptValue("E", "cm"), new StressConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesEcmExplanation, true);
			var valueDenominatorAp = new TableColumnDefinition("Den.Ap", ProtocolHelpersCs.WriteSubscriptValue("A", "p"), new PLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesApExplanation, true);
			var valueDenominatorAc = new TableColumnDefinition("Den.Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesAcExplanation, true);
			var valueDenominatorIyc = new TableColumnDefinition("Den.Iyc", ProtocolHelpersCs.WriteSubscriptValue("I", "yc"), new PLLLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesIycExplanation, true);
			var valueDenominatorIzc = new TableColumnDefinition("Den.Izc", ProtocolHelpersCs.WriteSubscriptValue("I", "zc"), new PLLLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesIzcExplanation, true);
			var valueDenominatorZcp = new TableColumnDefinition("Den.Zcp", ProtocolHelpersCs.WriteSubscriptValue("z", "cp"), new PLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesZcpExplanation, true);
			var valueDenominatorYcp = new TableColumnDefinition("Den.Ycp", ProtocolHelpersCs.WriteSubscriptValue("y", "cp"), new PLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesYcpExplanation, true);
			// The combined denominator gets a plain coefficient converter and the plain header
			// den, with no subscript.
			var valueDenominatorDen = new TableColumnDefinition("Den.Den", "den", new CoeffConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesDenominatorExplanation, true);
			// The columns reach SimpleTable in the order they are added: time first, den last.
			var columnDef = new List<TableColumnDefinition>();
			columnDef.Add(timeInterval);
			columnDef.Add(valueDenomiatorEp);
			columnDef.Add(valueDenominatorEcm);
			columnDef.Add(valueDenominatorAp);
			columnDef.Add(valueDenominatorAc);
			columnDef.Add(valueDenominatorIyc);
			columnDef.Add(valueDenominatorIzc);
			columnDef.Add(valueDenominatorZcp);
			columnDef.Add(valueDenominatorYcp);
			columnDef.Add(valueDenominatorDen);


			return new SimpleTable(source, columnDef);
		}


		/// <summary>
		/// One instance is made per filtered interval, and the table reads it through Time and Den.
		/// </summary>
		class HtmlDenominatorValues_EN1992_1_1_5_46VM
		{
			#region Fields & Properties

			private ResTimeIntervalDenominator result;

            public HtmlDenominatorValues_EN1992_1_1_5_46VM(IResOneCombiBase result)
            {
				// Null if the argument is not a ResTimeIntervalDenominator, in which case both
				// getters throw.
				this.result = result as ResTimeIntervalDenominator;

			}

			/// <summary>
			/// the start of the computed part
			/// </summary>
			public string Time
			{
				get
				{
					var tS = new TimeIntervalConverter();
					// Calls the multi-value converter with the interval time and null as the
					// second value, and with null parameter and culture. A result that is not a
					// string becomes null.
					return tS.Convert(new object[] { this.result.Time, null }, typeof(string), null, null) as string;
				}
			}
			/// <summary>
			/// the denominator values of the time interval
			/// </summary>
			public Denominator_5_46 Den
			{
				get
				{
					return this.result.Den;
				}
			}

			#endregion
		}


	}
}
