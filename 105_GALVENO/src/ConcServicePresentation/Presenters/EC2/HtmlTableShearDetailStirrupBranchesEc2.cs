/*
 * Builds a table of the stirrup branches of one EC2 shear combination result, using each branch
 * object directly as a row. Table() returns null when there are no branches or when every branch
 * has a reduction coefficient of 1.0. Otherwise its nine columns read each branch's text,
 * positions y and z, angle, three lbd values, reduction coefficient and fywd by property name.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
	public class HtmlTableShearDetailStirrupBranchesEc2 : HtmlTable
	{
		private IResULSShearOneCombiEC2 actResult;

		public HtmlTableShearDetailStirrupBranchesEc2(
			IResULSShearOneCombiEC2 actResult,
			ResourceDictionary resources)
			: base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			var branches = actResult.StirrupBranches;

			// The table is suppressed unless at least one branch is reduced. For example,
			// coefficients 1.0 and 0.8 give a table, while 1.0 and 1.0, an empty list or a null
			// list give null.
			if (branches == null || !branches.Any() || branches.All(c => c.ReductionCoeff.IsEqual(1.0)))
				return null;

			// The Text column is the only one without a unit converter; every other column formats
			// its value through the converter for its quantity.
			var text = new TableColumnDefinition("Text", Resources.DictionaryConcreteResultsEc2_ShearStirrupBranche, null, Resources.DictionaryConcreteResultsEc2_ShearStirrupBrancheExplanation, true);
			var y = new TableColumnDefinition("Y", ProtocolHelpersCs.WriteSubscriptValue("y", "b"), new PLConverter(), Resources.DictionaryConcreteResultsEc2_ShearIntersectionYExplanation, true);
			var z = new TableColumnDefinition("Z", ProtocolHelpersCs.WriteSubscriptValue("z", "b"), new PLConverter(), Resources.DictionaryConcreteResultsEc2_ShearIntersectionZExplanation, true);
			var angle = new TableColumnDefinition("Angle", "γ", new AngleConverter(), Resources.DictionaryConcreteResultsEc2_ShearAngleGammaExplanation, true);
			var lbds = new TableColumnDefinition("Lbds", ProtocolHelpersCs.WriteSubscriptValue("l", "bds"), new PLConverter(), Resources.DictionaryConcreteResultsEc2_ShearLbdsExplanation, true);
			var lbd = new TableColumnDefinition("Lbd", ProtocolHelpersCs.WriteSubscriptValue("l", "bd"), new PLConverter(), Resources.DictionaryConcreteResultsEc2_ShearLbdExplanation, true);
			var lbdmax = new TableColumnDefinition("Lbdmax", ProtocolHelpersCs.WriteSubscriptValue("l", "bd,max"), new PLConverter(), Resources.DictionaryConcreteResultsEc2_ShearLbdmaxExplanation, true);
			// This is the coefficient tested above, shown as a plain coefficient next to the
			// values it was derived alongside.
			var reductionCoeff = new TableColumnDefinition("ReductionCoeff", Resources.DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeff, new CoeffConverter(), Resources.DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeffExplanation, true);
			var fywd = new TableColumnDefinition("Fywd", ProtocolHelpersCs.WriteSubscriptValue("f", "ywd"), new StressConverter(), Resources.DictionaryConcreteResultsEc2_ShearFywdExplanation, true);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				text,
				y,z,angle, lbds, lbd, lbdmax,
				reductionCoeff,
				fywd,
			};

			// Once any branch is reduced, all branches are copied in as rows, including those
			// whose coefficient is 1.0, so the table lists the complete set.
			List<object> vm = new List<object>();
			vm.AddRange(actResult.StirrupBranches);

			if (vm.Count == 0)
				return null;

			return new SimpleTable(vm, columns);
		}
	}
}
