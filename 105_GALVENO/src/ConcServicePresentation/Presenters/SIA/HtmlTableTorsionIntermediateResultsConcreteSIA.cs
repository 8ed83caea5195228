/*
 * Builds a one-row HTML protocol table of the concrete-side intermediate values of the SIA torsion
 * check for one combination: α, ε_v, k_d, k_c and τ_cd. As in the base torsion table, the result
 * object itself is the only row. The keys "alpha", "epsilonv", "kd", "kc" and "tcd" must therefore
 * match its members. All five explanation texts come from the shear entries of the SIA resources.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableTorsionIntermediateResultsConcreteSIA : HtmlTable
	{
		private IResULSTorsionOneCombiSIA actResult = null;

		public HtmlTableTorsionIntermediateResultsConcreteSIA(IResULSTorsionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// Each column pairs a key with a header, a unit converter (angle, strain, coefficient
			// or stress) and an explanation text.
			TableColumnDefinition columnAlpha = new TableColumnDefinition("alpha", "α", new AngleConverter(),Resources.DictionaryConcreteResultsSiaString_ShearAlphaExplanation);
			TableColumnDefinition columnEpsv = new TableColumnDefinition("epsilonv", ProtocolHelpersCs.WriteSubscriptValue("ε","v"), new StrainConverter(), Resources.DictionaryConcreteResultsSiaString_ShearEpsilonvExplanation);
			TableColumnDefinition columnKd = new TableColumnDefinition("kd", ProtocolHelpersCs.WriteSubscriptValue("k","d"), new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_ShearKdExplanation);
			TableColumnDefinition columnKc = new TableColumnDefinition("kc", ProtocolHelpersCs.WriteSubscriptValue("k","c"), new CoeffConverter(),Resources.DictionaryConcreteResultsSiaString_ShearKcExplanation);
			TableColumnDefinition columnTcd = new TableColumnDefinition("tcd", ProtocolHelpersCs.WriteSubscriptValue("τ","cd"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_ShearTcdExplanation);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnAlpha,
				columnEpsv,
				columnKd,
				columnKc,
				columnTcd
			};

			// A single row made from the stored result, which is bound directly by the column
			// keys.
			List<object> results = new List<object>
			{
				this.actResult
			};


			return results.Count == 0 ? null : new SimpleTable(results, columns);
		}
	}
}
