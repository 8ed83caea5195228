/*
 * Builds a one-row table for one EC2 shear combination result. It shows the reduced design shear
 * force next to the unreduced total and the shear resistances. The layout matches the plain shear
 * forces table, except that the ved column is headed as the reduced value and a ved_notreduced
 * column follows it. The result object itself is the only row, and every column formats its value
 * as a force.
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
	public class HtmlTableShearForcesWithReductionEc2 : HtmlTable
	{
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearForcesWithReductionEc2(
			IResULSShearOneCombiEC2 actResult,
			ResourceDictionary resources)
			: base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// The member read is still ved, but the header marks it as the reduced value with
			// subscript Ed,red. The total from ved_notreduced appears beside it under subscript
			// Ed,tot.
			var ved = new TableColumnDefinition("ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed,red"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVEdredExplanation, true);
			var ved_notreduced = new TableColumnDefinition("ved_notreduced", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed,tot"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVEdtotExplanation, true);
			var vrdc = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdcExplanation, true);
			var vrdmax = new TableColumnDefinition("vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,max"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdmaxExplanation, true);
			var vrdr = new TableColumnDefinition("vrdr", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,r"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdrExplanation, true);
			var vrds = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,s"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdsExplanation, true);
			var vrd = new TableColumnDefinition("vrd", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), Resources.DictionaryConcreteResultsEc2_ShearVRdExplanation, true);

			// Both acting force columns take the same Vz parameter, so the reduced and total
			// values are formatted the same way and can be compared; the resistance columns get no
			// parameter.
			ved.ConverterParameter = "Vz";
			ved_notreduced.ConverterParameter = "Vz";

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				ved,
				ved_notreduced,
				vrdc,
				vrdmax,
				vrdr,
				vrds,
				vrd,
			};

			// The result object serves as the single row for all seven columns.
			List<object> vm = new List<object>();
			vm.Add(actResult);

			if (vm.Count == 0)
				return null;

			return new SimpleTable(vm, columns);
		}
	}
}
