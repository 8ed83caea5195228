/*
 * Builds the same fatigue-resistance table as HtmlTableConcreteResistance, but labels its values
 * with the subscript "i" instead of "equ" and adds an exponent column. Table() creates ten column
 * definitions and wraps them, together with the stored fatigue point, in a SimpleTable. The column
 * keys stay "Requ", "EcdMinEqu", "EcdMaxEqu", "SigmacdMinEqu" and "SigmacdMaxEqu", so only headers
 * and some explanation texts differ from the "equ" table. The point is held unchanged and read
 * only when Table() is called.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableConcreteResistance_2_2 : HtmlTable
	{
		/// <summary>
		/// The single data item behind every column; assigned once in the constructor.
		/// </summary>
		private readonly IConcreteFatiguePoint concreteFatiguePoint;

		public HtmlTableConcreteResistance_2_2(ResourceDictionary resources, IConcreteFatiguePoint concreteFatiguePoint) :
			base(resources)
		{
			this.concreteFatiguePoint = concreteFatiguePoint;
		}

		public override SimpleTable Table()
		{
			// The key and explanation resource match the "equ" table; only the header changes, for
			// example "R" with subscript "i" instead of "equ".
			TableColumnDefinition Requ = new TableColumnDefinition("Requ", ProtocolHelpersCs.WriteSubscriptValue("R", "i"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueRequ);
			TableColumnDefinition EcdMinEqu = new TableColumnDefinition("EcdMinEqu", ProtocolHelpersCs.WriteSubscriptValue("E", "cd,min,i"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueEcdminequ);
			TableColumnDefinition EcdMaxEqu = new TableColumnDefinition("EcdMaxEqu", ProtocolHelpersCs.WriteSubscriptValue("E", "cd,max,i"), new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueEcdmaxequ);
			TableColumnDefinition Fcdfat = new TableColumnDefinition("Fcdfat", ProtocolHelpersCs.WriteSubscriptValue("f", "cd,fat"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationFatigueFcdfat); ;

			// These two columns use the "_i" explanation resources, unlike the E and R columns
			// above, which keep their "equ" explanations.
			TableColumnDefinition SigmacdMinEqu = new TableColumnDefinition("SigmacdMinEqu", ProtocolHelpersCs.WriteSubscriptValue("σ", "cd,min,i"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacdmin_i);
			TableColumnDefinition SigmacdMaxEqu = new TableColumnDefinition("SigmacdMaxEqu", ProtocolHelpersCs.WriteSubscriptValue("σ", "cd,max,i"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationSigmacdmax_i);

			// The header is the plain text "exp" rather than a subscripted value, and the
			// explanation is an empty string instead of a resource.
			TableColumnDefinition Exponent = new TableColumnDefinition("Exponent", "exp", new CoeffConverter() , "");

			// The exploitation and limit columns share CheckValueConverter; the limit column's key
			// is "LimitCheckValue".
			TableColumnDefinition CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			// This call uses the overload with null as the fourth argument and the explanation as
			// the fifth.
			TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
			
			// The exponent sits between the stress columns and the check columns; moving it here
			// changes its place in the table.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>() { Requ, EcdMinEqu, EcdMaxEqu, Fcdfat, SigmacdMinEqu, SigmacdMaxEqu, Exponent, CheckValue, LimCheckValue, Result };

			// Exactly one item, the stored point, is passed with the columns.
			return new SimpleTable(new List<object>() { concreteFatiguePoint }, columns);
		}
	}
}
