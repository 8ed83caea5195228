/*
 * Builds a one-row table of shear force components for one EC2 shear combination result: vcd and
 * vtd, the forces fc and ft, and the angles alphaFc and alphaFt of those forces. The result object
 * itself is the only row, and each column reads its member by name. Forces go through
 * ForceConverter and angles through AngleConverter. Unlike the plain shear forces table, no column
 * here sets ConverterParameter.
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
	public class HtmlTableShearForcesInTaperEc2 : HtmlTable
	{
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearForcesInTaperEc2(
			IResULSShearOneCombiEC2 actResult,
			ResourceDictionary resources)
			: base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// The binding name vcd differs from the header, which shows V with subscript ccd, so
			// renaming the property means changing the first argument, not the header text.
			var vcd = new TableColumnDefinition("vcd", ProtocolHelpersCs.WriteSubscriptValue("V","ccd"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ShearVccdExplanation, true);
			var vtd = new TableColumnDefinition("vtd", ProtocolHelpersCs.WriteSubscriptValue("V", "td"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ShearVtdExplanation, true);
			var fc = new TableColumnDefinition("fc", ProtocolHelpersCs.WriteSubscriptValue("F", "c"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ShearFcExplanation, true);
			var ft = new TableColumnDefinition("ft", ProtocolHelpersCs.WriteSubscriptValue("F", "t"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ShearFtExplanation, true);
			// The two angle columns are headed with the alpha symbols and
			// display the angles alphaFc and alphaFt through AngleConverter.
			var alphaFc = new TableColumnDefinition("alphaFc", ProtocolHelpersCs.WriteSubscriptValue("\u03B1", "Fc"), new AngleConverter(), Resources.DictionaryConcreteResultsString_ShearAlphaFcExplanation, true);
			var alphaFt = new TableColumnDefinition("alphaFt", ProtocolHelpersCs.WriteSubscriptValue("\u03B1", "Ft"), new AngleConverter(), Resources.DictionaryConcreteResultsString_ShearAlphaFtExplanation, true);

			// The columns are ordered as the two shear parts, then the two forces, then the two
			// angles of those forces.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				vcd,
				vtd,
				fc,
				ft,
				alphaFc,
				alphaFt
			};

			// The result object is added as the single row.
			List<object> vm = new List<object>();
			vm.Add(actResult);

			if (vm.Count == 0)
				return null;

			return new SimpleTable(vm, columns);
		}
	}
}
