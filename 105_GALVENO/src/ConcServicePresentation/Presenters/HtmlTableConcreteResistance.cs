/*
 * Builds the fatigue-resistance table for one concrete fatigue point. Table() creates nine column
 * definitions. Each pairs a key string with a header, a unit converter and an explanation text
 * taken from the base class's Resources. It then wraps the stored point and those columns in a
 * SimpleTable. The point given to the constructor is kept unchanged and is read only when Table()
 * runs, so calling Table() again builds new column objects around the same point.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableConcreteResistance : HtmlTable
	{
		/// <summary>
		/// The one data item every column of the table is built around; set once in the
		/// constructor.
		/// </summary>
		private readonly IConcreteFatiguePoint concreteFatiguePoint;

		public HtmlTableConcreteResistance(ResourceDictionary resources, IConcreteFatiguePoint concreteFatiguePoint) :
			base(resources)
		{
			this.concreteFatiguePoint = concreteFatiguePoint;
		}

		/// <summary>
		/// Builds a new column list and table on every call; nothing is cached between calls.
		/// </summary>
		public override SimpleTable Table()
		{
			// The header is "R" with subscript "equ", formatted by WriteSubscriptValue; the first
			// three columns use CoeffConverter, while the fatigue strength and the stresses below
			// use StressConverter.
			TableColumnDefinition Requ = new TableColumnDefinition("Requ", ProtocolHelpersCs.WriteSubscriptValue("R", "equ"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueRequ);
			TableColumnDefinition EcdMinEqu = new TableColumnDefinition("EcdMinEqu", ProtocolHelpersCs.WriteSubscriptValue("E", "cd,min,equ"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueEcdminequ);
			TableColumnDefinition EcdMaxEqu = new TableColumnDefinition("EcdMaxEqu", ProtocolHelpersCs.WriteSubscriptValue("E", "cd,max,equ"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueEcdmaxequ);
			TableColumnDefinition Fcdfat = new TableColumnDefinition("Fcdfat", ProtocolHelpersCs.WriteSubscriptValue("f", "cd,fat"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueFcdfat); ;

			// The two stress columns reuse the "cd,min,equ" and "cd,max,equ" subscripts of the E
			// columns above, with σ as the base letter.
			TableColumnDefinition SigmacdMinEqu = new TableColumnDefinition("SigmacdMinEqu", ProtocolHelpersCs.WriteSubscriptValue("σ", "cd,min,equ"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacdminequ);
			TableColumnDefinition SigmacdMaxEqu = new TableColumnDefinition("SigmacdMaxEqu", ProtocolHelpersCs.WriteSubscriptValue("σ", "cd,max,equ"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacdmaxequ);

			// The exploitation and limit columns share CheckValueConverter, so both values are
			// formatted the same way; the limit column's key is "LimitCheckValue" although its
			// variable is LimCheckValue.
			TableColumnDefinition CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			// Unlike the other columns, this call passes null as the fourth argument and puts the
			// explanation fifth, using a different constructor overload.
			TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
			
			// The order of this list is the column order handed to SimpleTable: six values, then
			// exploitation, limit and result.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>() { Requ, EcdMinEqu, EcdMaxEqu, Fcdfat, SigmacdMinEqu, SigmacdMaxEqu, CheckValue, LimCheckValue, Result };

			// The item list always holds exactly one object, the stored point.
			return new SimpleTable(new List<object>() { concreteFatiguePoint }, columns);
		}
	}
}
