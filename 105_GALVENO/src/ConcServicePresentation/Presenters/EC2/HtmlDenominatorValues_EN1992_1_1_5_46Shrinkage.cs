/*
 * Builds a protocol table with one row per time interval of a ResLongthermLosses result whose loss
 * calculation type is Part_5_46. The constructor stores the check result. Table() walks the
 * combination results of TimeIntervalsDenominator and wraps each matching interval in a private
 * row view model. It then passes those rows and ten column definitions to SimpleTable. Table()
 * returns null when there are no combination results or no matching interval, so the caller gets
 * no table rather than an empty one.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	public class HtmlDenominatorValues_EN1992_1_1_5_46Shrinkage : HtmlTable
	{
		private IResLongthermLosses actResult;

		public HtmlDenominatorValues_EN1992_1_1_5_46Shrinkage(
			Results.Checks.IResultCheckBase actResult,
			ResourceDictionary resources)
			: base(resources)
		{
			// The cast with as gives null for a result that does not implement
			// IResLongthermLosses, and Table() casts this field again to the concrete
			// ResLongthermLosses, so the constructor expects a result of that concrete type.
			this.actResult = actResult as IResLongthermLosses;
		}

		public override SimpleTable Table()
		{
			// Without combination results there is nothing to list, so no table is produced.
			if ((actResult as ResLongthermLosses).TimeIntervalsDenominator.CombiResults == null)
				return null;

			List<HtmlDenominatorValues_EN1992_1_1_5_46VM> den = new List< HtmlDenominatorValues_EN1992_1_1_5_46VM>();
			foreach (IResOneCombiBase item in (actResult as ResLongthermLosses).TimeIntervalsDenominator.CombiResults)
			{
				// Only intervals calculated with the Part_5_46 method become rows, and intervals
				// of any other loss calculation type are skipped.
				if ((item as ResTimeIntervalDenominator).TypeOfPartLossesCalculation == LossesPartCalculation.Part_5_46)
				{
					den.Add(new HtmlDenominatorValues_EN1992_1_1_5_46VM(item));
				}
			}

			if (den != null && den.Any() == false)
				return null;

			// Time is bound to the row's preformatted Time string. The dotted names of the other
			// columns read members of the row's Den object, each formatted through the converter
			// for its quantity.
			var time = new TableColumnDefinition("Time", Resources.DictionaryConcreteResultsString_TimeInterval, null, new TimeConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesTimeIntervalExplanation);
			var dEp = new TableColumnDefinition("Den.Ep", ProtocolHelpersCs.WriteSubscriptValue("E", "p"), new StressConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesEpExplanation, true);
			var dEcm = new TableColumnDefinition("Den.Ecm", ProtocolHelpersCs.WriteSubscriptValue("E", "cm"), new StressConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesEcmExplanation, true);
			var dAp = new TableColumnDefinition("Den.Ap", ProtocolHelpersCs.WriteSubscriptValue("A", "p"), new PLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesApExplanation, true);
			var dAc = new TableColumnDefinition("Den.Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesAcExplanation, true);
			var dIyc = new TableColumnDefinition("Den.Iyc", ProtocolHelpersCs.WriteSubscriptValue("I", "yc"), new PLLLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesIycExplanation, true);
			var dIzc = new TableColumnDefinition("Den.Izc", ProtocolHelpersCs.WriteSubscriptValue("I", "zc"), new PLLLLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesIzcExplanation, true);
			var dZcp = new TableColumnDefinition("Den.Zcp", ProtocolHelpersCs.WriteSubscriptValue("z", "cp"), new PLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesZcpExplanation, true);
			var dYcp = new TableColumnDefinition("Den.Ycp", ProtocolHelpersCs.WriteSubscriptValue("y", "cp"), new PLConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesYcpExplanation, true);
			var dDen = new TableColumnDefinition("Den.Den", "den", new CoeffConverter(), Resources.DictionaryConcreteResultsString_LongTermLossesDenominatorExplanation, true);

			// The list order is the column order of the table: the time interval first, then the
			// individual terms, and the resulting den value last.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				time,

				dEp,
				dEcm,
				dAp,
				dAc,
				dIyc,
				dIzc,
				dZcp,
				dYcp,
				dDen,
			};

			return new SimpleTable(den, columns);
		}

		/// <summary>
		/// Row view model that exposes a formatted Time and the Den object whose members the Den.*
		/// columns read.
		/// </summary>
		private class HtmlDenominatorValues_EN1992_1_1_5_46VM
		{
			private ResTimeIntervalDenominator result;

			public HtmlDenominatorValues_EN1992_1_1_5_46VM(IResOneCombiBase result)
			{
				this.result = result as ResTimeIntervalDenominator;
			}

			/// <summary>
			/// The text is rebuilt on every read by passing the interval time and the check time
			/// together to TimeIntervalConverter as a multi-value conversion to string.
			/// </summary>
			public string Time { get { return new TimeIntervalConverter().Convert(new object[] { this.result.Time, this.result.CheckTime }, typeof(string), null, null) as string; } }
			public Denominator_5_46 Den { get { return result.Den; } }
		}
	}
}
