/*
 * Builds the table for the shear fatigue check from one ResShearFatigue_6_8_7_4 result. Table()
 * defines seven columns with ForceConverter: the minimum and maximum design shear force and the
 * minimum and maximum resistance. The exploitation, limit and result columns follow. It adds them
 * in display order. It puts the stored result into a one-element list and returns a SimpleTable
 * from that list and the columns. The result object is held from construction and read only when
 * Table() is called.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;


namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableConcreteUnderShear : HtmlTable
	{
		/// <summary>
		/// The shear fatigue result displayed by this table; assigned in the constructor.
		/// </summary>
		private ResShearFatigue_6_8_7_4 resShearFatigue_6_8_7_4;

		public HtmlTableConcreteUnderShear(ResourceDictionary resources, ResShearFatigue_6_8_7_4 resShearFatigue_6_8_7_4) : base(resources)
		{
			this.resShearFatigue_6_8_7_4 = resShearFatigue_6_8_7_4;
		}

		public override SimpleTable Table()
		{
			// Both design force columns use ForceConverter, unlike the compression and resistance
			// tables, which use stress and coefficient converters.
			TableColumnDefinition VEdMin = new TableColumnDefinition("VEdMin", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed,min"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationVedMin);
			TableColumnDefinition VEdMax = new TableColumnDefinition("VEdMax", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed,max"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationVedMax);

			// The two resistance columns share the ExplanationVrdct resource and differ only in
			// key and header; their subscripts contain a space, for example "Rd,c min".
			TableColumnDefinition VRdcMin = new TableColumnDefinition("VRdcMin", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c min"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationVrdct);
			TableColumnDefinition VRdcMax = new TableColumnDefinition("VRdcMax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c max"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ExplanationVrdct);

			TableColumnDefinition CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition LimCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// Added in display order: design forces, resistances, then exploitation, limit and
			// result.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			columns.Add(VEdMin);
			columns.Add(VEdMax);
			columns.Add(VRdcMin);
			columns.Add(VRdcMax);
			columns.Add(CheckValue);
			columns.Add(LimCheckValue);
			columns.Add(Result);


			// The stored result is added before the count check, so the list holds one element
			// there.
			List<object> items = new List<object>();
			items.Add(resShearFatigue_6_8_7_4);
			if (items.Count == 0)
				return null;
			else
				return new SimpleTable(items, columns);
		}
	}
}
