/*
 * Builds a one-row table that sets the design shear force of one EC2 shear combination result
 * against its resistances. The result object itself is the single row. The six columns read its
 * ved, vrdc, vrdmax, vrdr, vrds and vrd members by name and format each value as a force. Unlike
 * the stirrup branch table, Table() puts no condition on the data before building the table.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	public class HtmlTableShearForcesEc2 : HtmlTable
	{
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearForcesEc2(
			IResULSShearOneCombiEC2 actResult,
			ResourceDictionary resources)
			: base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			var ved = new TableColumnDefinition("ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);
			var vrdc = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdcExplanation, true);
			var vrdmax = new TableColumnDefinition("vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,max"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdmaxExplanation, true);
			var vrdr = new TableColumnDefinition("vrdr", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,r"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdrExplanation, true);
			var vrds = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,s"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdsExplanation, true);
			var vrd = new TableColumnDefinition("vrd", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdExplanation, true);

			// Only the acting force column passes Vz as the converter parameter to ForceConverter;
			// the resistance columns are formatted without one.
			ved.ConverterParameter = "Vz";

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				ved,
				vrdc,
				vrdmax,
				vrdr,
				vrds,
				vrd,
			};

			// The whole result object is wrapped as the only row, and each column reads its value
			// from it by name.
			List<object> vm = new List<object>();
			vm.Add(actResult);

			if (vm.Count == 0)
				return null;

			return new SimpleTable(vm, columns);
		}
	}
}
