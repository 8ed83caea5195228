/*
 * Builds a one-row HTML protocol summary of a deflection check by limit span-to-depth ratio. It
 * shows the SLS normal force and two moments, the values λ and λd, the check value, its limit and
 * the check result. Table() assembles eight column definitions and tags the three internal-force
 * columns with a component parameter. It then gives them to SimpleTable with the stored result as
 * the row.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using CI.Common.UnitConverters;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	/// <summary>
	/// HTML report of IResSLSDeflectionCheckByLimitSpanToDepthSIA.
	/// Shows N, My, Mz, lambda, lambda_d, checkValue, limitCheckValue and checkResult.
	/// </summary>
	public class HtmlTableSummaryDeflectionSIA : HtmlTable
	{
		/// <summary>
		/// The result read as the single row. It is set once in the constructor.
		/// </summary>
		private IResSLSDeflectionCheckByLimitSpanToDepthSIA actResult;

		public HtmlTableSummaryDeflectionSIA(IResSLSDeflectionCheckByLimitSpanToDepthSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

        #region Overrides from Table abstract class
        /// <summary>
        /// Creates a table with data.
        /// </summary>
        public override SimpleTable Table()
        {
			// Keys such as Fd.N are a dotted path into the result's Fd member, while the header
			// shows only N.
			var columnDefinitionFdN = new TableColumnDefinition("Fd.N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSNForce, true);
			var columnDefinitionFdMy = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment, true);
			var columnDefinitionFdMz = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment, true);

			var columnDefinitionLambda = new TableColumnDefinition("Lambda", "λ", new CoeffConverter(), Resources.DictionaryConcreteResultsString_DeflectionLambdaExplanation, true);
            var columnDefinitionLambdad = new TableColumnDefinition("Lambdad", ProtocolHelpersCs.WriteSubscriptValue("λ", "d"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_DeflectionLambda_dExplanation, true);

            // The check value, limit and result columns take their header text from resources
            // instead of a fixed symbol.
            var columnDefinitionCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var columnDefinitionLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // Result passes null in the fourth position, puts the explanation fifth and omits the
            // trailing true used by the other columns.
            var columnDefinitionResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// Each force or moment column gets a parameter naming its own component: N, My or Mz.
			// The other five columns keep no parameter.
			columnDefinitionFdN.ConverterParameter = "N";
			columnDefinitionFdMy.ConverterParameter = "My";
			columnDefinitionFdMz.ConverterParameter = "Mz";

			List<TableColumnDefinition> columnList = new List<TableColumnDefinition>
			{
                columnDefinitionFdN,
                columnDefinitionFdMy,
                columnDefinitionFdMz,
				columnDefinitionLambda,
				columnDefinitionLambdad,
                columnDefinitionCheckValue,
                columnDefinitionLimitCheckValue,
                columnDefinitionResult
			};
			// The result is the only row. With one entry, the count check below always reaches the
			// SimpleTable branch.
			List<dynamic> rows = new List<dynamic>
			{
				actResult
			};

			if (rows.Count == 0)
			{
				return null;
			}
			else
			{
				return new SimpleTable(rows, columnList);
			}
		}
		#endregion
	}
}
