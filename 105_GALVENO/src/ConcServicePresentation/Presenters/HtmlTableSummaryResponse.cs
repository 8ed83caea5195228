/*
 * Builds a one-row summary of the ULS check for one combination: total forces, the positions of
 * the extreme concrete fibre, reinforcement bar and tendon, then exploitation, limit and check
 * result. The concrete-fibre header is computed at run time from the combination's extremes. A
 * single ResULSCheckResponseOneCombiVM serves two purposes. It decides which of the three
 * extreme-position columns appear, and it is the table's only row. The force columns always come
 * first and the three check columns always come last.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// Class for creating table with detailed response to one combi
	/// </summary>
	public class HtmlTableSummaryResponse : HtmlTable
	{
		/// <summary>
		/// Wrapped in a view model on each Table() call; this class never reads it directly except
		/// to build the header.
		/// </summary>
		ResULSCheckResponseOneCombi resULSCheckResponseOneCombi;

		/// <summary>
		/// Constructor of the table
		/// </summary>
		/// <param name="resULSCheckResponseOneCombi">Detailed response data for ULS</param>
		/// <param name="resources">Resoucres for XAML localization</param>
		public HtmlTableSummaryResponse(ResULSCheckResponseOneCombi resULSCheckResponseOneCombi, ResourceDictionary resources) : base(resources)
		{
			this.resULSCheckResponseOneCombi = resULSCheckResponseOneCombi;
		}

		/// <inheritdoc/>
		public override SimpleTable Table()
		{
			// dynamic header in table for phase selection
			AddPhaseToOutputConveter addPhaseToOutputConveter = new AddPhaseToOutputConveter();
			// The converter is called directly in the multi-value style: the value array holds
			// Extremes and the parameter is "HeaderValueDetailedConcreteTable". The result is cast
			// with as, so any non-string result gives a null header.
			string header_concreteFibreExtreme = addPhaseToOutputConveter.Convert(new object[] { resULSCheckResponseOneCombi.Extremes},
				null, "HeaderValueDetailedConcreteTable", null) as string;


			// columns' definition
			TableColumnDefinition normalForceColumn = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed,tot"),
			    new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation);
			TableColumnDefinition yBendMomentColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,ytot"),
					new BendMomentConverter(),
				    Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation);
			TableColumnDefinition zBendMomentColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,ztot"),
					new BendMomentConverter(),
				    Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation);
			// Column names such as ResultComponentWithEpccId match view model properties that are
			// tested below to decide inclusion.
			TableColumnDefinition ConcreteFibreExtremeColumn = new TableColumnDefinition("ResultComponentWithEpccId", header_concreteFibreExtreme, null,
				    Resources.DictionaryConcreteResultsString_ConcreteFibreExtremeExplanation);
			// The bar and tendon columns use the five-argument overload, with PointIndexConverter
			// and a null in the fourth position before the explanation.
			TableColumnDefinition reinforcementExtremeColumn = new TableColumnDefinition("ResultComponentWithEpsrId", Resources.DictionaryConcreteResultsString_ConcreteBarExtreme,
					new PointIndexConverter(), null, Resources.DictionaryConcreteResultsString_ConcreteBarExtremeExplanation);
			TableColumnDefinition tendonExtremeColumn = new TableColumnDefinition("ResultComponentWithEpsttId", Resources.DictionaryConcreteResultsString_ConcreteTendonExtreme,
					new PointIndexConverter(), null, Resources.DictionaryConcreteResultsString_ConcreteTendonExtremeExplanation);
			// nameof ties these names to ResULSCheckResponseOneCombi, but the row is the view
			// model, so the view model must expose properties with the same names.
			TableColumnDefinition clacValueColumn = new TableColumnDefinition(nameof(ResULSCheckResponseOneCombi.CheckValue), Resources.DictionaryConcreteResultsString_ConcreteExploitation,
				    new CheckValueConverter(),
				    Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition limitColumn = new TableColumnDefinition(nameof(ResULSCheckResponseOneCombi.LimitCheckValue), Resources.DictionaryConcreteResultsString_ConcreteLimit,
					new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition resultColumn = new TableColumnDefinition(nameof(ResULSCheckResponseOneCombi.Result), Resources.DictionaryConcreteResultsString_ConcreteCheck,
					new CheckResultConverter(), null,
				    Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			//converter parameters
			normalForceColumn.ConverterParameter = "N";
			yBendMomentColumn.ConverterParameter = "My";
			zBendMomentColumn.ConverterParameter = "Mz";
			// "ReinfBar" and "Tendon" tell the shared PointIndexConverter which kind of point each
			// id refers to.
			reinforcementExtremeColumn.ConverterParameter = "ReinfBar";
			tendonExtremeColumn.ConverterParameter = "Tendon";

			// Built once and used both for the column decisions below and as the single row.
			ResULSCheckResponseOneCombiVM resULSCheckResponseOneCombiVM = new ResULSCheckResponseOneCombiVM(resULSCheckResponseOneCombi);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				normalForceColumn,
				yBendMomentColumn,
				zBendMomentColumn,
			};
			// A null or empty id drops the concrete-fibre column.
			if (!string.IsNullOrEmpty(resULSCheckResponseOneCombiVM.ResultComponentWithEpccId))
			{
				columns.Add(ConcreteFibreExtremeColumn);
			}
			// -1 is the no-bar marker. For example, an id of 3 keeps the column, while -1 leaves
			// it out.
			if (resULSCheckResponseOneCombiVM.ResultComponentWithEpsrId != -1)
			{
				columns.Add(reinforcementExtremeColumn);
			}
			// The tendon column follows the same -1 rule as the reinforcement column.
			if (resULSCheckResponseOneCombiVM.ResultComponentWithEpsttId != -1)
			{
				columns.Add(tendonExtremeColumn);
			}
			
			// These three check columns are appended last, so they always end the table whatever
			// extreme columns were included.
			columns.Add(clacValueColumn);
			columns.Add(limitColumn);
			columns.Add(resultColumn);

			List<object> source = new List<object>();
			// The list always holds exactly this one row.
			source.Add(resULSCheckResponseOneCombiVM);
			if (source.Count == 0)
			{
				return null;
			}
			SimpleTable simpleTable = new SimpleTable(source, columns);

			return simpleTable;
		}
	}
}
